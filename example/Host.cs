// The host: stands in for the Unity player around the game. It registers a builder for each engine
// scene (the scenes themselves are not written: each builder makes only the root objects the game's
// code looks up), starts the game at ApplicationScene, runs frames and passes a player's clicks, drags
// and contacts. It holds no game logic and calls no project method that a player could not reach.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>The length of one frame, in seconds.</summary>
    public const float Frame = 1f / 30f;

    private static int s_EventsShown;

    /// <summary>Registers the scene builders and loads ApplicationScene, as the player does at launch.</summary>
    public static void Start()
    {
        Engine.RegisterScene("ApplicationScene", BuildApplicationScene);
        Engine.RegisterScene("GameScene", BuildGameScene);
        RegisterLevelScenes();
        RegisterCutScene();
        RegisterMuseumScene();
        s_EventsShown = 0;
        SceneManager.LoadScene("ApplicationScene");
    }

    // The builders of the other engine scenes, each in a file of its own: every level scene (any
    // other name), CutScene and MuseumScene.
    static partial void RegisterLevelScenes();
    static partial void RegisterCutScene();
    static partial void RegisterMuseumScene();

    private static void BuildApplicationScene()
    {
        new GameObject("ApplicationScene").AddComponent<ApplicationScene>();
        new GameObject("CommonSceneManager").AddComponent<CommonSceneManager>();
    }

    private static void BuildGameScene()
    {
        GameObject background = new GameObject("UIBackground");
        new GameObject("Image").AddComponent<RawImage>().transform.SetParent(background.transform);
        new GameObject("Character");
        new GameObject("CommonSceneManager").AddComponent<CommonSceneManager>();
        MainCamera();
    }

    private static GameObject MainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>Runs frames for the given time.</summary>
    public static void Wait(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Ceiling(seconds / Frame - 0.001f));
        for (int i = 0; i < frames && !Engine.QuitRequested; i++)
        {
            Engine.Step(Frame);
        }
    }

    /// <summary>
    /// Finds an active object by its path, or by the end of its path ("MainMenu/Btn_Play"); "path#n" is
    /// the n-th object at that path, from 1, in hierarchy order (e.g. one of a window's copied items).
    /// </summary>
    public static GameObject Find(string path)
    {
        int mark = path.LastIndexOf('#');
        int nth;
        if (mark <= 0 || !int.TryParse(path.Substring(mark + 1), out nth) || nth < 1)
        {
            nth = 1;
            mark = path.Length;
        }
        path = path.Substring(0, mark);
        GameObject found = nth == 1 ? GameObject.Find(path) : null;
        if (found != null)
        {
            return found;
        }
        return UnityEngine.Object.FindObjectsOfType<Transform>()
            .Where(t => ("/" + PathOf(t)).EndsWith("/" + path))
            .Select(t => t.gameObject)
            .Skip(nth - 1)
            .FirstOrDefault();
    }

    private static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>The open windows, top last.</summary>
    public static List<string> Windows()
    {
        var windows = new List<string>();
        if (UIManager.Instance != null)
        {
            Transform root = UIManager.Instance.m_RootWindow;
            for (int i = 0; i < root.childCount; i++)
            {
                Transform window = root.GetChild(i);
                if (window.gameObject.activeSelf)
                {
                    windows.Add(window.name);
                }
            }
        }
        return windows;
    }

    /// <summary>Runs one command line and returns what changed, as the host prints it.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return Status();
        }
        switch (words[0])
        {
            case "click":
                {
                    GameObject target = Find(words[1]);
                    if (target == null || !InputDriver.Click(target))
                    {
                        return "nothing to click at " + words[1] + BlockedBy(target);
                    }
                    Wait(Frame);
                    break;
                }
            case "drag":
                {
                    GameObject target = Find(words[1]);
                    if (target == null || !InputDriver.Drag(target, new Vector2(Number(words[2]), Number(words[3]))))
                    {
                        return "nothing to drag at " + words[1] + BlockedBy(target);
                    }
                    Wait(Frame);
                    break;
                }
            case "contact":
            case "leave":
                {
                    GameObject a = Find(words[1]);
                    GameObject b = Find(words[2]);
                    if (a == null || b == null)
                    {
                        return "nothing at " + (a == null ? words[1] : words[2]);
                    }
                    PhysicsDriver.Contact(a, b, words[0] == "leave" ? "Exit" : "Enter");
                    Wait(Frame);
                    break;
                }
            case "type":
                {
                    GameObject target = Find(words[1]);
                    if (target == null)
                    {
                        return "nothing to type into at " + words[1];
                    }
                    InputDriver.EndEdit(target, string.Join(" ", words.Skip(2)));
                    Wait(Frame);
                    break;
                }
            case "wait":
                Wait(Number(words[1]));
                break;
            case "background":
            case "foreground":
                Engine.Focus(words[0] == "foreground");
                Wait(Frame);
                break;
            case "back":
                Engine.PressKey(KeyCode.Escape);
                Wait(Frame);
                break;
            case "antiaddict":
                if (!Device.AntiAddiction(words[1]))
                {
                    return "the anti-addiction helper sends no " + words[1];
                }
                Wait(Frame);
                break;
            case "adclick":
                if (!Device.TapAd())
                {
                    return "no ad to click";
                }
                Wait(Frame);
                break;
            case "offline":
                Engine.Reachability = NetworkReachability.NotReachable;
                break;
            case "online":
                Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "windows":
                return "windows: " + string.Join(", ", Windows());
            case "prefs":
                return File.Exists(PrefsFile) ? File.ReadAllText(PrefsFile) : "{}";
            case "events":
                return string.Join(Environment.NewLine, TrackedEvents.All);
            case "device":
                return string.Join(Environment.NewLine, Device.Calls);
            case "text":
                {
                    GameObject target = Find(words[1]);
                    if (target == null)
                    {
                        return "nothing at " + words[1];
                    }
                    return string.Join(Environment.NewLine, target.GetComponentsInChildren<Text>().Select(t => PathOf(t.transform) + ": " + t.text));
                }
            case "quit":
                Application.Quit();
                return "bye";
            default:
                return "unknown command: " + words[0];
        }
        return Status();
    }

    /// <summary>", blocked by " and the path of what stops a tap on target (InputDriver.Blocker), else "".</summary>
    private static string BlockedBy(GameObject target)
    {
        GameObject blocker = target == null ? null : InputDriver.Blocker(target);
        return blocker == null ? "" : ", blocked by " + PathOf(blocker.transform);
    }

    private static string PrefsFile
    {
        get { return Path.Combine(Application.persistentDataPath, "prefs.json"); }
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>The active scene, the open windows (top last), coins, level index and the new tracked events.</summary>
    public static string Status()
    {
        var text = new StringBuilder();
        text.Append("scene: ").Append(SceneManager.GetActiveScene().name)
            .Append(" | windows: ").Append(string.Join(", ", Windows()))
            .Append(" | coins: ").Append(GameData.GetCoin())
            .Append(" | level: ").Append(GameData.GetLevelIndex());
        for (; s_EventsShown < TrackedEvents.All.Count; s_EventsShown++)
        {
            text.Append(Environment.NewLine).Append("event: ").Append(TrackedEvents.All[s_EventsShown]);
        }
        return text.ToString();
    }
}
