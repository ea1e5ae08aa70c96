// The Unity player's part: sets up what the game's scene holds, takes the user's input, runs the
// frames in game time and prints what a person would see or hear whenever it changes.
// Art and audio are blank placeholders made here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// Length of one frame in seconds. Run turns a span into Math.Round(seconds / FrameStep)
    /// frames, so one second is 60 frames.
    /// </summary>
    public const float FrameStep = 1 / 60f;

    public readonly GameManager Game;
    public readonly WorkingClock Clock;
    public readonly Light Fire;
    public readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();
    public readonly Dictionary<string, Slider> Sliders = new Dictionary<string, Slider>();
    /// <summary>
    /// Maps a glyph's place in the font texture, as (x, bottom y), to its character. Dialogue reads
    /// letter sprites back through this map.
    /// </summary>
    readonly Dictionary<(float, float), char> glyphs = new Dictionary<(float, float), char>();
    /// <summary>
    /// Holds the last value printed under each heading of Look, so that Run prints a heading only
    /// when its value changes.
    /// </summary>
    readonly Dictionary<string, string> printed = new Dictionary<string, string>();
    readonly Camera outroCamera;
    /// <summary>
    /// Counts how many of Engine.Errors have already gone to standard error, so Run reports only
    /// the ones after it.
    /// </summary>
    int errorsReported;

    /// <summary>Builds the scene from the game's data files and loads it.</summary>
    public Scene(string dataFolder)
    {
        // Clears the engine's static scene, time, input and audio first, because GameObject's
        // constructor registers each new object with the engine.
        Engine.Reset();
        var metrics = File.ReadAllText(Path.Combine(dataFolder, "FontMetrics.xml"));
        var font = new Texture2D(256, 256);
        var document = new XmlDocument();
        document.LoadXml(metrics);
        // Each character element gives one entry. Its first attribute is parsed as the character's
        // code, and its x, y and height come from child elements.
        foreach (XmlElement glyph in document.GetElementsByTagName("character"))
        {
            // The key's y counts from the bottom. For example, y 10 and height 20 on the 256-high
            // font give 256 - (10 + 20) = 226, which matches a sprite rect whose origin is the
            // texture's bottom-left corner.
            float y = Number(glyph["y"]) + Number(glyph["height"]);
            glyphs[(Number(glyph["x"]), font.height - y)] = (char)int.Parse(glyph.Attributes[0].Value);
        }

        // The tag makes this camera Camera.main while its object is active and the camera is
        // enabled. Look reads the stage from its Animator.
        var camera = Make("Main Camera", null, true, typeof(Camera), typeof(Animator), typeof(CameraController));
        camera.tag = "MainCamera";
        var cameraController = camera.GetComponent<CameraController>();
        cameraController.CameraObject = camera;
        cameraController.CameraTransform = camera.transform;
        cameraController.CameraPositionTransform = Make("CameraPosition", null, true).transform;
        cameraController.CameraTargetTransform = Make("CameraTarget", null, true).transform;
        cameraController.CameraTargetTransform.position = new Vector3(0, 1, 10);
        // The outro camera starts disabled, with its animator off, so Look reports the main camera
        // until the game enables this one.
        outroCamera = Add<Camera>("OutroCamera", null, true, typeof(Animator));
        outroCamera.enabled = false;
        outroCamera.GetComponent<Animator>().enabled = false;

        var forestSnow = Add<ParticleSystem>("partSniegNadLasem");
        Add<ParticleSystem>("partOgien");
        Fire = Add<Light>("Fireplace", null, true, typeof(FlickeringFire));
        Clock = Add<WorkingClock>("Clock");
        Clock.hourHand = Make("hourHand", Clock.transform, true).transform;
        Clock.minuteHand = Make("minuteHand", Clock.transform, true).transform;
        Clock.secondHand = Make("secondHand", Clock.transform, true).transform;
        Clock.hour = 10;
        Clock.minute = 10;
        var girl = Add<SpriteRenderer>("dziewczynkaZZapalkami");
        girl.sprite = Blank("dziewczynka1");

        // The screens are built inactive. Engine.Load runs Awake only on behaviours of active
        // objects, so these wake when the game activates them.
        var fadeScreen = Add<FadeScreen>("FadeScreen", null, false);
        fadeScreen.WhiteObject = Make("white", fadeScreen.transform, false, typeof(RectTransform), typeof(Image));
        fadeScreen.BlackObject = Make("black", fadeScreen.transform, false, typeof(RectTransform), typeof(Image));

        var titleScreen = Add<TitleScreen>("TitleScreen", null, false);
        titleScreen.panel = Make("Panel", titleScreen.transform, true, typeof(RectTransform), typeof(CanvasGroup));
        titleScreen.logo = Make("Logo", titleScreen.panel.transform, true, typeof(RectTransform), typeof(Image));
        titleScreen.btnStart = MakeButton("Start", titleScreen.panel.transform, titleScreen.btnStartClick);
        titleScreen.btnContinue = MakeButton("Continue", titleScreen.panel.transform, titleScreen.btnContinueClick);
        titleScreen.btnExit = MakeButton("Exit", titleScreen.panel.transform, titleScreen.btnExitClick);

        var pauseScreen = Add<PauseScreen>("PauseScreen", null, false, typeof(RectTransform), typeof(CanvasGroup));
        pauseScreen.btnResume = MakeButton("Resume", pauseScreen.transform, pauseScreen.btnResumeClick).GetComponent<Button>();
        MakeButton("PauseExit", pauseScreen.transform, pauseScreen.btnExitClick);
        pauseScreen.sliderMusicVolume = MakeSlider("Music", pauseScreen.transform, pauseScreen.slideMusicVolumeChange);
        pauseScreen.sliderSfxVolume = MakeSlider("Effects", pauseScreen.transform, pauseScreen.slideSfxVolumeChange);

        var creditsScreen = Add<CreditsScreen>("CreditsScreen", null, false, typeof(RectTransform));
        creditsScreen.credits1 = Add<Image>("page 1", creditsScreen.transform, true, typeof(RectTransform));
        creditsScreen.credits2 = Add<Image>("page 2", creditsScreen.transform, true, typeof(RectTransform));
        creditsScreen.credits3 = Add<Image>("page 3", creditsScreen.transform, true, typeof(RectTransform));

        var storyScreen = Add<VisualNovelScreen>("VisualNovelScreen", null, false,
            typeof(RectTransform), typeof(CanvasGroup), typeof(Canvas));
        var imagesPanel = Make("ImagesPanel", storyScreen.transform, true, typeof(RectTransform));
        // Pictures are named 1 to 24 without 4, 23 in all. Each gets a blank sprite of its own
        // name and starts inactive and fully transparent, and Look lists only those with alpha
        // above 0.
        foreach (var number in Enumerable.Range(1, 24).Where(n => n != 4))
        {
            var image = Add<Image>(number.ToString(), imagesPanel.transform, false, typeof(RectTransform));
            image.sprite = Blank(image.gameObject.name);
            image.color = new Color(1, 1, 1, 0);
        }
        var textWriter = Add<TextWriterPanel>("TextWriter", storyScreen.transform, true, typeof(RectTransform));
        // The panel spans the screen's width, 1280 in the engine's Screen, and is 300 high.
        textWriter.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 300);
        Add<Image>("referenceLetterImage", textWriter.transform, true, typeof(RectTransform));
        textWriter.eotIndicator = Add<TextWriterEotIndicator>("EndOfTextMarker", storyScreen.transform, true,
            typeof(RectTransform), typeof(Image));
        textWriter.eotIndicator.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        textWriter.spriteFont = font;
        textWriter.spriteFontMetrics = new TextAsset(metrics);
        textWriter.parentCanvas = storyScreen.GetComponent<Canvas>();
        // Makes one label image per Actor value except None, each named after its value and
        // inactive. Dialogue shows the first active one as the speaker.
        textWriter.labelNames = Enum.GetValues<Actor>().Where(a => a != Actor.None)
            .Select(a => Add<Image>(a.ToString(), storyScreen.transform, false, typeof(RectTransform))).ToArray();

        var audio = Add<AudioController>("AudioController");
        audio.MusicPlayerSource = Add<AudioSource>("Music", audio.transform);
        audio.SoundEffectSource = Add<AudioSource>("SoundEffects", audio.transform);
        audio.StaticEffectsSources = new AudioSource[0];
        // Every clip is 2 seconds long, so a sound that does not loop stops after 2 seconds of
        // frames while the listener is not paused.
        audio.Clips = new[] { "AngelicHalo", "Warmth", "Story", "Snowfall", "door", "run", "falling", "standingup",
            "radio", "winterwind", "fire", "sittingdown" }
            .Select(n => new SoundListItem { name = n, clip = new AudioClip(n, 2) }).ToArray();

        Game = Add<GameManager>("GameManager");
        Game.cameraController = cameraController;
        Game.audioController = audio;
        Game.fadeScreen = fadeScreen;
        Game.titleScreen = titleScreen;
        Game.pauseScreen = pauseScreen;
        Game.creditsScreen = creditsScreen;
        Game.visualNovelScreen = storyScreen;
        Game.textWriter = textWriter;
        Game.snowOverForest = forestSnow;
        Game.snowOverStreet = Add<ParticleSystem>("snowOverStreet", null, false);
        Game.fireOnStreet = Add<ParticleSystem>("fireOnStreet", null, false);
        Game.outroSnow = Add<ParticleSystem>("outroSnow", null, false);
        Game.dziewczynkaZZapalkami = girl;
        Game.dziewczynka2 = Blank("dziewczynka2");
        Game.gameScript = new TextAsset(File.ReadAllText(Path.Combine(dataFolder, "GameScript.txt")));

        // Load comes last, so Awake runs on the active objects' behaviours with every reference
        // above already set.
        Engine.Load();
    }

    static float Number(XmlElement element)
    {
        // Uses the invariant culture, so a decimal point parses the same under any locale.
        return float.Parse(element.InnerText, CultureInfo.InvariantCulture);
    }

    static bool Number(string word, out float number)
    {
        // Gives false instead of throwing, so a bad number in slide or wait falls through to "not
        // taken".
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    static GameObject Make(string name, Transform parent, bool active, params Type[] components)
    {
        var gameObject = new GameObject(name, components);
        // The parent is set first, so the active flag set next is judged within that parent.
        gameObject.transform.SetParent(parent, false);
        gameObject.SetActive(active);
        return gameObject;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true, params Type[] others) where T : Component
    {
        // T comes first among the components, so GetComponent<T> returns the one just made.
        return Make(name, parent, active, others.Prepend(typeof(T)).ToArray()).GetComponent<T>();
    }

    static Sprite Blank(string name)
    {
        // Makes a 100 by 100 blank picture. Only its name tells pictures apart in what is printed.
        var sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    GameObject MakeButton(string name, Transform parent, Action click)
    {
        var button = Add<Button>(name, parent, true, typeof(RectTransform), typeof(Image));
        button.onClick += click;
        // Registers the button by object name for "click NAME". A later button with the same name
        // would replace the entry.
        Buttons[name] = button;
        return button.gameObject;
    }

    Slider MakeSlider(string name, Transform parent, Action<float> change)
    {
        var slider = Add<Slider>(name, parent, true, typeof(RectTransform));
        slider.onValueChanged += change;
        // Registers the slider by object name for "slide NAME VALUE".
        Sliders[name] = slider;
        return slider;
    }

    /// <summary>
    /// Takes one input line on one frame, then runs a second of frames (more after wait):
    /// enter or an empty line, esc, click, click NAME, slide NAME VALUE, wait SECONDS.
    /// </summary>
    public void Take(string line, TextWriter output)
    {
        // Runs of spaces collapse, and a blank line counts as enter.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 1;
        Button button;
        Slider slider;
        float number;
        switch (words.Length == 0 ? "enter" : words[0])
        {
            case "enter":
                Engine.Press(KeyCode.Return);
                break;
            case "esc":
                Engine.Press(KeyCode.Escape);
                break;
            // A bare click presses the mouse button for the next frame. "click NAME" calls the
            // button's handler at once, and only if its object is active in the hierarchy;
            // otherwise the line is not taken.
            case "click" when words.Length == 1:
                Engine.Press(KeyCode.Mouse0);
                break;
            case "click" when Buttons.TryGetValue(words[1], out button) && button.gameObject.activeInHierarchy:
                button.onClick();
                break;
            // The value is set only for a known, visible slider and a number in invariant form,
            // such as "slide Music 0.5".
            case "slide" when words.Length == 3 && Sliders.TryGetValue(words[1], out slider) && slider.gameObject.activeInHierarchy
                && Number(words[2], out number):
                slider.value = number;
                break;
            // The wait adds to the one second that every line runs. "wait 2.5" gives 3.5 seconds,
            // or 210 frames, and a negative wait can cut the run to no frames.
            case "wait" when words.Length == 2 && Number(words[1], out number):
                seconds += number;
                break;
            default:
                // An input that is not taken still runs its second of frames.
                output.WriteLine("not taken: " + line);
                break;
        }
        Run(seconds, output);
    }

    /// <summary>Runs frames of game time, printing each change of what is seen or heard.</summary>
    public void Run(float seconds, TextWriter output)
    {
        // The frame count is recomputed on each pass, and the loop ends early once the game quits.
        for (int frame = 0; frame < Math.Round(seconds / FrameStep) && !Engine.HasQuit; frame++)
        {
            Engine.Frame(FrameStep);
            // Errors go to standard error, so the given writer holds only what is seen or heard.
            for (; errorsReported < Engine.Errors.Count; errorsReported++)
                Console.Error.WriteLine(Engine.Errors[errorsReported]);
            foreach (var (what, value) in Look())
            {
                string before;
                // A null value means something is still fading: nothing is printed and the last
                // settled value stays. So a fade that comes back to where it started prints
                // nothing, and the first non-null value of each heading is printed.
                if (value == null || (printed.TryGetValue(what, out before) && before == value)) continue;
                printed[what] = value;
                // Time is unscaled game time, 8 characters wide with two decimals, as in "
                // 1.50s fade: black".
                output.WriteLine("{0,8:0.00}s {1}: {2}", Time.unscaledTime, what, value);
            }
        }
        if (Engine.HasQuit)
            output.WriteLine("{0,8:0.00}s the game quit", Time.unscaledTime);
    }

    /// <summary>What a person would see or hear now; null where something is still fading.</summary>
    public IEnumerable<(string, string)> Look()
    {
        // White is checked before black. If neither is active the fade is clear; otherwise the
        // colour's alpha decides: near 0 gives clear, near 1 gives the object's name, and anything
        // between gives null.
        var fade = new[] { Game.fadeScreen.WhiteObject, Game.fadeScreen.BlackObject }.FirstOrDefault(o => o.activeInHierarchy);
        yield return ("fade", fade == null ? "clear" : Settled(true, fade.GetComponent<Image>().color.a, fade.name, "clear"));
        var title = Game.titleScreen;
        // Lists the buttons that are active themselves and whose images are not transparent.
        yield return ("title screen", Settled(title.gameObject.activeInHierarchy, title.panel.GetComponent<CanvasGroup>().alpha,
            Names(new[] { title.btnStart, title.btnContinue, title.btnExit }.Where(b => b.activeSelf && b.GetComponent<Image>().color.a > 0))));
        var pause = Game.pauseScreen;
        // Slider values print with up to two decimals, so 0.5 prints as 0.5 and 1 as 1.
        yield return ("pause screen", Settled(pause.gameObject.activeInHierarchy, pause.GetComponent<CanvasGroup>().alpha,
            string.Format(CultureInfo.InvariantCulture, "Resume, PauseExit, Music {0:0.##}, Effects {1:0.##}",
                pause.sliderMusicVolume.value, pause.sliderSfxVolume.value)));
        var credits = Game.creditsScreen;
        var pages = new[] { credits.credits1, credits.credits2, credits.credits3 };
        // The first page that is not transparent is the one shown. With none, the credits count as
        // hidden.
        var page = pages.FirstOrDefault(p => p.color.a > 0);
        yield return ("credits", Settled(credits.gameObject.activeInHierarchy && page != null, page == null ? 0 : page.color.a,
            page == null ? null : page.gameObject.name));
        var story = Game.visualNovelScreen;
        yield return ("story screen", Settled(story.gameObject.activeInHierarchy, story.GetComponent<CanvasGroup>().alpha, "shown"));
        yield return ("text", Dialogue());
        // Inactive pictures are left out, and so are all of them while the story screen is
        // inactive.
        var images = story.transform.FindChild("ImagesPanel").GetComponentsInChildren<Image>(false);
        yield return ("pictures", Names(images.Where(i => i.color.a > 0).Select(i => i.gameObject)));
        var animator = Game.cameraController.GetComponent<Animator>();
        // The stage is the animator's "stage" integer, or 0 if it was never set. Without a main
        // camera, the outro camera's name shows when it is enabled, and otherwise none.
        yield return ("camera", Camera.main != null ? "main, stage " + animator.GetInteger(Animator.StringToHash("stage"))
            : outroCamera.enabled ? outroCamera.gameObject.name : "none");
        // This search also finds systems on inactive objects, so each one is checked both for
        // playing and for being active in the hierarchy.
        yield return ("particles", Names(Resources.FindObjectsOfTypeAll(typeof(ParticleSystem)).Cast<ParticleSystem>()
            .Where(p => p.isPlaying && p.gameObject.activeInHierarchy).Select(p => p.gameObject)));
        var girl = Game.dziewczynkaZZapalkami;
        yield return ("girl", string.Format(CultureInfo.InvariantCulture, "{0}, tint {1:0.0} {2:0.0} {3:0.0}",
            girl.sprite.name, girl.color.r, girl.color.g, girl.color.b));
        yield return ("music", Heard(Game.audioController.MusicPlayerSource));
        yield return ("sound", Heard(Game.audioController.SoundEffectSource));
    }

    /// <summary>The engine ends a fade within a small tolerance of its colour, so this allows for it.</summary>
    static string Settled(bool active, float alpha, string shown, string hidden = "hidden")
    {
        // An inactive screen or an alpha under 0.01 gives hidden, and an alpha above 0.99 gives
        // shown; anything between gives null. For example, alpha 0.5 gives null and 0.995 gives
        // shown.
        return !active || alpha < 0.01f ? hidden : alpha > 0.99f ? shown : null;
    }

    static string Names(IEnumerable<GameObject> objects)
    {
        var names = string.Join(", ", objects.Select(o => o.name));
        // An empty list prints as none.
        return names.Length > 0 ? names : "none";
    }

    static string Heard(AudioSource source)
    {
        if (!source.isPlaying) return "none";
        // The heard volume is the source's volume times the listener's, or 0 while the listener is
        // paused. For example, 0.5 times 0.8 prints 0.4.
        float volume = AudioListener.pause ? 0 : source.volume * AudioListener.volume;
        return string.Format(CultureInfo.InvariantCulture, "{0}{1}, volume {2:0.0}",
            source.clip.name, source.loop ? " (loop)" : "", volume);
    }

    /// <summary>
    /// The dialogue read back from the letter sprites through the font metrics, a line break as " / ",
    /// with the speaker's label first and ▼ once the text writer is Done (the end-of-text marker then
    /// fades in); null while it is being written.
    /// </summary>
    string Dialogue()
    {
        var writer = Game.textWriter;
        bool shown = writer.gameObject.activeInHierarchy;
        // Half-written text is not read, so a line prints only once it is complete. An inactive
        // writer goes on to the reading below but finds no letters.
        if (shown && (writer.Status == TextWriterStatus.Writing || writer.Status == TextWriterStatus.Skipping)) return null;
        var marker = shown && writer.Status == TextWriterStatus.Done ? " ▼" : "";
        // Only visible images whose sprite rect origin is a glyph key count as letters, so images
        // without a letter sprite are passed over.
        var letters = writer.transform.GetComponentsInChildren<Image>(false)
            .Where(i => i.sprite != null && i.color.a > 0 && glyphs.ContainsKey((i.sprite.rect.x, i.sprite.rect.y)));

        var text = new StringBuilder();
        // Letters with the same y form one line, the top line comes first, and the lines are
        // joined with " / ".
        foreach (var line in letters.GroupBy(l => l.transform.position.y).OrderByDescending(l => l.Key))
        {
            if (text.Length > 0) text.Append(" / ");
            Image previous = null;
            foreach (var letter in line.OrderBy(l => l.transform.position.x))
            {
                // Within a word a letter starts where the one before it ends (its width less the
                // 2 units of overlap), give or take a kerning of up to 3.5; a space adds 6.
                if (previous != null && letter.transform.position.x - previous.transform.position.x
                    - (previous.GetComponent<RectTransform>().sizeDelta.x - 2) > 4.5f)
                    text.Append(' ');
                text.Append(glyphs[(letter.sprite.rect.x, letter.sprite.rect.y)]);
                previous = letter;
            }
        }
        // The speaker is the first active label image, which is named after its Actor.
        var label = writer.labelNames.FirstOrDefault(l => l.gameObject.activeInHierarchy);
        // Without letters the text reads (none), still with the label and the marker.
        return (label != null ? "[" + label.gameObject.name + "] " : "") + (text.Length > 0 ? text.ToString() : "(none)")
            + marker;
    }
}
