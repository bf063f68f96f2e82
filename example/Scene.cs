// Does Unity's part, and no more: lays out the scene the game's scripts expect (built in code,
// by reflection over their public fields), starts the scripts and feeds them frames of 1/30 s,
// touches and button presses. Commands, one a line:
//   tap X Y | drag X1 Y1 X2 Y2 | pinch X Y D1 D2 (screen pixels) | press NAME (a button handler
//   of EditorGUIScript or ButtonsScript, as its EZ GUI button calls it while the button is shown) |
//   pick LIST N (a row of a scroll list) | toggle NAME N | wait SECONDS | state | quit
// After each command it prints the texts that changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The constructor builds and wires the scene. Start must then run once: it calls each script's
/// Start and collects the Update methods. Only after that do Command, Frame and Wait move the game,
/// since a frame calls just the collected Updates.
/// </summary>
public class Scene
{
    // what the scene's EZ GUI buttons, lists and toggles are bound to
    static readonly Dictionary<string, string> handlers = new Dictionary<string, string>
    {
        { "directoryList", "LoadCampaignInput" }, { "missionsList", "LoadMissionInput" },
        { "opponentToggle", "OpponentButton" }, { "speedButton", "SpeedButton" },
        { "squadSpeedButton", "SquadMarchButton" }, { "squadSpeedStoneButton", "SquadMarchButtonStone" }
    };
    /// <summary>
    /// Named gives objects of these names a UIStateToggleBtn, so Toggle finds one when the script's
    /// field holds the GameObject.
    /// </summary>
    static readonly string[] toggleObjects = { "speedButton", "squadSpeedButton", "squadSpeedStoneButton" };
    /// <summary>
    /// made up front so GameObject.Find finds them by name; Hidden reads SelectedSquadPanel's
    /// position.
    /// </summary>
    static readonly string[] namedPanels = { "QuitPanel", "LoseGamePanel", "AlertPanel", "NewVersionPanel", "SelectedSquadPanel" };
    // the button handlers whose names don't end in Button, OK or Ok
    static readonly string[] otherHandlers = { "CheckSetUpSquad", "StoreNext", "StoreLast", "StoreOK" };
    // the buttons the game puts out of view: handler, its button, the panel the button stands on
    static readonly Dictionary<string, string[]> buttonPlaces = new Dictionary<string, string[]>
    {
        { "StoreButton", new[] { "storeButton" } }, { "StoreOKButton", new[] { "storeBuyButton", "storePanel" } },
        { "StoreUpdateButton", new[] { "storeUpdateButton", "storePanel" } }, { "StoreNext", new[] { "storeNextButton", "storePanel" } },
        { "StoreLast", new[] { "storeLastButton", "storePanel" } }, { "SplitButton", new[] { "squadSplitButton", "SelectedSquadPanel" } },
        { "JoinButton", new[] { "squadJoinButton", "SelectedSquadPanel" } }, { "GroupButton", new[] { "squadGroupButton", "SelectedSquadPanel" } },
        { "UnGroupButton", new[] { "squadUnGroupButton", "SelectedSquadPanel" } }, { "MoveButton", new[] { "squadMoveButton", "SelectedSquadPanel" } },
        { "NextButton", new[] { "nextButton" } }
    };

    public EditorGUIScript game;
    public ButtonsScript buttons;
    public GoogleIABEventListener billing;
    public FogScript fog;
    /// <summary>
    /// set by the quit command or, through Application.quitting, when a script calls
    /// Application.Quit; Main's read loop and Wait stop on it.
    /// </summary>
    public bool quit;
    readonly TextWriter output;
    readonly GameObject mainCamera;
    readonly GameObject google;
    readonly Camera uiCamera;
    /// <summary>
    /// one object per field name, so scripts with fields of the same name share it, and
    /// GameObject.Find reaches it under that name.
    /// </summary>
    readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();
    readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    /// <summary>
    /// scripts with a public parameterless Update, in the order Start found them; each Frame calls
    /// them in this order.
    /// </summary>
    readonly List<KeyValuePair<MonoBehaviour, MethodInfo>> updates = new List<KeyValuePair<MonoBehaviour, MethodInfo>>();
    AudioClip[] music;
    /// <summary>
    /// a script that throws the same exception every frame is reported once, until a different
    /// error comes in between.
    /// </summary>
    string lastError;

