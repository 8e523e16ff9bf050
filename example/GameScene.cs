/*
 * Builds in code the object tree that the game code expects to find: the HUD with its references,
 * the menu screens, and the world objects with the reference holders the managers read. Build runs
 * the three parts, and each part creates root objects through Add, UI and Screen. The created
 * components are handed to the reference components by direct field assignment or, for private
 * fields, through Set. Every screen has the same layout (root, then CanvasGroup, then Screen), and
 * Content relies on it to find where a screen's controls go. Names matter, because the host's
 * commands and OpenMenuScreen look objects up by name.
 */
using System.Reflection;
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene as the editor would have saved it, with blank art: every object that
/// the code looks up or binds, named as the code names it, and the buttons wired as an inspector
/// would. Closed screens start inactive.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// None of the three parts reads what another made. The settings button names the about screen,
    /// but that name is only resolved when the button is clicked.
    /// </summary>
    public static void Build()
    {
        BuildHUD();
        BuildScreens();
        BuildWorld();
    }

    #region Helpers

    /// <summary>
    /// A null parent leaves the object at the scene root. UI objects are created with a
    /// RectTransform, which takes the place of the plain Transform when the GameObject is
    /// constructed.
    /// </summary>
    static T Add<T>(string i_Name, Transform i_Parent = null, bool i_IsUI = false) where T : Component
    {
        var go = i_IsUI ? new GameObject(i_Name, typeof(RectTransform)) : new GameObject(i_Name);
        go.transform.SetParent(i_Parent);
        // Asking for Transform returns the object's own transform, because AddComponent can't add
        // a second Transform to a GameObject.
        return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
    }

    static T UI<T>(string i_Name, Transform i_Parent) where T : Component => Add<T>(i_Name, i_Parent, true);

    /// <summary>
    /// Listeners are added in the order given and run in that order on click. With none given, the
    /// button is left unwired, as the close buttons and the message box buttons are here.
    /// </summary>
    static Button Button(string i_Name, Transform i_Parent, params UnityEngine.Events.UnityAction[] i_Calls)
    {
        var button = UI<Button>(i_Name, i_Parent);
        foreach (var call in i_Calls)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    static Text Text(string i_Name, Transform i_Parent, string i_Text)
    {
        var text = UI<Text>(i_Name, i_Parent);
        text.text = i_Text;
        return text;
    }

    /// <summary> A closed screen: root, "CanvasGroup", "Screen" and, if asked, "CloseButton". </summary>
    static T Screen<T>(string i_Name, bool i_HasCloseButton = false) where T : MenuScreenBase
    {
        var screen = UI<T>(i_Name, null);
        var group = UI<CanvasGroup>("CanvasGroup", screen.transform);
        group.gameObject.AddComponent<Image>();
        UI<Transform>("Screen", group.transform);
        if (i_HasCloseButton)
        {
            Button("CloseButton", Content(screen));
        }
        // The root is deactivated last, once its children exist. Status counts a screen as open
        // only while its CanvasGroup is active in the hierarchy, and GameObject.Find can't reach
        // the controls of a closed screen.
        screen.gameObject.SetActive(false);
        return screen;
    }

    /// <summary>
    /// Takes the first child of the first child. So CanvasGroup must stay the root's first child,
    /// and Screen must stay CanvasGroup's first child, or controls land in the wrong place.
    /// </summary>
    static Transform Content(MenuScreenBase i_Screen) => i_Screen.transform.GetChild(0).GetChild(0);

    /// <summary> Sets a serialized private field, as the inspector does. </summary>
    static void Set(object i_Target, string i_Field, object i_Value)
    {
        // The field must be declared on the object's own class, since GetType().GetField with
        // NonPublic doesn't see a base class's private fields. A misspelled name makes GetField
        // return null and the call throw.
        i_Target.GetType().GetField(i_Field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(i_Target, i_Value);
    }

    #endregion

    static void BuildHUD()
    {
        // HUDRefs is made first so every HUD part can be parented under HUDParent, the object that
        // HUDManagerBase shows and hides.
        var refs = UI<HUDRefs>("HUD", null);
        refs.HUDParent = UI<Transform>("HUDParent", refs.transform);
        refs.Score = Text("Score", refs.HUDParent, "0");
        refs.LevelText = Text("LevelText", refs.HUDParent, "Level 1");
        refs.ProgressBarFill = UI<Image>("ProgressBarFill", refs.HUDParent);
        refs.HighScore = Text("HighScore", refs.HUDParent, "0");
        refs.Diamonds = Text("Diamonds", refs.HUDParent, "0");
        refs.PauseButton = UI<ExtendedButton>("PauseButton", refs.HUDParent);
        refs.CameraButton = UI<ExtendedButton>("CameraButton", refs.HUDParent);
        refs.SliderCanvas = UI<Canvas>("SliderCanvas", refs.HUDParent);
        // The slider canvas sits 800 units below HUDParent's origin on y in local space. Its fills
        // and touch buttons are its children, so they move with it.
        refs.SliderCanvas.transform.localPosition = new Vector3(0, -800, 0);
        refs.SlowDownFill = UI<Image>("SlowDownFill", refs.SliderCanvas.transform);
        refs.SpeedUpFill = UI<Image>("SpeedUpFill", refs.SliderCanvas.transform);
        refs.LeftTouchButton = UI<ExtendedButton>("LeftTouchButton", refs.SliderCanvas.transform);
        refs.RightTouchButton = UI<ExtendedButton>("RightTouchButton", refs.SliderCanvas.transform);

        var gift = UI<Gift>("Gift", null);
        gift.Text = Text("GiftText", gift.transform, "");
        gift.Progress = UI<Image>("GiftProgress", gift.transform);
        gift.Glow = UI<Image>("GiftGlow", gift.transform);
        // The delegate is bound to this very gift instance, so the click reaches this gift's
        // ResetGiftTime and no other.
        Button("ResetGiftButton", gift.transform, gift.ResetGiftTime);

        var toggle = UI<ImageToggle>("ImageToggle", null);
        toggle.OnImage = UI<Image>("OnImage", toggle.transform);
        toggle.OffImage = UI<Image>("OffImage", toggle.transform);
        Button("ToggleButton", toggle.transform, toggle.Toggle);

        // These are plain root objects with nothing to wire.
        Add<FPS>("FPS");
        Add<WWWHelper>("WWWHelper");
    }

    static void BuildScreens()
    {
        var tutorial = Screen<Screen_Tutorial>("Screen_Tutorial");
        // Tutorial and welcome both have a button named TapToStart. Screens start inactive and
        // GameObject.Find sees only active objects, so only an open screen's button can be found.
        Button("TapToStart", Content(tutorial), tutorial.TapToStart);

        var welcome = Screen<Screen_Welcome>("Screen_Welcome");
        Button("TapToStart", Content(welcome), welcome.TapToStart);
        Button("OpenSettings", Content(welcome), welcome.OpenSettings);
        Button("CloseGame", Content(welcome), welcome.CloseGame);

        var levelComplete = Screen<Screen_LevelComplete>("Screen_LevelComplete");
        levelComplete.LevelCleared = Text("LevelCleared", Content(levelComplete), "Level {0} Complete");
        levelComplete.TapToContinue = Text("TapToContinue", Content(levelComplete), "Tap to continue");
        levelComplete.TapToContinueButton = UI<ExtendedButton>("TapToContinueButton", Content(levelComplete));

        // The second argument is true here, so this screen (and continue2, about and settings)
        // gets an unwired CloseButton among its controls.
        var continue1 = Screen<Screen_Continue1>("Screen_Continue1", true);
        continue1.ScoreText = Text("ScoreText", Content(continue1), "");
        continue1.HighScoreText = Text("HighScoreText", Content(continue1), "");
        Button("ContinueWithVideo", Content(continue1), continue1.ContinueWithVideo);
        Button("ContinueWithDiamonds", Content(continue1), continue1.ContinueWithDiamonds);

        var continue2 = Screen<Screen_Continue2>("Screen_Continue2", true);
        continue2.AdsVideoButton = Button("AdsVideoButton", Content(continue2));
        continue2.ProgressBar = UI<Image>("ProgressBar", Content(continue2));
        Button("NoContinue", Content(continue2), continue2.NoContinue);

        var about = Screen<Screen_About>("Screen_About", true);
        (about.WebsiteButton, about.WebsiteImage) = ImageButton("WebsiteButton", about);
        (about.StoreButton, about.StoreImage) = ImageButton("StoreButton", about);
        (about.StoreButton2, about.StoreImage2) = ImageButton("StoreButton2", about);
        (about.StoreButton3, about.StoreImage3) = ImageButton("StoreButton3", about);

        var pause = Screen<MenuScreenBase>("Screen_Pause");
        // Two listeners run in order: the screen closes, then the game unpauses. The lambda reads
        // Managers.Instance when clicked, not while the scene is built.
        Button("ResumeButton", Content(pause), pause.Close, () => Managers.Instance.Global.Game.OnGame_UnPause());

        var settings = Screen<MenuScreenBase>("Screen_Settings", true);
        // The screen is opened by name, which must match the name the about screen was built with.
        Button("AboutButton", Content(settings), () => Managers.Instance.Global.Menu.OpenMenuScreen("Screen_About"));

        var messageBox = Screen<MessageBox>("MessageBox");
        Text("Message Text", Content(messageBox), "");
        // These names contain spaces and are kept as they are. The host's click command takes the
        // rest of the line as one name, so "click Ok Button" finds them.
        foreach (var name in new[] { "Ok Button", "Yes Button", "No Button", "Next Button" })
        {
            Button(name, Content(messageBox));
        }
        Add<MenuScreensRefs>("MenuScreensRefs").MessageBox = messageBox;
    }

    static (Button, Image) ImageButton(string i_Name, MenuScreenBase i_Screen)
    {
        var button = Button(i_Name, Content(i_Screen));
        // The Image goes on the button's own object. The pair fills the about screen's matching
        // button and image fields.
        return (button, button.gameObject.AddComponent<Image>());
    }

    static void BuildWorld()
    {
        var ball = Add<BallBehaviour>("Ball");
        ball.tag = "Player";
        ball.transform.position = new Vector3(0, 3, 0);
        ball.gameObject.AddComponent<BoxCollider>();
        var shatter = Add<Transform>("Shatter", ball.transform);
        var pieces = new MeshRenderer[3];
        for (int i = 0; i < pieces.Length; i++)
        {
            pieces[i] = Add<MeshRenderer>("Piece" + (i + 1), shatter);
            // The pieces sit along x at (i minus one) times 0.2: -0.2, 0 and 0.2.
            pieces[i].transform.localPosition = new Vector3(i - 1, 0, 0) * 0.2f;
        }
        // BallBehaviour keeps these references in private fields, so they are set by name only
        // after the objects they point at exist.
        Set(ball, "m_BallModel", Add<Transform>("BallModel", ball.transform));
        Set(ball, "m_Rigidbody", ball.gameObject.AddComponent<Rigidbody>());
        Set(ball, "m_FireParticles", Add<ParticleSystem>("BallFire", ball.transform).gameObject);
        Set(ball, "m_ShatterMrs", pieces);
        Set(ball, "m_Shatter", shatter.gameObject);

        var pendulum = Add<PendulumBehaviour>("Pendulum");
        pendulum.tag = "Pendulum";
        pendulum.transform.localPosition = new Vector3(0, 10, 0);
        pendulum.transform.localRotation = Quaternion.Euler(new Vector3(30, 0, 0));
        pendulum.m_pendulumEaseAnimation = DG.Tweening.Ease.InOutQuad;
        pendulum.MinRingSize = 0.5f;
        pendulum.MinStringSize = 0.5f;
        pendulum.MeshCollider = pendulum.gameObject.AddComponent<MeshCollider>();
        pendulum.StringTransform = Add<Transform>("String", pendulum.transform);
        pendulum.RingTransform = Add<Transform>("Ring", pendulum.transform);
        // The fire particles and the trigger hang under the ring, so they follow the ring's
        // transform.
        pendulum.FireParticles = Add<ParticleSystem>("PendulumFire", pendulum.RingTransform);
        var trigger = Add<PendulumTrigger>("PendulumTrigger", pendulum.RingTransform);
        trigger.TimeBeforePathThrough = 0.25f;
        trigger.gameObject.AddComponent<BoxCollider>();

        // Add returns the BoxCollider, so its object gets the TimeScaleChanger beside it.
        Add<BoxCollider>("TimeScaleChanger").gameObject.AddComponent<TimeScaleChanger>();

        var refs = Add<GameManagerRefs>("GameManagerRefs");
        refs.BallBehaviour = ball;
        refs.PendulumBehaviour = pendulum;

        var cameras = Add<CameraRefs>("Cameras");
        cameras.Camera = Add<Camera>("Main Camera", cameras.transform);
        cameras.CameraList = new Camera[3];
        for (int i = 0; i < cameras.CameraList.Length; i++)
        {
            cameras.CameraList[i] = Add<Camera>("ViewCamera" + (i + 1), cameras.transform);
            // x is ten times (i minus one): -10, 0 and 10, each 5 up and 10 back. The main camera
            // then starts at the first view, (-10, 5, -10).
            cameras.CameraList[i].transform.position = new Vector3(10 * (i - 1), 5, -10);
        }
        cameras.Camera.transform.position = cameras.CameraList[0].transform.position;
        cameras.Confetti = Add<ParticleSystem>("Confetti", cameras.transform);

        var diamonds = Add<DiamondsRef>("Diamonds");
        diamonds.DiamondsPos = new[] { Add<Transform>("DiamondSpot1", diamonds.transform), Add<Transform>("DiamondSpot2", diamonds.transform) };
        diamonds.DiamondsPos[0].position = new Vector3(-2, 6, 0);
        diamonds.DiamondsPos[1].position = new Vector3(2, 8, 0);
        diamonds.DiamondParent = Add<Transform>("DiamondParent", diamonds.transform).gameObject;
        // Add returns the BoxCollider, so gameObject yields the Diamond object itself, which is
        // then tagged.
        diamonds.DiamondModel = Add<BoxCollider>("Diamond", diamonds.DiamondParent.transform).gameObject;
        diamonds.DiamondModel.tag = "Diamond";
        diamonds.DiamondParticles = Add<ParticleSystem>("DiamondParticles", diamonds.DiamondParent.transform);
    }
}
