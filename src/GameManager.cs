/*
 * Runs a scripted story scene in Unity. Awake loads the text script, the user settings and an
 * image lookup, then builds one fixed array of story actions. Start fades in and shows the title
 * screen once the camera's current animation has played through. A new game runs the actions in
 * order from index 0 through Kolderka, which records the index of each finished WriteText so that
 * ExitGame can save it. Continuing loads that index, replays the earlier actions muted and at
 * raised time scale behind a dark screen, and then resumes Kolderka there, ending in an outro
 * camera and credits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inspector fields must be assigned before Awake runs. Awake and InitializeActions read
/// audioController, visualNovelScreen, gameScript and the particle and sprite fields at once, and
/// the action list keeps references to several of them.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Only the Animator on this controller's GameObject is used here. Start fetches it into
    /// cameraAnimator.
    /// </summary>
    public CameraController cameraController;
    /// <summary>
    /// Initialized from the loaded settings in Awake. It then plays the title music in Start and
    /// takes the volume changes made by the pause sliders.
    /// </summary>
    public AudioController audioController;
    /// <summary>
    /// Shared by Start, ContinueGame, RestoreGameState and PlayOutro. Each Fade call gets a time in
    /// seconds and, where the next step must wait for the fade, a callback that starts that step.
    /// </summary>
    public FadeScreen fadeScreen;
    /// <summary>
    /// Its click events are subscribed in ShowTitleScreen. Its btnContinue is shown only when
    /// GameProgress.CanContinue returns true.
    /// </summary>
    public TitleScreen titleScreen;
    /// <summary>
    /// Its four events are wired once, from Awake, through InitializePauseScreen.
    /// </summary>
    public PauseScreen pauseScreen;

    public CreditsScreen creditsScreen;
    /// <summary>
    /// Awake searches this screen for a direct child named ImagesPanel to fill vnImages.
    /// </summary>
    public VisualNovelScreen visualNovelScreen;
    public TextWriterPanel textWriter;

    /// <summary>
    /// These particle systems are passed into Activate and Deactivate actions when the list is
    /// built in Awake. A field left unassigned here is captured as null at that moment.
    /// </summary>
    public ParticleSystem snowOverForest;
    public ParticleSystem snowOverStreet;
    public ParticleSystem fireOnStreet;
    /// <summary>
    /// Activated only by PlayOutro, after the last story action has finished.
    /// </summary>
    public ParticleSystem outroSnow;
    /// <summary>
    /// The last street scene's SetSpriteImage and SetSpriteColor actions change this renderer,
    /// swapping in dziewczynka2 as its sprite.
    /// </summary>
    public SpriteRenderer dziewczynkaZZapalkami;
    public Sprite dziewczynka2;
    
    /// <summary>
    /// Its whole text goes to TextRepository in Awake. Every WriteText in the list is built from
    /// TextRepository.GetLine with a fixed number.
    /// </summary>
    public TextAsset gameScript;

    /// <summary>
    /// Built in Awake before InitializeActions, because every WriteText entry calls GetLine on it
    /// while the list is being built.
    /// </summary>
    [HideInInspector] public TextRepository textRepository;
    /// <summary>
    /// Stays null until Start assigns it. ShowTitleScreen and RestoreGameState read it, and both
    /// can only begin after Start has run.
    /// </summary>
    [HideInInspector] public Animator cameraAnimator;
    /// <summary>
    /// Computed once in Awake with Animator.StringToHash. No code in this class reads it.
    /// </summary>
    [HideInInspector] public int cameraAnimationHashId;
    /// <summary>
    /// The whole story in play order. GameProgress saves a position in this array, so inserting,
    /// removing or reordering entries changes which action an existing save resumes at.
    /// </summary>
    [HideInInspector] public VNEActions.IAction[] actions;
    /// <summary>
    /// Loaded in Awake and changed in memory by the pause-screen volume sliders. Only ExitGame
    /// writes it back through Save.
    /// </summary>
    [HideInInspector] public UserSettings userSettings;
    /// <summary>
    /// Maps the GameObject name of each Image under ImagesPanel to that Image. It is filled once in
    /// Awake.
    /// </summary>
    public Dictionary<string, Image> vnImages;

    /// <summary>
    /// Holds the index in actions of the last WriteText that Kolderka finished, or savedIndex just
    /// after a restore. ExitGame saves this value. On a fresh launch it is 0 until the first
    /// WriteText completes.
    /// </summary>
    private int _currentIndex;
    /// <summary>
    /// True only while the story is playing and not paused. Update reads it through IsRunning to
    /// decide whether Escape pauses or resumes.
    /// </summary>
    private bool _isRunning;

    public bool IsRunning { get { return _isRunning; } }

    /// <summary>
    /// The order matters here. The text repository must exist before the actions are built, and the
    /// settings must be loaded before the audio controller is initialized from them.
    /// </summary>
    void Awake()
    {
        // Silences the listener during setup. Start sets the volume back to 1 just before the
        // title music begins, so nothing started between the two is heard.
        AudioListener.volume = 0;

        cameraAnimationHashId = Animator.StringToHash("stage");

        // Must come before InitializeActions, which reads numbered lines from this repository for
        // every WriteText it creates.
        textRepository = new TextRepository(gameScript.text);

        userSettings = UserSettings.Load();

        audioController.Initialize(userSettings);

        InitializeVnImages();

        // The particle and sprite fields are read now and kept inside the actions. Changing those
        // fields after Awake does not affect the actions already built.
        actions = InitializeActions();

        InitializePauseScreen();
    }

    /// <summary>
    /// Collects the Image components under the visual novel screen's ImagesPanel, keyed by
    /// GameObject name. If no direct child has that name, FindChild returns null and the following
    /// call throws.
    /// </summary>
    private void InitializeVnImages()
    {
        vnImages = new Dictionary<string, Image>(10);
        // FindChild looks only at direct children of the screen. Passing true to
        // GetComponentsInChildren also returns Images on inactive objects, and includes the
        // panel's own Image if it has one.
        var images = visualNovelScreen.gameObject.transform.FindChild("ImagesPanel").GetComponentsInChildren<Image>(true);
        foreach (var image in images)
        {
            // Assigning through the indexer does not throw on a repeated name. An Image found
            // later replaces the earlier one with the same GameObject name.
            vnImages[image.gameObject.name] = image;
        }
    }
    
    /// <summary>
    /// Runs once, from Awake, so each handler is subscribed exactly once. A second call would add
    /// each delegate again, and every event would then run its handler twice.
    /// </summary>
    private void InitializePauseScreen()
    {
        pauseScreen.onResumeClick += ResumeGame;
        pauseScreen.onExitClick += ExitGame;
        pauseScreen.onMusicVolumeChange += SetMusicVolume;
        pauseScreen.onSfxVolumeChange += SetSFXVolume;
    }

    /// <summary>
    /// Runs after every Awake in the scene, so the settings, the images and the action list already
    /// exist here.
    /// </summary>
    void Start()
    {
        // GameObject.Find returns only active objects, so both named particle objects must be
        // active in the scene for GetComponent to find their ParticleSystem.
        GameObject.Find("partSniegNadLasem").GetComponent<ParticleSystem>().Play();
        GameObject.Find("partOgien").GetComponent<ParticleSystem>().Play();
        // The Animator is fetched here rather than in Awake. Every later reader, ShowTitleScreen
        // and RestoreGameState, starts after this point.
        cameraAnimator = cameraController.gameObject.GetComponent<Animator>();

        // The fade screen is activated before anything becomes audible. The listener is then
        // unmuted and the title music started.
        fadeScreen.gameObject.SetActive(true);
        AudioListener.volume = 1;
        audioController.PlayMusic("AngelicHalo", 10);
        // ShowTitleScreen starts only when the fade screen invokes this callback, so the title
        // cannot appear before that three-second fade has run.
        fadeScreen.FadeInDark(3, () => StartCoroutine(ShowTitleScreen()));
    }

    /// <summary>
    /// Escape pauses while the story is running and otherwise calls ResumeGame. That same branch
    /// closes the pause screen on a second Escape, because PauseGame has cleared _isRunning.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(IsRunning) PauseGame();
            else ResumeGame();
        }
    }

    /// <summary>
    /// Waits for the camera animation, then sets up and shows the title screen. Its buttons lead to
    /// StartNewGame, ContinueGame or quitting.
    /// </summary>
    IEnumerator ShowTitleScreen()
    {
        // normalizedTime counts passes through the current state on layer 0. A value of 0.4 means
        // 40 percent of the first pass is done and 1 means that pass is complete. The loop
        // therefore checks once per frame until one full pass has played.
        while (cameraAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
        {
            yield return null;
        }

        // The Continue button is shown or hidden before the screen becomes active, following
        // GameProgress.CanContinue.
        titleScreen.btnContinue.SetActive(GameProgress.CanContinue());
        titleScreen.gameObject.SetActive(true);
        // Handlers are added with +=, once each time this coroutine runs. Start is the only caller
        // here, and it starts this coroutine once.
        titleScreen.onStartClick += () =>
        {
            titleScreen.Hide();
            // Both story buttons hide the title before their game path starts. StartNewGame begins
            // at once, while ContinueGame first fades to dark.
            StartNewGame();
        };
        titleScreen.onContinueClick += () =>
        {
            titleScreen.Hide();
            ContinueGame();
        };
        // Quits directly, without the progress and settings save that ExitGame performs.
        titleScreen.onExitClick += () => Application.Quit();
        titleScreen.Show();
    }

    /// <summary>
    /// Ends the story: it swaps to the outro camera, fades in, holds, fades to dark and then shows
    /// the credits.
    /// </summary>
    IEnumerator PlayOutro()
    {
        // With _isRunning cleared, Escape calls ResumeGame instead of opening the pause screen
        // during the outro.
        _isRunning = false;
        outroSnow.gameObject.SetActive(true);
        // Camera.main is the enabled camera tagged MainCamera. Disabling it and enabling the
        // Camera and Animator of OutroCamera moves rendering to the outro camera. OutroCamera must
        // be active for GameObject.Find to return it.
        Camera.main.enabled = false;

        var outroCamera = GameObject.Find("OutroCamera");
        outroCamera.GetComponent<Camera>().enabled = true;
        outroCamera.GetComponent<Animator>().enabled = true;

        // Waits one frame after the camera switch, then starts the four-second light fade without
        // a callback.
        yield return null;
        fadeScreen.FadeInLight(4);
    
        // WaitForSeconds counts scaled time. This 20-second hold stretches if Time.timeScale is
        // lowered and does not end while it is 0.
        yield return new WaitForSeconds(20);
        // The credits are activated and started only from the callback of the five-second dark
        // fade.
        fadeScreen.FadeOutDark(5, () =>
        {
            creditsScreen.gameObject.SetActive(true);
            creditsScreen.ShowCredits();
        });
    }

    /// <summary>
    /// Starts at index 0 with no fade and no restore. _currentIndex keeps its current value, 0 on a
    /// fresh launch, until the first WriteText finishes.
    /// </summary>
    void StartNewGame()
    {
        _isRunning = true;
        StartCoroutine(Kolderka());
    }

    /// <summary>
    /// Fades to dark over one second first. The title screen is then disabled and the replay runs
    /// while that dark screen stays in place.
    /// </summary>
    void ContinueGame()
    {
        fadeScreen.FadeOutDark(1, () =>
        {
            titleScreen.gameObject.SetActive(false);
            StartCoroutine(RestoreGameState());
        });
    }

    /// <summary>
    /// Ramps AudioListener.volume between 1 and 0 over duration seconds. When mute is true it goes
    /// down to 0; when false it goes up to 1. It uses unscaled time, so the ramp lasts its stated
    /// length whatever Time.timeScale is.
    /// </summary>
    IEnumerator MuteGame(bool mute, float duration = 1)
    {
        var elapsedTime = 0f;
        while (duration > elapsedTime)
        {
            elapsedTime += Time.unscaledDeltaTime;
            // Lerp clamps its third argument to 0..1. With duration 1 and frames of 0.3 s, muting
            // sets the volume to 0.7, 0.4, 0.1 and then 0, since elapsed 1.2 clamps to 1. The ramp
            // therefore always lands exactly on its end value.
            var delta = Mathf.Lerp(0, 1, elapsedTime/duration);
            if (mute) AudioListener.volume = 1 - delta;
            else AudioListener.volume = delta;
            yield return null;
        }
        // The listener pause is set only after the ramp. Muting ends with all audio paused, and
        // unmuting clears the pause once the volume is back at 1. With a duration of 0 or less,
        // the loop is skipped and only the pause changes.
        AudioListener.pause = mute;
    }

    /// <summary>
    /// Rebuilds the scene up to a saved position by replaying actions quickly and out of sight,
    /// then resumes the story from there. It runs from ContinueGame's fade callback, so the screen
    /// is already dark.
    /// </summary>
    IEnumerator RestoreGameState()
    {
        // Waits until the one-second mute and the listener pause have finished before any action
        // is replayed, so sounds and music started during replay are not heard.
        yield return StartCoroutine(MuteGame(true));
        // FindObjectsOfTypeAll also returns inactive ParticleSystems and ones held by assets.
        // Pausing every one of them keeps particles from simulating while time runs at the raised
        // scale below.
        var allParticleSystems = Resources.FindObjectsOfTypeAll(typeof(ParticleSystem));
        foreach (ParticleSystem particleSystem in allParticleSystems)
        {
            particleSystem.Pause();
        }

        // Raises scaled time and the camera Animator speed to 100. Replayed steps that wait on
        // scaled time or on that Animator then finish far sooner.
        Time.timeScale = 100;
        cameraAnimator.speed = 100;
        // The saved value is an index into actions, as written by ExitGame from _currentIndex.
        var savedIndex = GameProgress.Load();
        // The saved line is what an exit saves until Kolderka finishes another one.
        _currentIndex = savedIndex;
        // Marks the start of the last three indices before savedIndex. WriteText actions before
        // that point are skipped during the replay.
        var safeIndex = savedIndex - 3;
        // Replays indices 0 up to savedIndex, not including it. The action at savedIndex itself
        // runs later, at normal speed, as the first step of Kolderka.
        for (int i = 0; i < savedIndex; i++)
        {
            // Only exact WriteText types are skipped. Every other action still runs, so images,
            // animations, particles and music end in their state at the save. For example,
            // savedIndex 50 gives safeIndex 47: WriteText at 0 to 46 is skipped and everything at
            // 47 to 49 runs. Below 3, safeIndex is negative and nothing is skipped.
            if (i < safeIndex && actions[i].GetType() == typeof(VNEActions.WriteText)) continue;

            // Each replayed action is awaited in turn and receives true as its second argument.
            // This is the only call in the class that passes it.
            yield return StartCoroutine(actions[i].PerformeAction(this, true));
        }
        // Normal speeds come back before the particles resume and before the sound fades in.
        Time.timeScale = 1;
        cameraAnimator.speed = 1;
        // A second search. Every ParticleSystem it returns, active or not, is told to Play.
        var allParticleSystems2 = Resources.FindObjectsOfTypeAll(typeof(ParticleSystem));
        foreach (ParticleSystem particleSystem in allParticleSystems2)
        {
            particleSystem.Play();
        }
        // Sound is brought back over one second while the screen is still dark.
        yield return StartCoroutine(MuteGame(false));
        // _isRunning is set only in the fade-in callback, so Escape does not open the pause screen
        // during the restore. Kolderka then starts at savedIndex, so the saved WriteText plays
        // again in full. For example, savedIndex 2 replays indices 0 and 1 and then shows
        // GetLine(1) again.
        fadeScreen.FadeInDark(1, () =>
        {
            _isRunning = true;
            StartCoroutine(Kolderka(savedIndex));
        });
    }


    /// <summary>
    /// Reached only through the pause screen's exit event. It freezes scaled time, stores
    /// _currentIndex and the settings, then quits. Application.Quit is ignored when running inside
    /// the Unity editor.
    /// </summary>
    void ExitGame()
    {
        Time.timeScale = 0;
        GameProgress.Save(_currentIndex);
        userSettings.Save();
        Application.Quit();
    }

    /// <summary>
    /// A time scale of 0 halts everything driven by scaled time. Clearing _isRunning makes the next
    /// Escape resume instead of pausing again.
    /// </summary>
    void PauseGame()
    {
        Time.timeScale = 0;
        _isRunning = false;
        pauseScreen.gameObject.SetActive(true);
        // The pause screen is activated before Show is called, and Show receives the current
        // settings object.
        pauseScreen.Show(userSettings);

    }

    /// <summary>
    /// Time scale, _isRunning and deactivation are restored only inside Hide's callback. Until that
    /// runs, IsRunning stays false, so another Escape calls ResumeGame again.
    /// </summary>
    void ResumeGame()
    {
        pauseScreen.Hide(() =>
        {
            Time.timeScale = 1;
            _isRunning = true;
            pauseScreen.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Updates the in-memory setting and applies it to the audio at once. The value reaches storage
    /// only when ExitGame calls userSettings.Save.
    /// </summary>
    private void SetMusicVolume(float volume)
    {
        userSettings.MusicVolume = volume;
        audioController.SetMusicVolume(volume);
    }

    /// <summary>
    /// Works like SetMusicVolume, but for sound effects: it stores the value in userSettings and
    /// applies it through SetSfxVolume.
    /// </summary>
    private void SetSFXVolume(float volume)
    {
        userSettings.SFXVolume = volume;
        audioController.SetSfxVolume(volume);
    }

    /// <summary>
    /// Plays actions from startIndex to the end, each awaited before the next starts, and finishes
    /// with the outro. From index 0 it runs StartAnimation, then ShowVNScreen, then the WriteText
    /// for GetLine(1) at index 2. After that WriteText, _currentIndex is 2, so an exit from there
    /// saves 2.
    /// </summary>
    IEnumerator Kolderka( int startIndex = 0)
    {
        for (int i = startIndex; i < actions.Length; i++)
        {
            yield return StartCoroutine(actions[i].PerformeAction(this));
            // GetType is compared for exact equality, so only instances of WriteText itself update
            // the saved position, and a subclass of it would not.
            if (actions[i].GetType() == typeof(VNEActions.WriteText))
            {
                // Recorded after the action finishes. An exit while a line is still playing
                // therefore saves the previous completed WriteText, and that line is shown again
                // on continue.
                _currentIndex = i;
            }
        }//for
        
        // Runs the outro only after the last action has completed. An empty actions array would go
        // straight to the outro.
        yield return StartCoroutine(PlayOutro());
    }

    /// <summary>
    /// Builds the story as one ordered list. Each entry's position becomes its save index, so
    /// adding, removing or moving any entry shifts the saved positions of every entry after it.
    /// WriteText entries take numbered lines from textRepository, which must already exist.
    /// </summary>
    VNEActions.IAction[] InitializeActions()
    {
        List<VNEActions.IAction> vneActions = new List<VNEActions.IAction>();

        // Index 0. The list's indices follow the order of the Add calls, so the first WriteText,
        // for GetLine(1), lands at index 2.
        vneActions.Add(new VNEActions.StartAnimation(1, true));
        #region
        #region
        vneActions.Add(new VNEActions.ShowVNScreen());
        // The early WriteText entries pass true as a third argument. Beginning with GetLine(41)
        // the argument is left out.
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(1), Actor.None, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(2), Actor.None, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(3), Actor.None, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(4), Actor.None, true));
        // The first StopMusic in the list comes after the music started in Start. It receives 3 as
        // its argument.
        vneActions.Add(new VNEActions.StopMusic(3));

        vneActions.Add(new VNEActions.StartAnimation(2, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(5), Actor.None, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(6), Actor.None, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(7), Actor.None, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(8), Actor.None, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(9), Actor.None, true));
        #endregion

        #region

        // Scene changes repeat one pattern: FadeOutDark, ClearText, StartAnimation with another
        // number, then FadeInDark. The text clear and the camera change therefore sit between the
        // two fades.
        vneActions.Add(new VNEActions.FadeOutDark(.5f, true));
        vneActions.Add(new VNEActions.ClearText());
        vneActions.Add(new VNEActions.StartAnimation(3,true));
        vneActions.Add(new VNEActions.FadeInDark(.5f, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(10), Actor.None, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(11), Actor.None, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(12), Actor.None, true));
        #endregion

        #region
        vneActions.Add(new VNEActions.FadeOutDark(.5f, true));
        vneActions.Add(new VNEActions.ClearText());
        // From this StartAnimation onward, some StartAnimation calls pass false as their second
        // argument and others pass true.
        vneActions.Add(new VNEActions.StartAnimation(4, false));
        vneActions.Add(new VNEActions.FadeInDark(.5f, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(13), Actor.None, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(14), Actor.None, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(15), Actor.None, true));
        // Sounds, Delay entries and image "24" are interleaved here. Each Delay holds the sequence
        // before the next sound or image step begins.
        vneActions.Add(new VNEActions.PlaySound("door", false));
        vneActions.Add(new VNEActions.Delay(1.4f));
        vneActions.Add(new VNEActions.PlaySound("run", false));
        vneActions.Add(new VNEActions.Delay(1));
        vneActions.Add(new VNEActions.ShowImage("24"));
        // Image "24" is shown before this dark fade and hidden only after it, with a half-second
        // Delay in between.
        vneActions.Add(new VNEActions.FadeOutDark(.5f,true));
        vneActions.Add(new VNEActions.Delay(.5f));
        vneActions.Add(new VNEActions.HideImage("24"));
        vneActions.Add(new VNEActions.PlaySound("falling", false));
        #endregion
        #region

        // A new StartAnimation followed by a fade-in, with no ClearText before it. The text
        // cleared before the previous scene stays cleared.
        vneActions.Add(new VNEActions.StartAnimation(5, true));
        vneActions.Add(new VNEActions.FadeInDark(.5f, true));


        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(17), Actor.None,true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(18), Actor.None, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(19), Actor.Me, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(20), Actor.None,true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(21), Actor.None,true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(22), Actor.Me,true));
        vneActions.Add(new VNEActions.PlaySound("standingup", false));
        // Pictures usually change in pairs: HideImage on the old name with .4, then ShowImage on
        // the next with .2. The names are strings, passed unchanged to the actions.
        vneActions.Add(new VNEActions.ShowImage("19", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(23), Actor.None,true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(24), Actor.Katy, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(25), Actor.Me, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(26), Actor.None,true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(27), Actor.None, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(28), Actor.Katy, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(29), Actor.Me, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(30), Actor.Katy, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(31), Actor.None,true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(32), Actor.Katy, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(33), Actor.None,true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(34), Actor.Katy, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(35), Actor.Katy, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(36), Actor.None,true));


        vneActions.Add(new VNEActions.HideImage("19", .4f));
        vneActions.Add(new VNEActions.ShowImage("20", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(37), Actor.Katy, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(38), Actor.Me, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(39), Actor.Katy,true));
        vneActions.Add(new VNEActions.PlaySound("standingup", false));
        // Music here begins after the sound effect and is the last step before the next scene
        // change.
        vneActions.Add(new VNEActions.PlayMusic("Warmth", 3));
        #endregion

        #region
        vneActions.Add(new VNEActions.FadeOutDark(.5f, true));
        vneActions.Add(new VNEActions.ClearText());
        // The picture from the previous scene is hidden after the camera change, while the screen
        // is still dark.
        vneActions.Add(new VNEActions.StartAnimation(6, false));
        vneActions.Add(new VNEActions.HideImage("20"));
        vneActions.Add(new VNEActions.FadeInDark(.5f, true));

        vneActions.Add(new VNEActions.ShowImage("2", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(40),Actor.Me,true));
        // WriteText from here on omits the third argument that the earlier entries passed as true.
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(41),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(42),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(43),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("2", .4f));
        vneActions.Add(new VNEActions.ShowImage("3", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(44), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(45), Actor.Me));

        vneActions.Add(new VNEActions.HideImage("3", .4f));
        vneActions.Add(new VNEActions.ShowImage("5", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(46), Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(47), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(48), Actor.Me));

        vneActions.Add(new VNEActions.HideImage("5", .4f));
        vneActions.Add(new VNEActions.ShowImage("12", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(49), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(50),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(51),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("12", .4f));
        vneActions.Add(new VNEActions.ShowImage("13", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(52),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(53),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(54),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("13", .4f));
        vneActions.Add(new VNEActions.ShowImage("14", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(55),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(56),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("14", .4f));
        vneActions.Add(new VNEActions.ShowImage("15", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(57),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(58),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("15", .4f));
        // The same names can return several times. Each ShowImage is preceded by a HideImage of
        // whatever name was shown just before it.
        vneActions.Add(new VNEActions.ShowImage("14", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(59),Actor.Katy));

        vneActions.Add(new VNEActions.HideImage("14", .4f));
        vneActions.Add(new VNEActions.ShowImage("15", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(60),Actor.Katy));

        vneActions.Add(new VNEActions.HideImage("15", .4f));
        vneActions.Add(new VNEActions.ShowImage("17", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(61),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(62),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(63),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(64),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(65),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(66),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(67),Actor.Katy));

        vneActions.Add(new VNEActions.HideImage("17", .4f));
        vneActions.Add(new VNEActions.ShowImage("13", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(68),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("13", .4f));
        vneActions.Add(new VNEActions.ShowImage("17", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(69),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(70),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(71),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(72),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("17", .4f));
        vneActions.Add(new VNEActions.ShowImage("14", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(73),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(74),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("14", .4f));
        vneActions.Add(new VNEActions.ShowImage("6", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(75),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(76),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("6", .4f));
        vneActions.Add(new VNEActions.ShowImage("7", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(77),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(78),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("7", .4f));
        vneActions.Add(new VNEActions.ShowImage("5", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(79),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(80),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("5", .4f));
        vneActions.Add(new VNEActions.ShowImage("18", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(81),Actor.Katy));

        vneActions.Add(new VNEActions.HideImage("18", .4f));
        vneActions.Add(new VNEActions.ShowImage("13", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(82),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("13", .4f));
        vneActions.Add(new VNEActions.ShowImage("17", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(83),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(84),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(85),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(86),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("17", .4f));
        vneActions.Add(new VNEActions.ShowImage("6", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(87),Actor.Katy));

        vneActions.Add(new VNEActions.HideImage("6", .4f));
        vneActions.Add(new VNEActions.ShowImage("13", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(88),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(89), Actor.Me));

        vneActions.Add(new VNEActions.HideImage("13", .4f));
        vneActions.Add(new VNEActions.ShowImage("15", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(90),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(91),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(92),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("15", .4f));
        vneActions.Add(new VNEActions.ShowImage("14", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(93),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(94),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(95),Actor.Katy));

        vneActions.Add(new VNEActions.HideImage("14", .4f));
        vneActions.Add(new VNEActions.ShowImage("15", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(96),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(97),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(98),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("15", .4f));
        vneActions.Add(new VNEActions.ShowImage("14", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(99),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(100),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("14", .4f));
        vneActions.Add(new VNEActions.ShowImage("6", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(101),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(102),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("6", .4f));
        vneActions.Add(new VNEActions.ShowImage("11", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(103),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(104),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(105),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(106),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("11", .4f));
        vneActions.Add(new VNEActions.ShowImage("6", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(107),Actor.None));

        vneActions.Add(new VNEActions.HideImage("6", .4f));
        vneActions.Add(new VNEActions.ShowImage("14", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(108),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(109),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("14", .4f));
        vneActions.Add(new VNEActions.ShowImage("12", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(110),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(111),Actor.None));

        vneActions.Add(new VNEActions.HideImage("12", .4f));
        vneActions.Add(new VNEActions.ShowImage("1", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(112),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(113),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(114),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(115),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("1", .4f));
        vneActions.Add(new VNEActions.ShowImage("6", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(116),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(117),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("6", .4f));
        vneActions.Add(new VNEActions.ShowImage("14", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(118),Actor.Katy));

        vneActions.Add(new VNEActions.HideImage("14", .4f));
        vneActions.Add(new VNEActions.ShowImage("15", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(119),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(120),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(121),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(122),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("15", .4f));
        vneActions.Add(new VNEActions.ShowImage("17", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(123),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(124),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(125),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(126),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(127),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(128),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(129),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("17", .4f));
        vneActions.Add(new VNEActions.ShowImage("8", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(130),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(131),Actor.Katy));

        #endregion

        #region
        vneActions.Add(new VNEActions.FadeOutDark(.5f, true));
        vneActions.Add(new VNEActions.ClearText());
        // Image "8" is hidden inside this dark transition, after the StartAnimation call, rather
        // than with the paired HideImage and ShowImage used within a scene.
        vneActions.Add(new VNEActions.StartAnimation(7,false));
        vneActions.Add(new VNEActions.HideImage("8"));
        vneActions.Add(new VNEActions.FadeInDark(.5f, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(132),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(133),Actor.None));

        vneActions.Add(new VNEActions.FadeOutDark(.5f, true));
        vneActions.Add(new VNEActions.ClearText());
        vneActions.Add(new VNEActions.StartAnimation(6,false));
        vneActions.Add(new VNEActions.HideImage("18", .4f));
        vneActions.Add(new VNEActions.ShowImage("17"));
        vneActions.Add(new VNEActions.FadeInDark(.5f, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(134),Actor.Katy));

        vneActions.Add(new VNEActions.FadeOutDark(.5f, true));
        vneActions.Add(new VNEActions.ClearText());
        vneActions.Add(new VNEActions.StartAnimation(8,false));
        vneActions.Add(new VNEActions.HideImage("17"));
        vneActions.Add(new VNEActions.FadeInDark(.5f, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(135),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(136),Actor.Me));
        // StopMusic with no argument, unlike the earlier calls with 3 and the later call with 2.
        vneActions.Add(new VNEActions.StopMusic());
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(137),Actor.Katy));

        vneActions.Add(new VNEActions.StartAnimation(9, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(138),Actor.None));
        // Every PlaySound with true as its second argument is followed by a StopSound before the
        // next such PlaySound: "radio" by StopSound(10), "winterwind" by StopSound(), and "fire"
        // by StopSound(2).
        vneActions.Add(new VNEActions.PlaySound("radio",true,2));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(139),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(140),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(141),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(142),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(143),Actor.Katy));

        vneActions.Add(new VNEActions.FadeOutDark(.5f, true));
        vneActions.Add(new VNEActions.ClearText());
        vneActions.Add(new VNEActions.StartAnimation(6, false));
        vneActions.Add(new VNEActions.ShowImage("9"));
        vneActions.Add(new VNEActions.StopSound(10));
        // Music starts again inside the dark transition, after the sound is stopped and before the
        // fade-in.
        vneActions.Add(new VNEActions.PlayMusic("Warmth"));
        vneActions.Add(new VNEActions.FadeInDark(.5f, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(144),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(145),Actor.Katy));

        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(146),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(147),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(148),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(149),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(150),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(151),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(152),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(153),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(154),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(155),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(156),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(157),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(158),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(159),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(160),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(161),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(162),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(163),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(164),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("9", .4f));
        vneActions.Add(new VNEActions.ShowImage("13", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(165),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(166),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("13", .4f));
        vneActions.Add(new VNEActions.ShowImage("14", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(167),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(168),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("14", .4f));
        vneActions.Add(new VNEActions.ShowImage("2", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(169),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(170),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(171),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("2", .4f));
        vneActions.Add(new VNEActions.ShowImage("3", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(172),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(173),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(174),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(175),Actor.None));

        vneActions.Add(new VNEActions.HideImage("3", .4f));
        vneActions.Add(new VNEActions.ShowImage("6", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(176),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(177),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(178),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("6", .4f));
        vneActions.Add(new VNEActions.ShowImage("14", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(179),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(180),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("14", .4f));
        vneActions.Add(new VNEActions.ShowImage("6", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(181),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(182),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(183),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(184),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(185),Actor.Katy));

        vneActions.Add(new VNEActions.HideImage("6", .4f));
        vneActions.Add(new VNEActions.ShowImage("7", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(186),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(187),Actor.None));

        // Music is stopped before one WriteText and new music is started right after it, so that
        // text plays between the two.
        vneActions.Add(new VNEActions.StopMusic(2));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(188),Actor.Me));
        vneActions.Add(new VNEActions.PlayMusic("Story",4));

        vneActions.Add(new VNEActions.HideImage("7", .4f));
        vneActions.Add(new VNEActions.ShowImage("6", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(189),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(190),Actor.Katy));

        vneActions.Add(new VNEActions.HideImage("6", .4f));
        vneActions.Add(new VNEActions.ShowImage("3", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(191),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(192),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("3", .4f));
        vneActions.Add(new VNEActions.ShowImage("6", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(193),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(194),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("6", .4f));
        vneActions.Add(new VNEActions.ShowImage("14", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(195),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(196),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(197),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(198),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(199),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(200),Actor.Katy));
        // The looping wind sound starts before the fade-out. It keeps playing across the following
        // scene change until StopSound() further down.
        vneActions.Add(new VNEActions.PlaySound("winterwind", true, 3));
        vneActions.Add(new VNEActions.FadeOutDark(.5f, true));
        vneActions.Add(new VNEActions.ClearText());
        // Swaps which snow particle system is active while the screen is dark. These actions act
        // on the references captured from the inspector fields when this list was built.
        vneActions.Add(new VNEActions.DeactivateParticle(snowOverForest));
        vneActions.Add(new VNEActions.ActivateParticle(snowOverStreet));
        vneActions.Add(new VNEActions.StartAnimation(10, false));
        vneActions.Add(new VNEActions.HideImage("14"));

        // This fade-in takes 2 seconds instead of the .5 used at most scene changes.
        vneActions.Add(new VNEActions.FadeInDark(2, true));

        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(201),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(202),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(203), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(204), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(205), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(206), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(207),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(208), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(209), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(210), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(211), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(212),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(213), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(214), Actor.Me));

        // A StartAnimation inside a scene, with no fade around it, is queued between two runs of
        // WriteText.
        vneActions.Add(new VNEActions.StartAnimation(101, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(215),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(216), Actor.Me));
        vneActions.Add(new VNEActions.StopSound());
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(217), Actor.Me));

        vneActions.Add(new VNEActions.PlaySound("fire",true,.1f));
        // The fire particles, a sprite swap and a tint are applied in sequence after the fire
        // sound starts.
        vneActions.Add(new VNEActions.ActivateParticle(fireOnStreet));
        vneActions.Add(new VNEActions.SetSpriteImage(dziewczynkaZZapalkami, dziewczynka2));
        // The Color has red 1, green 0.9 and blue 0.5, with alpha left at its default of 1. The .6
        // is passed on to SetSpriteColor.
        vneActions.Add(new VNEActions.SetSpriteColor(dziewczynkaZZapalkami,new Color(1,.9f,.5f),.6f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(218), Actor.Me));
        vneActions.Add(new VNEActions.StopSound(2));
        // This transition uses FadeOutLight and FadeInLight instead of the dark pair used
        // elsewhere in the list.
        vneActions.Add(new VNEActions.FadeOutLight(.6f, true));
        vneActions.Add(new VNEActions.ClearText());
        // Undoes the earlier particle swap: fire and street snow are turned off and the forest
        // snow is turned back on, while the screen is faded.
        vneActions.Add(new VNEActions.DeactivateParticle(fireOnStreet));
        vneActions.Add(new VNEActions.DeactivateParticle(snowOverStreet));
        vneActions.Add(new VNEActions.ActivateParticle(snowOverForest));
        vneActions.Add(new VNEActions.StartAnimation(6, false));
        vneActions.Add(new VNEActions.ShowImage("15"));
        // A one-second Delay after image "15" appears and before the light fade-in begins.
        vneActions.Add(new VNEActions.Delay(1));

        vneActions.Add(new VNEActions.FadeInLight(2, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(219), Actor.None));
        vneActions.Add(new VNEActions.HideImage("15", .4f));
        vneActions.Add(new VNEActions.ShowImage("14", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(220), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(221), Actor.Me));
        vneActions.Add(new VNEActions.HideImage("14", .4f));
        vneActions.Add(new VNEActions.ShowImage("13", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(222), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(223), Actor.Me));
        vneActions.Add(new VNEActions.HideImage("13", .4f));
        vneActions.Add(new VNEActions.ShowImage("17", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(224), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(225),Actor.Me));
        vneActions.Add(new VNEActions.HideImage("17", .4f));
        vneActions.Add(new VNEActions.ShowImage("16", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(226),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(227),Actor.Me));
        vneActions.Add(new VNEActions.HideImage("16", .4f));
        vneActions.Add(new VNEActions.ShowImage("17", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(228),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(229),Actor.None));
        vneActions.Add(new VNEActions.HideImage("17", .4f));
        vneActions.Add(new VNEActions.ShowImage("8", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(230),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(231), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(232), Actor.Katy));
        vneActions.Add(new VNEActions.HideImage("8", .4f));
        vneActions.Add(new VNEActions.ShowImage("17", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(233), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(234), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(235), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(236), Actor.Katy));
        vneActions.Add(new VNEActions.HideImage("17", .4f));
        vneActions.Add(new VNEActions.ShowImage("16", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(237),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(238),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("16", .4f));
        vneActions.Add(new VNEActions.ShowImage("8", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(239),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(240),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("8", .4f));
        vneActions.Add(new VNEActions.ShowImage("17", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(241),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(242),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("17", .4f));
        vneActions.Add(new VNEActions.ShowImage("11", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(243),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(244),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(245),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(246),Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(247),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(248),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("11", .4f));
        vneActions.Add(new VNEActions.ShowImage("16", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(249),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(250), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(251), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(252), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(253), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(254), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(255), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(256), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(257), Actor.Me));

        vneActions.Add(new VNEActions.HideImage("16", .4f));
        vneActions.Add(new VNEActions.ShowImage("18", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(258), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(259), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(260), Actor.None));

        vneActions.Add(new VNEActions.HideImage("18", .4f));
        vneActions.Add(new VNEActions.ShowImage("14", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(261), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(262),Actor.Me));

        vneActions.Add(new VNEActions.HideImage("14", .4f));
        vneActions.Add(new VNEActions.ShowImage("11", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(263), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(264), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(265),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(266),Actor.None));

        // Scene changes here use .6 for FadeOutDark while keeping .5 for the FadeInDark that
        // follows.
        vneActions.Add(new VNEActions.FadeOutDark(.6f, true));
        vneActions.Add(new VNEActions.ClearText());
        vneActions.Add(new VNEActions.StartAnimation(11, false));
        vneActions.Add(new VNEActions.HideImage("11"));
        vneActions.Add(new VNEActions.ShowImage("23", .2f));
        vneActions.Add(new VNEActions.FadeInDark(.5f, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(267), Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(268), Actor.Katy));

        vneActions.Add(new VNEActions.FadeOutDark(.6f, true));
        vneActions.Add(new VNEActions.ClearText());
        vneActions.Add(new VNEActions.StartAnimation(6, false));
        vneActions.Add(new VNEActions.HideImage("23", .4f));
        vneActions.Add(new VNEActions.ShowImage("16"));
        vneActions.Add(new VNEActions.FadeInDark(.5f, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(269), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(270), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(271), Actor.Me));

        vneActions.Add(new VNEActions.HideImage("16", .4f));
        vneActions.Add(new VNEActions.ShowImage("11", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(272), Actor.Katy));

        vneActions.Add(new VNEActions.HideImage("11", .4f));
        vneActions.Add(new VNEActions.ShowImage("10", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(273),Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(274), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(275), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(276), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(277), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(278), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(279), Actor.Me));


        vneActions.Add(new VNEActions.HideImage("10", .4f));
        vneActions.Add(new VNEActions.ShowImage("16", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(280), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(281), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(282), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(283), Actor.Katy));

        vneActions.Add(new VNEActions.HideImage("16", .4f));
        vneActions.Add(new VNEActions.ShowImage("13", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(284), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(285), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(286), Actor.Me));

        vneActions.Add(new VNEActions.HideImage("13", .4f));
        vneActions.Add(new VNEActions.ShowImage("14", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(287), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(288), Actor.Me));

        vneActions.Add(new VNEActions.HideImage("14", .4f));
        vneActions.Add(new VNEActions.ShowImage("17", .2f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(289), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(290), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(291), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(292), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(293), Actor.Me));

        // New music starts here with no StopMusic in front of it, partway through a run of
        // WriteText.
        vneActions.Add(new VNEActions.PlayMusic("Snowfall", 5));

        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(294),Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(295), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(296), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(297), Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(298), Actor.Me));
        #endregion

        #region
        // The sound starts before the fade-out, so it begins while the previous scene is still
        // visible.
        vneActions.Add(new VNEActions.PlaySound("sittingdown", false));
        vneActions.Add(new VNEActions.FadeOutDark(.5f, true));
        vneActions.Add(new VNEActions.ClearText());
        vneActions.Add(new VNEActions.StartAnimation(12, false));
        vneActions.Add(new VNEActions.HideImage("17"));
        vneActions.Add(new VNEActions.ShowImage("21"));
        vneActions.Add(new VNEActions.FadeInDark(.5f, true));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(299), Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(300), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(301), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(302), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(303), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(304), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(305), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(306), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(307), Actor.Me));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(308), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(309), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(310), Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(311), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(312), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(313), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(314), Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(315), Actor.Me));
        vneActions.Add(new VNEActions.HideImage("21", .4f));
        vneActions.Add(new VNEActions.ShowImage("22", .5f));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(316), Actor.None));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(317), Actor.Katy));
        vneActions.Add(new VNEActions.WriteText(textRepository.GetLine(318),Actor.Me));
        // Closing sequence: fade out, hide the last picture and the visual novel screen, start the
        // final camera animation, then fade in and hold for three seconds.
        vneActions.Add(new VNEActions.FadeOutDark(.5f, true));
        vneActions.Add(new VNEActions.Delay(.5f));
        vneActions.Add(new VNEActions.HideImage("22"));
        vneActions.Add(new VNEActions.HideVNScreen());
        vneActions.Add(new VNEActions.StartAnimation(13, false));
        vneActions.Add(new VNEActions.Delay(1));
        vneActions.Add(new VNEActions.FadeInDark(1, true));
        vneActions.Add(new VNEActions.Delay(3));
        #endregion
        #endregion
        // The last action in the list. Once it completes, Kolderka starts PlayOutro.
        vneActions.Add(new VNEActions.FadeOutLight(2, true));

        // ToArray gives the fixed-size array that actions holds. The list itself is not kept.
        return vneActions.ToArray();
    }
}