    public Scene(TextWriter output)
    {
        this.output = output;
        // GameObjects live in a static registry, so objects of an earlier Scene would otherwise
        // still be found and started.
        foreach (Object g in Object.FindObjectsOfType(typeof(GameObject)))
            Object.Destroy(g);
        Screen.width = 1280;
        Screen.height = 800;
        Screen.dpi = 0;
        Time.time = 0;
        Time.deltaTime = 1 / 30f;
        Input.touches = new Touch[0];
        Application.quitting += delegate { quit = true; };

        mainCamera = new GameObject("Main Camera");
        mainCamera.transform.position = new Vector3(0, 10, 0);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<AudioSource>();
        // these scripts share one object, so FogScript's GetComponent for EditorGUIScript finds
        // it.
        game = mainCamera.AddComponent<EditorGUIScript>();
        PathFinding path = mainCamera.AddComponent<PathFinding>();
        EnemyAIScript ai = mainCamera.AddComponent<EnemyAIScript>();
        fog = mainCamera.AddComponent<FogScript>();
        GameObject ui = new GameObject("UI Camera");
        ui.transform.position = new Vector3(0, 10, 0);
        uiCamera = ui.AddComponent<Camera>();
        buttons = new GameObject("ButtonsScript").AddComponent<ButtonsScript>();
        google = new GameObject("GoogleIABEventListener");
        billing = google.AddComponent<GoogleIABEventListener>();
        foreach (string name in namedPanels)
            new GameObject(name).AddComponent<UIPanel>();
        foreach (Component script in new Component[] { game, path, ai, fog, buttons })
            Wire(script);
        // as the game finds them at start: the squad panel and the store closed, the store's buttons out of view
        GameObject.Find("SelectedSquadPanel").transform.position = new Vector3(40, 0, 0);
        // x 40 and 400 both count as a closed panel for Hidden, and z -40 is below its -19 limit,
        // so these buttons start out unpressable.
        Named("storePanel").transform.position = new Vector3(400, 0, 0);
        foreach (string name in new[] { "storeBuyButton", "storeUpdateButton", "storeNextButton", "storeLastButton" })
            Named(name).transform.localPosition = new Vector3(0, 0, -40);
    }

