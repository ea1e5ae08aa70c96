// Stand-in for the Unity engine's UI module (not Unity itself): images, buttons and sliders, with
// only the members that the scripts call and what the player needs to press and move them.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    /// <summary>Return or keypad Enter clicks the selected button while it is active (see Engine.Frame).</summary>
    public class Button : Behaviour
    {
        internal static Button selected;
        public Action onClick;

        public void Select()
        {
            selected = this;
        }
    }

    public class Slider : Behaviour
    {
        float _value;
        public Action<float> onValueChanged;

        /// <summary>A new value fires onValueChanged.</summary>
        public float value
        {
            get { return _value; }
            set
            {
                if (_value == value) return;
                _value = value;
                if (onValueChanged != null) onValueChanged(value);
            }
        }
    }
}
