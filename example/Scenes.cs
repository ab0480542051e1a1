/*
 * Builds in code the objects that Unity scene files would hold. Boot registers Menu and Main as
 * the builders that Engine.Load calls by scene name. Each builder makes its objects and sets the
 * fields the game's scripts read, then lets Fill give every public field that is still empty a new
 * object; the engine runs Awake and Start only after the builder returns. Menu makes the kept
 * managers only when no SoundsManager is found, and Show and Describe print the resulting scene
 * for the host.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part that Unity's scene files would hold: the managers made once at start, and
/// builders for MENU and MAIN that make each scene's objects and set the fields its scripts read.
/// Sprites and clips are blank placeholders named for their role.
/// </summary>
public static class Scenes
{
    /// <summary>Loads MENU, the game's start, on an Android device.</summary>
    public static void Boot()
    {
        Engine.sceneBuilders["MENU"] = Menu;
        Engine.sceneBuilders["MAIN"] = Main;
        // Set before the first load, so anything read in Awake or Start already sees an Android
        // device.
        Application.platform = RuntimePlatform.Android;
        Engine.Load("MENU");
    }

    /// <summary>The managers, made with the first MENU; their Awake keeps them across loads.</summary>
    static void Managers()
    {
        // The two audio sources and the looping music clip are set before Fill, because Fill only
        // fills fields that are still null; the effect clips are left for Fill to make.
        var sounds = new GameObject("SoundsManager").AddComponent<SoundsManager>();
        sounds.musicSource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.musicSource.clip = new AudioClip { name = "backgroundMusic" };
        sounds.musicSource.loop = true;
        sounds.soundSource = sounds.gameObject.AddComponent<AudioSource>();
        Fill(sounds);
        new GameObject("ScoreManager").AddComponent<ScoreManager>();
        new GameObject("AdmobManager").AddComponent<AdmobManager>();
    }

    static void Menu()
    {
        // The managers call DontDestroyOnLoad in their Awake, so after the first MENU they survive
        // every load, and a later MENU does not make a second set.
        if (UnityEngine.Object.FindObjectOfType<SoundsManager>() == null)
        {
            Managers();
        }
        var menu = new GameObject("MenuHandler").AddComponent<MenuHandler>();
        Fill(menu);
        // Fill makes every object active, so these two panels are switched off here to start
        // hidden.
        menu.updateDialogPanel.SetActive(false);
        menu.panelUpdateDialog.SetActive(false);
        foreach (Button button in new[] { menu.button2p, menu.button3p, menu.button4p })
        {
            button.gameObject.AddComponent<Outline>();
        }
        menu.player2Selection.AddComponent<Animation>();
        menu.colorSelectionPanel.AddComponent<Animation>();
        // Set after Fill, whose new objects all sit at the origin.
        menu.musicStopRect.localPosition = new Vector3(0, -150, 0);
        menu.soundStopRect.localPosition = new Vector3(0, -300, 0);
    }

    static void Main()
    {
        var ui = new GameObject("UIManager").AddComponent<UIManager>();
        ui.dice = Many<SpriteRenderer>("dice");
        ui.playerIndicaters = Many<GameObject>("playerIndicater");
        ui.playerWonText = Many<Text>("playerWonText");
        ui.highlighter = Many<GameObject>("highlighter");
        ui.playerNameTexts = Many<Text>("playerNameText");
        // The temp arrays hold the same objects: in the two-player order (0, 2, 1, 3), or, for the
        // colour turn, in slot order.
        ui.tempdice = TwoPlayerOrder(ui.dice);
        ui.tempplayerIndicaters = TwoPlayerOrder(ui.playerIndicaters);
        ui.tempplayerWonText = TwoPlayerOrder(ui.playerWonText);
        ui.tempHighlighter = TwoPlayerOrder(ui.highlighter);
        ui.tempplayerNameTexts = TwoPlayerOrder(ui.playerNameTexts);
        // The clones hold the same objects in slot order, but as separate arrays from dice and
        // playerIndicaters.
        ui.tmepVirtualDice = (SpriteRenderer[])ui.dice.Clone();
        ui.tempVirtualIndicater = (GameObject[])ui.playerIndicaters.Clone();
        ui.indicatersBasePositions = new Vector3[4];
        for (int slot = 0; slot < 4; slot++)
        {
            // Slot 0 sits at (-6, -6), and each quarter turn moves it to the next corner: slot 1
            // at (6, -6), slot 2 at (6, 6) and slot 3 at (-6, 6).
            ui.indicatersBasePositions[slot] = Turn(new Vector3(-6, -6, 0), slot);
            ui.playerIndicaters[slot].transform.position = ui.indicatersBasePositions[slot];
        }
        ui.winnerListParent = Many<GameObject>("rankRow");
        for (int rank = 0; rank < 4; rank++)
        {
            // Child 1 of each rank row holds the name Text.
            Child(ui.winnerListParent[rank], "rank").AddComponent<Text>().text = (rank + 1).ToString();
            Child(ui.winnerListParent[rank], "name").AddComponent<Text>();
        }
        // Fill runs after the arrays above are set, so it keeps them and makes only the fields
        // still left empty.
        Fill(ui);
        ui.winChildPanel.AddComponent<Animation>();

        var storage = new GameObject("GlobalStorage").AddComponent<GlobalStorage>();
        // GlobalStorage reads its children's positions in Awake, which Engine.Load runs only after
        // this builder returns, so the children made below exist by then.
        storage.playerBases = Many<Transform>("playerBase");
        storage.playerPaths = Many<Transform>("playerPath");
        for (int slot = 0; slot < 4; slot++)
        {
            for (int i = 0; i < 4; i++)
            {
                // Base i of slot 0 is at (-5 + i % 2, -5 + i / 2), which gives (-5, -5), (-4, -5),
                // (-5, -4) and (-4, -4); each is then turned to its slot's corner. The parent is
                // at the origin, so the world and local positions match.
                Child(storage.playerBases[slot].gameObject, "base" + i).transform.position = Turn(new Vector3(-5 + i % 2, -5 + i / 2, 0), slot);
            }
            for (int i = 0; i < 13; i++)
            {
                // There are thirteen squares per slot. Slot 0's run along y = -1 from x = -6 to x
                // = 6, and the other slots' are turned like the bases.
                Child(storage.playerPaths[slot].gameObject, "square" + i).transform.position = Turn(new Vector3(i - 6, -1, 0), slot);
            }
        }

        var token = new GameObject("token");
        token.AddComponent<Animation>();
        token.AddComponent<AIUtilities>();
    }

    /// <summary>Sets each public field still empty to a new object (six sprites to a Sprite array, four of anything else).</summary>
    static void Fill(Component owner)
    {
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields already set are kept. A value-type field boxes to a non-null value, so it is
            // skipped as well.
            if (field.GetValue(owner) != null)
            {
                continue;
            }
            Type type = field.FieldType;
            if (type.IsArray)
            {
                // A Sprite array gets six elements and any other array gets four. Each element is
                // named after its field plus its index, such as field0, field1 and so on.
                var array = Array.CreateInstance(type.GetElementType(), type == typeof(Sprite[]) ? 6 : 4);
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(Make(field.Name + i, type.GetElementType()), i);
                }
                field.SetValue(owner, array);
            }
            else
            {
                field.SetValue(owner, Make(field.Name, type));
            }
        }
    }

    static object Make(string name, Type type)
    {
        // Sprites and clips are plain assets rather than scene objects, so they never enter
        // Engine.objects and Show does not list them.
        if (type == typeof(Sprite) || type == typeof(AudioClip))
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        // Anything else gets its own scene object with a RectTransform. A GameObject field takes
        // that object, a Transform-typed field takes its RectTransform, and any other component
        // type is added to it.
        var gameObject = new GameObject(name, typeof(RectTransform));
        return type == typeof(GameObject) ? gameObject
            : typeof(Transform).IsAssignableFrom(type) ? gameObject.transform
            : gameObject.AddComponent(type);
    }

    /// <summary>
    /// Makes four objects named name0 to name3, in slot order.
    /// </summary>
    static T[] Many<T>(string name) => Enumerable.Range(0, 4).Select(i => (T)Make(name + i, typeof(T))).ToArray();

    /// <summary>
    /// For slots a, b, c, d this gives a, c, b, d. The arrays share the same objects, so a change
    /// made through one shows in the other.
    /// </summary>
    static T[] TwoPlayerOrder<T>(T[] slots) => new[] { slots[0], slots[2], slots[1], slots[3] };

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name, typeof(RectTransform));
        // The child starts at local (0, 0, 0), on its parent. Setting its position afterwards
        // stores the offset from the parent.
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>Turns a point by quarter turns around the board's centre, one a player slot.</summary>
    static Vector3 Turn(Vector3 point, int quarterTurns)
    {
        for (int i = 0; i < quarterTurns; i++)
        {
            // (x, y) becomes (-y, x), a quarter turn counterclockwise with z kept; for example,
            // (1, 0) turns to (0, 1).
            point = new Vector3(-point.y, point.x, point.z);
        }
        return point;
    }

    /// <summary>Prints each object, whether active, and what the game set on it; then timeScale and PlayerPrefs.</summary>
    public static void Show()
    {
        // Objects print in Engine.objects order. After a reload the kept managers come first,
        // since new objects are appended after them.
        foreach (GameObject gameObject in Engine.objects)
        {
            Console.WriteLine($"{gameObject.name} {(gameObject.activeSelf ? "on" : "off")}" + string.Concat(gameObject.GetComponents<Component>().Select(Describe)));
        }
        Console.WriteLine($"timeScale {Time.timeScale}");
        // The pairs come out sorted by key, the order in which the stored prefs are held.
        Console.WriteLine("PlayerPrefs " + string.Join(", ", PlayerPrefs.all.Select(p => $"{p.Key}={p.Value}")));
    }

    /// <summary>
    /// Each component adds only what differs from its default. A Transform at the origin with scale
    /// 1 and no rotation adds nothing, and neither does an Animation with no clip playing.
    /// </summary>
    static string Describe(Component component) => component switch
    {
        Transform t => (t.position.Equals(default(Vector3)) ? "" : $" | at {t.position}")
            + (t.localScale.Equals(new Vector3(1, 1, 1)) ? "" : $" | scale {t.localScale}")
            + (t.eulerAngles.Equals(default(Vector3)) ? "" : $" | rotation {t.eulerAngles}"),
        Text t => $" | text \"{t.text}\"{(t.enabled ? "" : " hidden")}",
        InputField f => $" | input \"{f.text}\"",
        Image i => $" | sprite {i.sprite?.name}",
        SpriteRenderer r => $" | sprite {r.sprite?.name} colour {r.color}",
        Outline o => $" | outline {(o.enabled ? "on" : "off")}",
        Animation a when a.playing != null => $" | clip played {a.playing}",
        AudioSource s => $" | audio {s.clip?.name}{(s.isPlaying ? " playing" : "")}{(s.mute ? " muted" : "")}",
        _ => ""
    };
}