    // hands each public field of a script the scene object of that name, shared between scripts
    void Wire(Component script)
    {
        // only fields declared by the script's own class; inherited public fields are left alone.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            Type type = field.FieldType;
            object value = null;
            // Names are checked before types, so myMainCamera and googleScript get those objects
            // whatever their type. A Component field reuses the component of its type already on
            // the object of that name, or adds one, so two scripts with a field of the same name
            // and type share one component. The first AudioClip[] field creates the clip array
            // that later ones share; lengths are in seconds.
            if (field.Name == "myMainCamera")
                value = mainCamera;
            else if (field.Name == "googleScript")
                value = google;
            else if (type == typeof(Camera))
                value = uiCamera;
            else if (type == typeof(GameObject))
                value = Named(field.Name);
            else if (typeof(Component).IsAssignableFrom(type))
                value = Named(field.Name).GetComponent(type) ?? Named(field.Name).AddComponent(type);
            else if (type == typeof(Material))
                value = MaterialNamed(field.Name);
            else if (field.Name == "cornerPrefabs")
                value = new GameObject[] { Named("corner0"), Named("corner1"), Named("corner2"), Named("corner3"), Named("corner4"), Named("corner5"), Named("corner6") };
            else if (type == typeof(AudioClip[]))
                value = music = music ?? new AudioClip[] { new AudioClip("menu music", 120), new AudioClip("win music", 20), new AudioClip("battle", 2), new AudioClip("enemy squad lost", 2), new AudioClip("squad lost", 2) };
            // fields of any other type keep the value the script's own initializer gave them.
            if (value != null)
                field.SetValue(script, value);
        }
    }

    GameObject Named(string name)
    {
        // the first request makes the object with a Renderer; later requests return that same
        // object.
        if (!objects.ContainsKey(name))
        {
            GameObject g = new GameObject(name);
            g.AddComponent<Renderer>();
            if (Array.IndexOf(toggleObjects, name) != -1)
                g.AddComponent<UIStateToggleBtn>();
            objects[name] = g;
        }
        return objects[name];
    }

    Material MaterialNamed(string name)
    {
        if (!materials.ContainsKey(name))
        {
            materials[name] = new Material();
            materials[name].name = name;
        }
        return materials[name];
    }

    // calls every script's Start once
    public void Start()
    {
        // The components are gathered once, before any Start runs, in object creation order and
        // then component order, so EditorGUIScript starts before FogScript. Objects a Start
        // creates are neither started nor updated. GetMethod without binding flags finds only
        // public Start and Update methods.
        foreach (Object o in Object.FindObjectsOfType(typeof(MonoBehaviour)))
        {
            MonoBehaviour script = (MonoBehaviour)o;
            Call(script, "Start");
            MethodInfo update = script.GetType().GetMethod("Update", Type.EmptyTypes);
            if (update != null)
                updates.Add(new KeyValuePair<MonoBehaviour, MethodInfo>(script, update));
        }
        PrintChanges();
    }

    /// <summary>
    /// Touch positions are screen pixels. Time advances before the Updates run, so on the first
    /// frame Time.time is 1/30. With no arguments it is a frame without touches, which is how tap,
    /// drag and pinch let go.
    /// </summary>
    public void Frame(params Vector2[] touches)
    {
        Input.touches = new Touch[touches.Length];
        for (int i = 0; i < touches.Length; i++)
            Input.touches[i].position = touches[i];
        Time.deltaTime = 1 / 30f;
        Time.time += Time.deltaTime;
        foreach (KeyValuePair<MonoBehaviour, MethodInfo> update in updates)
            Call(update.Key, update.Value.Name);
    }

    public void Wait(float seconds)
    {
        // seconds become whole frames: wait 1.5 gives 45 frames, while wait 0.01 and any negative
        // time give none.
        for (int frames = (int)Math.Round(seconds * 30); frames > 0 && !quit; frames--)
            Frame();
    }

    // a script's exception is printed and the game goes on, as in Unity
    bool Call(object target, string method)
    {
        // false only when no public parameterless method of that name exists; a method that threw
        // still returns true.
        MethodInfo info = target.GetType().GetMethod(method, Type.EmptyTypes);
        if (info == null)
            return false;
        try
        {
            info.Invoke(target, null);
        }
        catch (TargetInvocationException e)
        {
            string error = target.GetType().Name + "." + method + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message;
            if (error != lastError)
                output.WriteLine("error in " + error);
            lastError = error;
        }
        return true;
    }

    public void Command(string line)
    {
        // "tap 100 200" gives the key "tap 2" below, so a verb with the wrong number of arguments
        // matches nothing and prints "cannot read".
        string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        float[] n = new float[words.Length];
        bool numbers = true;
        // pick and toggle take a name first, so parsing starts after it; the invariant culture
        // reads 1.5 the same on any system, and any word that fails makes numbers false.
        for (int i = words[0] == "pick" || words[0] == "toggle" ? 2 : 1; i < words.Length; i++)
            numbers &= float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]);
        string command = words[0] + " " + (words.Length - 1);
        if (command == "tap 2" && numbers)
        {
            Frame(new Vector2(n[1], n[2]));
            Frame();
        }
        else if (command == "drag 4" && numbers)
        {
            // eleven touched frames at tenths of the way, then a release frame: drag 0 0 100 50
            // touches (0,0), (10,5) up to (100,50).
            for (int i = 0; i <= 10; i++)
                Frame(new Vector2(n[1] + (n[3] - n[1]) * i / 10, n[2] + (n[4] - n[2]) * i / 10));
            Frame();
        }
        else if (command == "pinch 4" && numbers)
        {
            for (int i = 0; i <= 10; i++)
            {
                // two touches on a horizontal line through (X, Y), their distance going from D1 to
                // D2: pinch 640 400 100 300 starts at x 590 and 690 and ends at 490 and 790.
                float half = (n[3] + (n[4] - n[3]) * i / 10) / 2;
                Frame(new Vector2(n[1] - half, n[2]), new Vector2(n[1] + half, n[2]));
            }
            Frame();
        }
        else if (command == "press 1" && IsHandler(words[1]))
        {
            // a button the game moved out of view is refused; otherwise the handler is tried on
            // EditorGUIScript, then ButtonsScript, and one frame follows so Update sees the
            // result.
            if (Hidden(words[1]))
                output.WriteLine(words[1] + ": its button is not shown");
            else if (Call(game, words[1]) || Call(buttons, words[1]))
                Frame();
        }
        else if (command == "pick 2" && numbers && Field(words[1]) is UIScrollList)
        {
            ((UIScrollList)Field(words[1])).SetSelectedItem((int)n[2]);
            // the handler runs after the selection is set; N is cut to a whole number, and a row
            // out of range leaves the list with no selected item.
            Call(game, handlers[words[1]]);
            Frame();
        }
        else if (command == "toggle 2" && numbers && Toggle(words[1]) != null)
        {
            Toggle(words[1]).SetToggleState((int)n[2]);
            if (handlers.ContainsKey(words[1]))
                Call(game, handlers[words[1]]);
            Frame();
        }
        else if (command == "wait 1" && numbers)
            Wait(n[1]);
        else if (command == "state 0")
            PrintState();
        else if (command == "quit 0")
            quit = true;
        else
            output.WriteLine("cannot read: " + line.Trim());
        PrintChanges();
    }

    // a public method of the scripts that a button of the scene is bound to
    bool IsHandler(string name)
    {
        // press Start or press Update is refused here, so press reaches only button handlers,
        // which must also be public parameterless methods of one of the two scripts.
        if (!name.EndsWith("Button") && !name.EndsWith("OK") && !name.EndsWith("Ok") && Array.IndexOf(otherHandlers, name) == -1)
            return false;
        return game.GetType().GetMethod(name, Type.EmptyTypes) != null || buttons.GetType().GetMethod(name, Type.EmptyTypes) != null;
    }

    // the game put its button out of view: pushed back to z -19 or below, or on a closed panel
    bool Hidden(string handler)
    {
        string[] place;
        if (!buttonPlaces.TryGetValue(handler, out place))
            return false;
        // Handlers not listed always count as shown. A listed button counts as shown only once the
        // game raises it above z -19 and, where it has a panel, moves that panel left of x 40.
        return GameObject.Find(place[0]).transform.localPosition.z <= -19 || (place.Length > 1 && GameObject.Find(place[1]).transform.position.x >= 40);
    }

    // a field of EditorGUIScript, whatever its access
    public object Field(string name)
    {
        FieldInfo field = typeof(EditorGUIScript).GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        // null when EditorGUIScript has no such field, so the is tests in Command fail and the
        // command is unreadable.
        return field == null ? null : field.GetValue(game);
    }

    public T Field<T>(string name)
    {
        return (T)Field(name);
    }

    UIStateToggleBtn Toggle(string name)
    {
        // the field may hold the toggle itself or a GameObject carrying one; anything else gives
        // null, and Command then reports the toggle as unreadable.
        object value = Field(name);
        if (value is GameObject)
            return ((GameObject)value).GetComponent<UIStateToggleBtn>();
        return value as UIStateToggleBtn;
    }

    // the texts and lists shown, by field name
    public Dictionary<string, string> Texts()
    {
        Dictionary<string, string> texts = new Dictionary<string, string>();
        foreach (Component script in new Component[] { game, buttons })
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                object value = field.GetValue(script);
                if (value is SpriteText)
                    texts[field.Name] = ((SpriteText)value).Text;
                else if (value is UIScrollList)
                {
                    List<string> rows = new List<string>();
                    foreach (UIListItem item in ((UIScrollList)value).items)
                        rows.Add(item.text.Length > 0 ? item.text : item.prefab.name);
                    texts[field.Name] = string.Join(" | ", rows);
                }
            }
        return texts;
    }

    void PrintChanges()
    {
        foreach (KeyValuePair<string, string> text in Texts())
        {
            string old;
            // a known field prints when its value changed, even to empty; a field seen first
            // prints only when non-empty.
            if (shown.TryGetValue(text.Key, out old) ? old != text.Value : text.Value.Length > 0)
                output.WriteLine(Shown(text));
            shown[text.Key] = text.Value;
        }
    }

    void PrintState()
    {
        output.WriteLine("buttonDown " + game.buttonDown + " paused " + game.paused + " endgame " + game.endgame + " selected " + game.selectedSquad);
        Transform view = game.camera.transform;
        output.WriteLine(string.Format(CultureInfo.InvariantCulture, "camera x {0:0.00} z {1:0.00} orthographicSize {2:0.00}", view.position.x, view.position.z, game.camera.orthographicSize));
        // friendlyFightList is read through Field, which reaches fields of any access.
        PrintSquads("friendly", game.numFriendlySquads, game.deletedFriendlySquads, game.friendlySquadX, game.friendlySquadZ, game.friendlySquadSize, game.friendlySquadCondition, game.friendlySquadSpeed, Field<int[]>("friendlyFightList"));
        PrintSquads("enemy", game.numEnemySquads, game.deletedEnemySquads, game.enemySquadX, game.enemySquadZ, game.enemySquadSize, game.enemySquadCondition, game.enemySquadSpeed, game.enemyFightList);
        for (int i = 0; i < game.numFlags; i++)
            output.WriteLine(string.Format(CultureInfo.InvariantCulture, "flag {0}: x {1:0.00} z {2:0.00} type {3} carried by {4}", i, game.flagX[i], game.flagZ[i], game.flagType[i], game.isFlagAttached(i)));
        // only texts whose name is a SpriteText field of EditorGUIScript are listed; scroll lists
        // are not.
        foreach (KeyValuePair<string, string> text in Texts())
            if (text.Value.Length > 0 && Field(text.Key) is SpriteText)
                output.WriteLine(Shown(text));
    }

    static string Shown(KeyValuePair<string, string> text)
    {
        // newlines become " / " so each text stays on one output line; over 100 characters it is
        // cut and "..." added.
        string value = text.Value.Replace("\n", " / ");
        return text.Key + ": " + (value.Length > 100 ? value.Substring(0, 100) + "..." : value);
    }

    void PrintSquads(string side, int count, int[] deleted, float[] x, float[] z, int[] size, float[] condition, int[] speed, int[] fight)
    {
        // deleted squads (non-zero entry) are skipped but keep their index, so numbering matches
        // the game's arrays; each array needs at least count entries.
        for (int i = 0; i < count; i++)
            if (deleted[i] == 0)
                output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1}: x {2:0.00} z {3:0.00} size {4} condition {5:0} speed {6} fight {7}", side, i, x[i], z[i], size[i], condition[i], speed[i], fight[i]));
    }
}
