/*
 * Draws dialogue text with a bitmap sprite font. Start parses the XML metrics into a
 * character-to-Sprite map, clones a reference child into a pool of 350 letter objects, and
 * destroys the reference. Write clears the previous text, shows the speaker's name label, and lays
 * out words line by line by placing pooled letter images. It then fades the letters in one at a
 * time. Status drives the end-of-text indicator: it is hidden while idle or writing and shown when
 * done. SkipToEnd turns Writing into Skipping, which makes the fade show every remaining letter at
 * once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using UnityEngine.UI;

public class TextWriterPanel : MonoBehaviour
{
    /// <summary>
    /// These sizes are in canvas reference units. PositionText multiplies them by the canvas scale
    /// factor to get pixels.
    /// </summary>
    const float WHITE_SPACE_SIZE = 6;
    const float LETTER_SPACE_SIZE = -2;
    const float LINE_HEIGHT = 35;
    const float MARGIN_TOP = 120;
    const float MARGIN_LEFT = 50;
    const float MARGIN_RIGHT = 60;
    const float MARGIN_BOTTOM = 1;

    public TextWriterEotIndicator eotIndicator;
    public Texture2D spriteFont;
    public TextAsset spriteFontMetrics;
    public Canvas parentCanvas;
    public Image[] labelNames;

    RectTransform _rectTransform;
    Dictionary<char, Sprite> _charsSprites;
    /// <summary>
    /// The pool holds inactive letters ready for reuse. The active queue holds the letters placed
    /// by the current Write in placement order, which is the order FadeInText reveals them.
    /// </summary>
    Queue<GameObject> _lettersPool;
    Queue<GameObject> _activeLetters;

    TextWriterStatus _status;
    public TextWriterStatus Status
    {
        get { return _status; }
        // Skipping and Cleaning leave the indicator as it is. The indicator is updated before the
        // field changes.
        private set
        {
            switch (value)
            {
                case TextWriterStatus.Idle:
                    HideEotIndicator();
                    break;
                case TextWriterStatus.Writing:
                    HideEotIndicator();
                    break;
                case TextWriterStatus.Done:
                    ShowEotIndicator();
                    break;
            }

            _status = value;
        }
    }

    void HideEotIndicator()
    {
        eotIndicator.Hide();
    }

    void ShowEotIndicator()
    {
        eotIndicator.Show();
    }

    void Start()
    {
        _rectTransform = gameObject.GetComponent<RectTransform>();
        // The reference letter must be a direct child with exactly this name; otherwise FindChild
        // returns null and reading .gameObject throws.
        GameObject referenceLetterObj = gameObject.transform.FindChild("referenceLetterImage").gameObject;

        InitializeSpriteFont(spriteFont, spriteFontMetrics.text);
        // At most 350 letters can be shown at once. Extra letters get null from the pool and are
        // left out.
        InitializeLettersPool(referenceLetterObj, transform, 350);

        // Removing the reference after cloning leaves only pooled copies under the panel.
        Destroy(referenceLetterObj);
    }

    Actor _currentActor = Actor.None;
    public void Write(string text, Actor actor)
    {
        // Clearing first stops any running fade and recycles the old letters before the new text
        // is placed.
        Clear();

        _currentActor = actor;
        if (_currentActor != Actor.None)
        {
            // The actor's integer value indexes labelNames, so the labels must be ordered to match
            // the Actor values.
            labelNames[(int)actor].gameObject.SetActive(true);
        }

        PositionText(text);
        StartCoroutine(FadeInText());
    }

    public void SkipToEnd()
    {
        // Only a running write can be skipped; in any other status the call is ignored.
        if (Status == TextWriterStatus.Writing)
            Status = TextWriterStatus.Skipping;
    }

    public void Clear()
    {
        // This must happen first. FadeInText is enumerating _activeLetters, and dequeuing while
        // that enumeration is alive would make its next step throw.
        StopAllCoroutines();
        Status = TextWriterStatus.Cleaning;

        for (int i = 0; i < labelNames.Length; i++)
        {
            labelNames[i].gameObject.SetActive(false);
        }

        _currentActor = Actor.None;
        while (_activeLetters.Count > 0)
        {
            ReturnLetterToPool(_activeLetters.Dequeue());
        }

        Status = TextWriterStatus.Idle;
    }

    void PositionText(string text)
    {
        // Layout is done in pixels: the width comes from Screen.width, and every constant is
        // scaled by the canvas scaleFactor. Both ratios hold the same value.
        int resolutionWidth = Screen.width;
        float scaleRatioHeight = parentCanvas.scaleFactor;
        float scaleRatioWidth = parentCanvas.scaleFactor;

        float marginLeft = MARGIN_LEFT * scaleRatioHeight;
        float marginRight = MARGIN_RIGHT * scaleRatioHeight;
        float marginTop = MARGIN_TOP * scaleRatioWidth;
        float lineHeight = LINE_HEIGHT * scaleRatioWidth;
        float letterOverlap = LETTER_SPACE_SIZE * scaleRatioHeight;
        float whiteSpaceSize = WHITE_SPACE_SIZE * scaleRatioHeight;

        float usableResolutionWidth = resolutionWidth - marginLeft - marginRight;

        // y counts upward, so the first line sits one lineHeight below the top margin. For
        // example, at scale 1 with a panel 300 high, the first line is at y = 300 − 120 − 35 =
        // 145.
        Vector2 cursor = new Vector2(
            marginLeft,
            _rectTransform.sizeDelta.y * scaleRatioWidth - marginTop - lineHeight);

        // Splits only on single spaces. Two spaces in a row yield an empty word, which places no
        // letters but still adds a space width.
        string[] words = text.Split(' ');
        for (int i = 0; i < words.Length; i++)
        {
            string word = words[i];
            string nextWord = null;

            if (i + 1 < words.Length)
            {
                nextWord = words[i + 1];
            }

            // if new word wont fit in current line, create new line
            if ((cursor.x + MeasureString(word) * scaleRatioHeight > usableResolutionWidth) ||
                (word.Length == 1 && nextWord != null && cursor.x + MeasureString(word) * scaleRatioHeight + whiteSpaceSize + MeasureString(nextWord) * scaleRatioHeight > usableResolutionWidth))
            {
                // A line also breaks when a one-letter word plus a space plus the next word would
                // not fit, so a lone letter is not left at the end of a line. MeasureString works
                // in reference units, which is why each measurement is scaled.
                cursor.y -= lineHeight;
                cursor.x = marginLeft;
            }

            // Kerning is reset for each word, so it never applies across a space.
            char lastLeter = ' ';
            for (int j = 0; j < word.Length; j++)
            {
                char currentLetter = word[j];
                GameObject letter = GetLetterFromPool(currentLetter);
                // When the pool is empty, the character is dropped without moving the cursor.
                if (letter == null) continue;

                Image letterImage = letter.GetComponent<Image>();
                // Letters start transparent; FadeInText reveals them later.
                letterImage.color = new Color(1, 1, 1, 0);

                Vector2 temp = cursor;
                // Kerning shifts only where this letter is drawn. The cursor advance below ignores
                // it, so the following letter is not pulled in.
                temp.x += LetterSpacingCorrection(ref lastLeter, currentLetter, ref scaleRatioHeight);
                letter.transform.position = temp;
                // The cursor advances by the letter's width in pixels plus the negative overlap.
                // For example, a width of 20 at scale 1.5 gives 30 + (−3) = 27 pixels.
                cursor.x += letter.GetComponent<RectTransform>().sizeDelta.x * scaleRatioHeight + letterOverlap;

                lastLeter = currentLetter;
            }
            lastLeter = ' ';

            cursor.x += whiteSpaceSize;
        }

    }
    
    /// <summary>
    /// Returns a pair-specific offset in reference units, multiplied by the ratio passed in. Pairs
    /// not listed, and pairs listed with 0, return 0. For example, 'r' followed by 'a' at ratio 2
    /// gives −1.5 × 2 = −3 pixels. Both ref parameters are only read here.
    /// </summary>
    float LetterSpacingCorrection(ref char lastLeter, char currentLetter, ref float scaleRatioWidth)
    {
        float correction = 0;

        if (lastLeter == 'a')
        {
            if (currentLetter == 'i') correction = 0;
            else if (currentLetter == 'l') correction = -1.2f;
            else if (currentLetter == 'n') correction = -0.8f;
            else if (currentLetter == 't') correction = -1f;
        }
        else if (lastLeter == 'e')
        {
            if (currentLetter == 'a') correction = -1f;
            else if (currentLetter == 'e') correction = 0f;
            else if (currentLetter == 'i') correction = 0f;
        }
        else if (lastLeter == 'f')
        {
            if (currentLetter == 'a') correction = -2f;
            else if (currentLetter == 'o') correction = 0f;
            else if (currentLetter == 'r') correction = 0f;
            else if (currentLetter == 'u') correction = 0f;
        }
        else if (lastLeter == 'g')
        {
            if (currentLetter == 'a') correction = 0f;
            else if (currentLetter == 'e') correction = -1f;
            else if (currentLetter == 'g') correction = 0f;
            else if (currentLetter == 'o') correction = 0f;
        }
        else if (lastLeter == 'h')
        {
            if (currentLetter == 'e') correction = 0f;
        }
        else if (lastLeter == 'i')
        {
            if (currentLetter == 'k') correction = 0f;
        }        
        else if (lastLeter == 'k')
        {
            if (currentLetter == 'e') correction = 0f;
            else if (currentLetter == 'y') correction = -2.3f;
        }
        else if (lastLeter == 'l')
        {
            if (currentLetter == 'i') correction = 0f;
        }
        else if (lastLeter == 'n')
        {
            if (currentLetter == 'c') correction = 0f;
            else if (currentLetter == 'g') correction = 0f;
        }
        else if (lastLeter == 'o')
        {
            if (currentLetter == 'f') correction = -1.5f;
            else if (currentLetter == 'i') correction = 0f;
            else if (currentLetter == 'r') correction = 0f;
            else if (currentLetter == 't') correction = -1f;
            else if (currentLetter == 'u') correction = 0f;
            else if (currentLetter == 'w') correction = -0.7f;
        }
        else if (lastLeter == 'r')
        {
            if (currentLetter == 'a') correction = -1.5f;
            else if (currentLetter == 'd') correction = -0.6f;
            else if (currentLetter == 'e') correction = -1.5f;
            else if (currentLetter == 'n') correction = -1f;
            else if (currentLetter == 'o') correction = -1.1f;            
            else if (currentLetter == ',') correction = -1f;
            else if (currentLetter == 's') correction = 0f;
            else if (currentLetter == 'y') correction = -2f;
        }
        else if (lastLeter == 's')
        {
            if (currentLetter == 't') correction = 0f;
            else if (currentLetter == 'p') correction = 0f;
            else if (currentLetter == 's') correction = 0f;
        }
        else if (lastLeter == 'S')
        {
            if (currentLetter == 't') correction = 0f;
        }
        else if (lastLeter == 't')
        {
            if (currentLetter == 'e') correction = -1f;
            else if (currentLetter == 'i') correction = 0f;
            else if (currentLetter == 'o') correction = 0f;
            else if (currentLetter == 't') correction = -1f;
        }
        else if (lastLeter == 'T')
        {
            if (currentLetter == 'a') correction = -1.5f;
        }
        else if (lastLeter == 'u')
        {
            if (currentLetter == 'g') correction = 0f;
        }
        else if (lastLeter == 'w')
        {
            if (currentLetter == 'a') correction = -1.5f;
            else if (currentLetter == 'f') correction = -1f;
            else if (currentLetter == 'i') correction = 0f;
            else if (currentLetter == 'o') correction = 0f;
            else if (currentLetter == ',') correction = -2.5f;
        }
        else if (lastLeter == 'v')
        {
            if (currentLetter == 'e') correction = 0f;
        }
        else if (lastLeter == 'y')
        {
            if (currentLetter == ',') correction = -3.5f;
            else if (currentLetter == 'j') correction = -2f;
        }
        else if (lastLeter == 'z')
        {
            if (currentLetter == 'e') correction = 0f;
        }

        return correction * scaleRatioWidth;
    }

    /// <summary>
    /// Letters are revealed strictly in queue order: each one's alpha rises by 12 per second,
    /// taking about 1/12 second and at least one frame, before the next one starts. Skipping is
    /// checked every frame. When it is found, both loops stop and every letter is made opaque.
    /// Reaching Done shows the indicator.
    /// </summary>
    IEnumerator FadeInText()
    {
        float fadeSpeed = 12;
        Status = TextWriterStatus.Writing;

        foreach (GameObject letter in _activeLetters)
        {
            Image image = letter.GetComponent<Image>();
            while (image.color.a < 1f)
            {
                if (Status == TextWriterStatus.Skipping) break;
                image.color = new Color(1, 1, 1, image.color.a + fadeSpeed * Time.deltaTime);
                yield return null;
            }

            if (Status == TextWriterStatus.Skipping)
            {
                ShowAllLetters();
                break;
            }
        }

        Status = TextWriterStatus.Done;
    }
    void ShowAllLetters()
    {
        foreach (GameObject letter in _activeLetters)
        {
            Image image = letter.GetComponent<Image>();

            image.color = Color.white;
        }
    }
    /// <summary>
    /// Adds up each known character's sprite width plus the letter spacing, in reference units;
    /// unknown characters add nothing. Sprite bounds are in world units at Sprite.Create's default
    /// 100 pixels per unit, so multiplying by 100 gives back texture pixels.
    /// </summary>
    float MeasureString(string text)
    {
        float size = 0;
        for (int j = 0; j < text.Length; j++)
        {
            char c = text[j];
            Sprite letterSprite;
            bool isFound = _charsSprites.TryGetValue(c, out letterSprite);

            if (isFound)
            {
                size += letterSprite.bounds.size.x * 100;
                size += LETTER_SPACE_SIZE;
            }
        }
        return size;
    }

    /// <summary>
    /// Clones are parented with worldPositionStays false, so they take their layout relative to the
    /// panel, and they start inactive in the pool.
    /// </summary>
    void InitializeLettersPool(GameObject reference, Transform parent, int count)
    {
        _activeLetters = new Queue<GameObject>(count);
        _lettersPool = new Queue<GameObject>(count);
        for (int i = 0; i < count; i++)
        {
            GameObject temp = (GameObject)Instantiate(reference, Vector3.zero, Quaternion.identity);
            temp.transform.SetParent(parent, false);

            temp.SetActive(false);
            _lettersPool.Enqueue(temp);
        }
    }
    /// <summary>
    /// Returns null only when every pooled letter is in use. Otherwise the object is activated and
    /// queued as active before its sprite is assigned.
    /// </summary>
    GameObject GetLetterFromPool(char c)
    {
        if (_lettersPool.Count > 0)
        {
            GameObject obj = _lettersPool.Dequeue();
            obj.SetActive(true);

            _activeLetters.Enqueue(obj);

            return AssignLetter(obj, c);
        }
        return null;
    }
    /// <summary>
    /// Position and rotation are reset so a reused letter does not carry over its last placement.
    /// </summary>
    void ReturnLetterToPool(GameObject obj)
    {
        obj.SetActive(false);
        obj.transform.position = Vector3.zero;
        obj.transform.rotation = Quaternion.identity;
        _lettersPool.Enqueue(obj);
    }

    GameObject AssignLetter(GameObject target, char c)
    {
        Image image = target.GetComponent<Image>();
        Sprite sprite;

        bool isLetterFound = _charsSprites.TryGetValue(c, out sprite);
        if (isLetterFound)
        {
            image.sprite = sprite;
            // Sizes the letter's rect to the sprite's texture pixels, using the same ×100 factor
            // as MeasureString.
            image.GetComponent<RectTransform>().sizeDelta = new Vector2(sprite.bounds.size.x, sprite.bounds.size.y) * 100;
        }

        return target;
    }

    /// <summary>
    /// Each character element's first attribute is the character code, and its x, y, width and
    /// height children give its rectangle with y measured from the top. Texture rects start at the
    /// bottom, so y is flipped. For example, with a texture 256 high, y 10 and height 20 give 256 −
    /// 10 − 20 = 226. A repeated code replaces the earlier sprite, and a value that does not parse
    /// throws.
    /// </summary>
    void InitializeSpriteFont(Texture2D sprite, string metrics)
    {
        _charsSprites = new Dictionary<char, Sprite>();

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(metrics);

        var xmlNodes = xmlDoc.GetElementsByTagName("character");
        int textureHeight = spriteFont.height;

        foreach (XmlElement character in xmlNodes)
        {
            int id = Int32.Parse(character.Attributes[0].Value);
            char unicode = (char)id;
            float x = float.Parse(character["x"].InnerText);
            float y = float.Parse(character["y"].InnerText);
            float width = float.Parse(character["width"].InnerText);
            float height = float.Parse(character["height"].InnerText);

            _charsSprites[unicode] = Sprite.Create(spriteFont, new Rect(x, textureHeight - y - height, width, height), Vector2.zero);
        }
    }
}
