/*
 * Drives the game from the console. Launch creates the managers and starts the first scene. Main
 * then reads commands line by line and passes each to Execute, which runs frames, sends pointer
 * events to named objects, or delivers trigger and collision messages. Execute ends by returning
 * Status, which reads the HUD texts and which screens are open, so every command answers with the
 * current view. A failing command is logged and doesn't end the loop.
 */
using System;
using System.Globalization;
using System.Linq;
using LorvaTor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: builds the persistent managers, hands the scene builder to the engine, loads
/// the scene and runs frames while it reads the player's input, one command a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Launch();
        Console.WriteLine(Status());
        string line;
        // The loop ends when the host asks to quit or input runs out. Blank lines are skipped, and
        // other lines are trimmed before use.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine(Execute(line.Trim()));
            }
        }
    }

    /// <summary>
    /// Starts the game afresh: the Managers object with every manager on it, wired as an inspector
    /// would, then the first scene load.
    /// </summary>
    public static void Launch()
    {
        Host.Reset();
        var go = new GameObject("Managers");
        var managers = go.AddComponent<Managers>();
        // All managers share the one Managers object; they are wired through its Global and Local
        // holders.
        var global = managers.Global;
        global.Game = go.AddComponent<GameManager>();
        global.Storage = go.AddComponent<StorageManager>();
        global.Menu = go.AddComponent<MenuManager>();
        global.HUD = go.AddComponent<HUDManager>();
        global.Ads = go.AddComponent<AdsMediationManager>();
        global.Sound = go.AddComponent<SoundManager>();
        global.Level = go.AddComponent<LevelManager>();
        global.Input = go.AddComponent<InputManager>();
        managers.Local.Camera = go.AddComponent<CameraManager>();
        managers.Local.Diamonds = go.AddComponent<DiamondsManager>();
        // These are added only by type, with nothing to wire here.
        foreach (var type in new[] { typeof(GameSceneManager), typeof(GameRemoteSettings), typeof(NotificationsManager),
            typeof(PoolManager), typeof(SocialManager), typeof(iAPManager), typeof(AnalyticsManager) })
        {
            go.AddComponent(type);
        }
        global.Sound.MusicClip = new AudioClip { name = "Music" };
        global.Sound.PassThroughSFX = new AudioClip { name = "PassThrough" };
        global.Sound.DiamondsSFX = new AudioClip { name = "Diamond" };
        global.Sound.ExplosionSFX = new AudioClip { name = "Explosion" };

        // The builder is handed over before LoadScene so the load has the scene to build, then one
        // frame runs.
        Host.SceneBuilder = GameScene.Build;
        SceneManager.LoadScene(0);
        Host.RunFrame();
    }

    /// <summary>
    /// Runs one input command and returns the status line.
    /// </summary>
    public static string Execute(string i_Command)
    {
        // The line is split once: the first word is the command and the whole rest is the
        // argument. So "click Ok Button" passes "Ok Button" as one name.
        var words = i_Command.Split(' ', 2);
        string name = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames and
                    // "wait 0" runs none. A quit request stops the wait early, and a non-number
                    // throws into the catch below.
                    for (int frames = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) * 60); frames > 0 && !Host.QuitRequested; frames--)
                    {
                        Host.RunFrame();
                    }
                    break;
                case "click":
                    // Every handler of that kind on the object gets the event, each with a new
                    // empty PointerEventData.
                    Array.ForEach(Find(name).GetComponents<IPointerClickHandler>(), i_Handler => i_Handler.OnPointerClick(new PointerEventData()));
                    break;
                case "down":
                    Array.ForEach(Find(name).GetComponents<IPointerDownHandler>(), i_Handler => i_Handler.OnPointerDown(new PointerEventData()));
                    break;
                case "up":
                    Array.ForEach(Find(name).GetComponents<IPointerUpHandler>(), i_Handler => i_Handler.OnPointerUp(new PointerEventData()));
                    break;
                case "key":
                    // Any argument is ignored. Space is pressed and one frame runs right after.
                    Host.PressKey(KeyCode.Space);
                    Host.RunFrame();
                    break;
                case "enter":
                case "hit":
                    // The argument is two names, receiver then other, so neither name may contain
                    // a space. "enter" sends OnTriggerEnter with the other's collider; "hit" sends
                    // OnCollisionEnter with a Collision built from it. A missing name or object
                    // throws into the catch.
                    var pair = name.Split(' ');
                    var collider = Find(pair[1]).GetComponent<Collider>();
                    Find(pair[0]).SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnCollisionEnter",
                        words[0] == "enter" ? collider : new Collision(collider));
                    break;
                default:
                    Console.WriteLine("unknown command: " + i_Command);
                    break;
            }
        }
        catch (Exception e)
        {
            // The error is logged and the status line is still returned, so one bad command
            // doesn't end the session.
            Debug.LogError(e.Message);
        }
        return Status();
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so the controls of closed screens fail here with
    /// the exception.
    /// </summary>
    static GameObject Find(string i_Name) => GameObject.Find(i_Name) ?? throw new ArgumentException("no active object " + i_Name);

    /// <summary>
    /// The player's view of the screen.
    /// </summary>
    public static string Status()
    {
        var hud = Managers.Instance.Global.HUD.HUDRefs;
        // FindObjectsOfType skips inactive objects, and a screen counts as open only while its
        // CanvasGroup is active in the hierarchy. With none open, the field shows "-", and the
        // numbers are formatted with the invariant culture.
        var screens = UnityEngine.Object.FindObjectsOfType<MenuScreenBase>().Where(i_Screen => i_Screen.CanvasGroup.gameObject.activeInHierarchy).Select(i_Screen => i_Screen.name).ToArray();
        return FormattableString.Invariant(
            $"status: screens={(screens.Length > 0 ? string.Join(",", screens) : "-")} hud={(hud.HUDParent.gameObject.activeSelf ? "shown" : "hidden")} score={hud.Score.text} level={hud.LevelText.text} progress={hud.ProgressBarFill.fillAmount:0.00} high={hud.HighScore.text} diamonds={hud.Diamonds.text} timescale={Time.timeScale:0.00}");
    }
}
