/*
 * Drives the game from typed commands. Boot resets the static fields of the game and its plug-ins,
 * seeds UnityEngine.Random, builds the scene once and runs a first frame. Run then turns one text
 * command at a time into touches, button callbacks, SendMessage calls, drag events or waits, all
 * delivered through EngineLoop frames. Show reads the board back from each cell's child objects,
 * and every active Text, into plain lines. BuildScene creates every object and wires it into the
 * game's components, and the named map it fills is what Find checks first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the one scene and its prefabs in code, runs the frame loop and
/// turns typed commands into touches and button presses.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// The name under which Boot hands BuildScene to SceneManager.Register.
    /// </summary>
    public const string SceneName = "Main";

    /// <summary>
    /// Maps each name passed to Node, plus the camera's, to the first object created with it, and
    /// BuildScene clears it before each build. Find looks here first because GameObject.Find skips
    /// inactive objects, and many screens start inactive.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    /// <summary>
    /// Boot passes these types to ResetStatics with NonPublic visibility only, while the game
    /// assembly's types get both public and non-public fields.
    /// </summary>
    static readonly Type[] services = { typeof(ChartboostSDK.Chartboost), typeof(GooglePlayGames.PlayGamesPlatform), typeof(Social), typeof(UnityEngine.Purchasing.UnityPurchasing), typeof(GPShare) };

    /// <summary>
    /// Order matters: statics are restored before anything runs and the engine loop is reset onto
    /// the data directory. The random seed is fixed, so runs with the same seed draw the same
    /// UnityEngine.Random sequence. The scene is then built once between BeginScene and EndScene,
    /// and one frame runs before the first command.
    /// </summary>
    public static void Boot(string dataDir, int seed)
    {
        // On the first Boot in a process this only records each field's value; from the second
        // Boot on, it writes those recorded values back and undoes what the previous run changed.
        ResetStatics(typeof(GameController).Assembly.GetTypes(), BindingFlags.Public | BindingFlags.NonPublic);
        ResetStatics(services, BindingFlags.NonPublic);
        EngineLoop.Reset(dataDir);
        // Stores an absolute file URI for a MoreGameServer folder under the program's base
        // directory in ConfigDownload.icoUrl.
        ConfigDownload.icoUrl = new Uri(AppContext.BaseDirectory + "MoreGameServer/").AbsoluteUri;
        UnityEngine.Random.InitState(seed);
        SceneManager.Register(SceneName, BuildScene);
        EngineLoop.BeginScene();
        BuildScene();
        EngineLoop.EndScene();
        // Because one frame runs before Boot returns, the first command Program reads meets a
        // scene that has already been through a frame.
        EngineLoop.Frame();
    }

    /// <summary>
    /// The snapshot is taken the first time ResetStatics sees each field. For collections only the
    /// snapshot's runtime type matters, because the restore builds a new empty instance instead of
    /// reusing the recorded object.
    /// </summary>
    static readonly Dictionary<FieldInfo, object> initialValues = new Dictionary<FieldInfo, object>();

    /// <summary>
    /// A new start of the app: the statics of the game and of the plug-ins it talks to get the
    /// values they had at the first start again (a fresh collection where that was one). The
    /// plug-ins' public switches are the tests' own and stay.
    /// </summary>
    static void ResetStatics(Type[] types, BindingFlags visibility)
    {
        foreach (Type type in types)
        {
            // Open generic types have no concrete static storage, so their fields can't be read or
            // written through reflection.
            if (type.IsGenericTypeDefinition) continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.DeclaredOnly | visibility))
            {
                // Constants have no storage to write, and readonly statics keep whatever their
                // type initialiser gave them.
                if (field.IsLiteral || field.IsInitOnly) continue;
                object value;
                // On the first sighting the value is recorded and the field left alone, so nothing
                // is restored on the first Boot.
                if (!initialValues.TryGetValue(field, out value))
                {
                    initialValues[field] = field.GetValue(null);
                    continue;
                }
                // Any non-string IEnumerable is replaced by a new instance of its recorded runtime
                // type, so a List<int> that held three items at the first Boot comes back empty. A
                // recorded null is written back as null, and every other value is written back as
                // recorded.
                field.SetValue(null, value is System.Collections.IEnumerable && !(value is string) ? Activator.CreateInstance(value.GetType()) : value);
            }
        }
    }

    /// <summary>
    /// A scene object by name, inactive ones too; "Parent/Child" names a child.
    /// </summary>
    public static GameObject Find(string name)
    {
        // Only the first segment is looked up by name; for "GameUI/TryBtn", GameUI is found first
        // and then its direct child TryBtn.
        string[] path = name.Split('/');
        GameObject go;
        // The named map is tried first so inactive objects are found. A missing entry, or a
        // destroyed object (which compares equal to null), falls back to GameObject.Find, which
        // only sees active objects.
        if (!named.TryGetValue(path[0], out go) || go == null) go = GameObject.Find(path[0]);
        // Each further segment searches direct children only, not deeper descendants. Once a
        // segment misses, go stays null, the loop ends and the whole lookup returns null.
        for (int i = 1; i < path.Length && go != null; i++)
        {
            Transform parent = go.transform;
            go = null;
            for (int k = 0; k < parent.childCount; k++)
            {
                // There is no break, so when two children share a name the later one in sibling
                // order is returned.
                if (parent.GetChild(k).name == path[i]) go = parent.GetChild(k).gameObject;
            }
        }
        return go;
    }

    public static T Get<T>(string name) where T : Component
    {
        return Find(name).GetComponent<T>();
    }

    // ---------------------------------------------------------------- commands

    public static string Run(string line)
    {
        // Words are split on spaces and tabs with runs collapsed, so a blank or whitespace-only
        // line yields no words and an empty reply.
        string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        try
        {
            // A command missing a required word indexes past the end of parts. That
            // IndexOutOfRangeException, like an unrecognised first word, ends in the
            // unknown-command reply below.
            switch (parts[0])
            {
                case "tap": return Tap(int.Parse(parts[1]));
                // Words from the fourth on are joined back with single spaces as the argument, so
                // "click Foo Bar a   b" passes "a b". With only two words, method and argument are
                // both null.
                case "click": return Click(parts[1], parts.Length > 2 ? parts[2] : null, parts.Length > 3 ? string.Join(" ", parts, 3, parts.Length - 3) : null);
                // Numbers are parsed with the invariant culture, so "-2.5" reads the same whatever
                // the machine's locale.
                case "drag": return Drag(parts[1], float.Parse(parts[2], CultureInfo.InvariantCulture));
                case "wait": Wait(float.Parse(parts[1], CultureInfo.InvariantCulture)); return "";
                case "show": return Show();
            }
        }
        catch (IndexOutOfRangeException)
        {
        }
        return "unknown command: " + line + "\n";
    }

    public static void Wait(float seconds)
    {
        // Seconds become a whole number of frames. With a fixedDeltaTime of 0.02, 1 second gives
        // 50 frames, while 0.01 gives Math.Round(0.5), which rounds to even, so 0 frames.
        int frames = (int)Math.Round(seconds / EngineLoop.fixedDeltaTime);
        for (int i = 0; i < frames; i++) EngineLoop.Frame();
    }

    /// <summary>
    /// Every touch uses finger 0, and fields not set here keep their default values.
    /// </summary>
    static Touch MakeTouch(Vector2 position, TouchPhase phase)
    {
        Touch touch = new Touch();
        touch.fingerId = 0;
        touch.position = position;
        touch.phase = phase;
        return touch;
    }

    static string Tap(int id)
    {
        // id indexes gridNumList, the same row-major list Show walks. A missing board or an
        // out-of-range id gives an error line and runs no frames.
        if (GridCenter.Instance == null || id < 0 || id >= GridCenter.Instance.gridNumList.Count)
            return "no such cell: " + id + "\n";
        // The cell's world position is projected through Camera.main, the MainCamera-tagged camera
        // BuildScene creates, so the touch lands where that camera shows the cell.
        Vector3 screen = Camera.main.WorldToScreenPoint(GridCenter.Instance.gridNumList[id].transform.position);
        Vector2 position = new Vector2(screen.x, screen.y);
        // A tap is two frames, Began then Ended at the same point. The touch list is cleared
        // afterwards so later frames see no finger down.
        EngineLoop.SetTouches(MakeTouch(position, TouchPhase.Began));
        EngineLoop.Frame();
        EngineLoop.SetTouches(MakeTouch(position, TouchPhase.Ended));
        EngineLoop.Frame();
        EngineLoop.SetTouches();
        return "";
    }

    static string Click(string objectName, string method, string argument)
    {
        GameObject target = Find(objectName);
        if (target == null) return "no such object: " + objectName + "\n";
        // The press goes to a fixed point, mid-width and 20 pixels up, not to the target; the
        // effect on the target comes only from the action below.
        Vector2 position = new Vector2(Screen.width / 2f, 20f);
        EngineLoop.SetTouches(MakeTouch(position, TouchPhase.Began));
        EngineLoop.Frame();
        EngineLoop.SetTouches(MakeTouch(position, TouchPhase.Ended));
        // The action is passed to the Frame call that carries the Ended touch.
        EngineLoop.Frame(() =>
        {
            // With no method, the target must have a Button and its onClick is invoked.
            // "SetActive" activates only for the argument "true" and deactivates for anything
            // else, including no argument. Any other name goes to SendMessage, with the argument
            // when one was given.
            if (method == null) target.GetComponent<Button>().onClick.Invoke();
            else if (method == "SetActive") target.SetActive(argument == "true");
            else if (argument == null) target.SendMessage(method);
            else target.SendMessage(method, argument);
        });
        EngineLoop.SetTouches();
        return "";
    }

    static string Drag(string objectName, float dx)
    {
        GameObject target = Find(objectName);
        if (target == null) return "no such object: " + objectName + "\n";
        // The drag starts at screen centre and calls only handlers on the target itself, not on
        // its children or parents. The PointerEventData has no EventSystem behind it.
        Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
        PointerEventData data = new PointerEventData(null);
        data.position = start;
        data.pressPosition = start;
        // The three phases take one frame each: press and drag start, then the move, then drag end
        // and release.
        EngineLoop.Frame(() =>
        {
            foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
            foreach (IBeginDragHandler h in target.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
        });
        // The same data object is carried through all three frames. For dx = -300 the move puts
        // position at the centre minus 300 on x and delta at (-300, 0), and these values are still
        // set when the end handlers read them.
        EngineLoop.Frame(() =>
        {
            data.position = start + new Vector2(dx, 0);
            data.delta = new Vector2(dx, 0);
            foreach (IDragHandler h in target.GetComponents<IDragHandler>()) h.OnDrag(data);
        });
        EngineLoop.Frame(() =>
        {
            foreach (IEndDragHandler h in target.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
            foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
        });
        return "";
    }

    // ---------------------------------------------------------------- the renderer's stand-in

    const string SpriteMarks = " *-+=~";

    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        GridCenter grid = GridCenter.Instance;
        // There is no board when no GridCenter instance exists, its cell list is empty, or its
        // first cell has been destroyed.
        if (grid == null || grid.gridNumList.Count == 0 || grid.gridNumList[0] == null)
        {
            sb.Append("board: none\n");
        }
        else
        {
            // Board size comes from the static chessSize. Each cell prints as one sprite mark plus
            // a token, e.g. '*' and " 5 " for a chosen cell holding 5.
            int size = GridCenter.chessSize;
            sb.Append("board: ").Append(grid.gameObject.name).Append(' ').Append(size).Append('x').Append(size).Append('\n');
            StringBuilder marks = new StringBuilder();
            StringBuilder clues = new StringBuilder();
            for (int row = 0; row < size; row++)
            {
                for (int col = 0; col < size; col++)
                {
                    // Cells are read in row-major order: with size 9, row 2, col 3 is id 21, the
                    // same id that tap takes.
                    int id = row * size + col;
                    GameObject cell = grid.gridNumList[id];
                    sb.Append(SpriteMark(cell)).Append(CellToken(cell));
                    string pencil = PencilMarks(cell);
                    // Pencil marks are listed only for cells that have some, as " id=digits", e.g.
                    // " 21=37".
                    if (pencil.Length > 0) marks.Append(' ').Append(id).Append('=').Append(pencil);
                    // Children from index 4 onward come after the grid prefab's four children
                    // (Num, Border, Bg, TryNums). Any of them that carries a TextMesh is reported
                    // as a clue for that cell.
                    for (int k = 4; k < cell.transform.childCount; k++)
                    {
                        TextMesh clue = cell.transform.GetChild(k).GetComponent<TextMesh>();
                        if (clue != null) clues.Append(' ').Append(id).Append('=').Append(clue.text);
                    }
                }
                sb.Append('\n');
            }
            sb.Append("marks:").Append(marks).Append('\n');
            // Cages are drawn only when at least one clue was found.
            if (clues.Length > 0)
            {
                sb.Append("clues:").Append(clues).Append('\n');
                AppendCages(sb, grid, size);
            }
        }
        // FindObjectsOfType returns active objects only, so texts on inactive screens are left
        // out. Each line holds the object's name and its text.
        foreach (Text text in (Text[])UnityEngine.Object.FindObjectsOfType(typeof(Text)))
        {
            sb.Append(text.gameObject.name).Append(": ").Append(text.text).Append('\n');
        }
        return sb.ToString();
    }

    /// <summary>
    /// Matches the cell's sprite by reference to its index in spriteStatus, then takes the same
    /// index of SpriteMarks. With BuildScene's order (normal, chosen, related, pencil, sameInLine,
    /// same) the marks are space, '*', '-', '+', '=', '~'. A sprite not in the list also gives a
    /// space, like normal.
    /// </summary>
    static char SpriteMark(GameObject cell)
    {
        Sprite sprite = cell.GetComponent<SpriteRenderer>().sprite;
        Sprite[] status = GameController.instance.spriteStatus;
        for (int i = 0; i < status.Length && i < SpriteMarks.Length; i++)
        {
            if (status[i] == sprite) return SpriteMarks[i];
        }
        return ' ';
    }

    static string CellToken(GameObject cell)
    {
        // Child 0 is the grid prefab's Num TextMesh; its initial " " trims to nothing and shows as
        // " . ".
        TextMesh num = cell.transform.GetChild(0).GetComponent<TextMesh>();
        string text = num.text == null ? "" : num.text.Trim();
        if (text.Length == 0) return " . ";
        // Red is checked before the showNum tag, so a red cell tagged showNum still shows as !n!.
        // Plain entries get spaces on both sides, which keeps single-digit tokens three characters
        // wide.
        if (num.color == Color.red) return "!" + text + "!";
        if (cell.tag == "showNum") return "[" + text + "]";
        return " " + text + " ";
    }

    static string PencilMarks(GameObject cell)
    {
        List<string> found = new List<string>();
        // Child 3 is TryNums. Marks whose text is "-1" are skipped, and the rest are sorted
        // ordinally and joined, so "7", "-1", "3" gives "37".
        Transform holder = cell.transform.GetChild(3);
        for (int i = 0; i < holder.childCount; i++)
        {
            TextMesh mark = holder.GetChild(i).GetComponent<TextMesh>();
            if (mark != null && mark.text != "-1") found.Add(mark.text);
        }
        found.Sort(StringComparer.Ordinal);
        return string.Join("", found);
    }

    /// <summary>
    /// Cells whose shared border is hidden belong to one cage; each cage gets a letter.
    /// </summary>
    static void AppendCages(StringBuilder sb, GridCenter grid, int size)
    {
        // Union-find over all cell ids, where each cell starts as its own root.
        int count = size * size;
        int[] parent = new int[count];
        for (int i = 0; i < count; i++) parent[i] = i;
        Func<int, int> root = null;
        // root follows parent links and points each visited cell straight at the root, which keeps
        // later lookups short.
        root = i => parent[i] == i ? i : (parent[i] = root(parent[i]));
        for (int id = 0; id < count; id++)
        {
            // Child 1 is the Border holder, whose children are Left, Right, Up and Down in the
            // prefab's order.
            Transform borders = grid.gridNumList[id].transform.GetChild(1);
            // A hidden Right border joins a cell with id + 1 unless it is in the last column. A
            // hidden Down border joins it with id + size unless it is in the last row. With size
            // 3, cell 0 with Right hidden and cell 1 with Down hidden put cells 0, 1 and 4 in one
            // cage.
            if (id % size < size - 1 && !borders.GetChild(1).gameObject.activeSelf) parent[root(id)] = root(id + 1);
            if (id / size < size - 1 && !borders.GetChild(3).gameObject.activeSelf) parent[root(id)] = root(id + size);
        }
        const string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        Dictionary<int, char> label = new Dictionary<int, char>();
        sb.Append("cages:\n");
        for (int row = 0; row < size; row++)
        {
            for (int col = 0; col < size; col++)
            {
                int r = root(row * size + col);
                // Letters are given in reading order of each cage's first cell; after 62 cages the
                // sequence wraps and letters repeat.
                if (!label.ContainsKey(r)) label[r] = letters[label.Count % letters.Length];
                sb.Append(label[r]);
            }
            sb.Append('\n');
        }
    }

    // ---------------------------------------------------------------- the scene

    static Sprite MakeSprite(string name)
    {
        // Each call makes a distinct 1×1 sprite, so SpriteMark's reference comparison can tell the
        // six status sprites apart.
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    static Sprite[] MakeSprites(string prefix, int count)
    {
        Sprite[] result = new Sprite[count];
        // Names run prefix0, prefix1 and so on, e.g. "pic_en0" and "pic_en1" for a count of 2.
        for (int i = 0; i < count; i++) result[i] = MakeSprite(prefix + i);
        return result;
    }

    /// <summary>
    /// Nodes get a RectTransform and keep their local values when parented, and are deactivated
    /// only after parenting. A name already in the named map keeps its earlier object.
    /// </summary>
    static GameObject Node(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (!active) go.SetActive(false);
        if (!named.ContainsKey(name)) named[name] = go;
        return go;
    }

    static Text Label(string name, GameObject parent, string text, string tag = null, bool active = true)
    {
        GameObject go = Node(name, parent, active);
        // The tag is set before the Text is added; Title and TitleCn carry the tags English and
        // Chinese this way.
        if (tag != null) go.tag = tag;
        Text label = go.AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject ButtonWithLabel(string name, GameObject parent, string text, bool active = true)
    {
        GameObject go = Node(name, parent, active);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        // The label is the button's only child, so GetChild(0) on the button finds it, as
        // BuildScene does for ResetBtn.
        Label(name + "Label", go, text);
        return go;
    }

    static T Behaviour<T>(string name, GameObject parent = null) where T : Component
    {
        return Node(name, parent).AddComponent<T>();
    }

    static GameObject PrefabChild(string name, GameObject parent)
    {
        // Prefab children are plain GameObjects with a Transform and are not entered into the
        // named map.
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static GameObject BuildGridPrefab()
    {
        // Child order matters: Num is child 0, Border 1, Bg 2 and TryNums 3. CellToken,
        // AppendCages, PencilMarks and Show's clue loop all rely on these indices.
        GameObject grid = EngineLoop.CreatePrefab("Grid");
        grid.AddComponent<SpriteRenderer>();
        PrefabChild("Num", grid).AddComponent<TextMesh>().text = " ";
        GameObject borders = PrefabChild("Border", grid);
        foreach (string side in new[] { "Left", "Right", "Up", "Down" })
        {
            PrefabChild(side, borders).AddComponent<SpriteRenderer>();
        }
        PrefabChild("Bg", grid);
        PrefabChild("TryNums", grid);
        return grid;
    }

    static GameObject BuildBoardPrefab(string name, GameObject grid, GameObject opeSymbol, Sprite[] spriteStatus)
    {
        // Both boards are built from the same grid prefab, operator prefab and spriteStatus array
        // and differ only in name. ButtonManagerOfMain clones one of them when a game starts.
        GameObject board = EngineLoop.CreatePrefab(name);
        board.transform.localPosition = new Vector3(-4.608f, 5f, 0);
        GridCenter center = board.AddComponent<GridCenter>();
        center.grid = grid;
        center.opeSymbol = opeSymbol;
        center.gridGap = 1.152f;
        board.AddComponent<InitNumManager>();
        board.AddComponent<GameController>().spriteStatus = spriteStatus;
        board.AddComponent<TimeController>();
        return board;
    }

    static void BuildScene()
    {
        // The map is cleared first so a rebuilt scene's objects replace the previous build's
        // entries instead of being ignored as duplicates.
        named.Clear();

        // prefabs: assets outside the scene
        GameObject gridPrefab = BuildGridPrefab();
        GameObject opeSymbol = EngineLoop.CreatePrefab("OpeSymbol");
        opeSymbol.AddComponent<TextMesh>();
        GameObject tryNum = EngineLoop.CreatePrefab("TryNum");
        tryNum.AddComponent<TextMesh>();
        // The order of these six sprites fixes the character SpriteMark prints for each.
        Sprite[] spriteStatus = new[] { MakeSprite("normal"), MakeSprite("chosen"), MakeSprite("related"), MakeSprite("pencil"), MakeSprite("sameInLine"), MakeSprite("same") };
        GameObject classicPrefab = BuildBoardPrefab("ClassicMode", gridPrefab, opeSymbol, spriteStatus);
        GameObject advancePrefab = BuildBoardPrefab("AdvanceMode", gridPrefab, opeSymbol, spriteStatus);
        GameObject warningPrefab = EngineLoop.CreatePrefab("WarningText");
        warningPrefab.AddComponent<Text>();

        // camera and canvas
        GameObject cameraObject = new GameObject("Main Camera");
        // The camera is made directly, not through Node, so it gets a plain Transform and is
        // entered into named here. Its MainCamera tag makes it Camera.main for Tap.
        named["Main Camera"] = cameraObject;
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0, 0, -10);
        Camera camera = cameraObject.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 10;

        GameObject canvas = Node("Canvas", null);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();

        // sound
        GameObject soundObject = Node("SoundManager", null);
        SoundManager sound = soundObject.AddComponent<SoundManager>();
        // Nine sources are named from sourceNames and assigned to SoundManager's fields in the
        // same order.
        AudioSource[] sources = new AudioSource[9];
        string[] sourceNames = { "BG", "Write", "Revoke", "Button", "Delete", "Pass", "Tips", "FalseClick", "Try" };
        for (int i = 0; i < sources.Length; i++)
        {
            sources[i] = Node(sourceNames[i] + "Sound", soundObject).AddComponent<AudioSource>();
        }
        sound.BGSource = sources[0];
        sound.writeSource = sources[1];
        sound.revokeSource = sources[2];
        sound.buttonSource = sources[3];
        sound.deleteSource = sources[4];
        sound.passSource = sources[5];
        sound.tipsSource = sources[6];
        sound.falseClickSource = sources[7];
        sound.trySource = sources[8];

        // start screen
        GameObject startUI = Node("StartUI", canvas);
        Label("Title", startUI, "Sudoku", "English");
        Label("TitleCn", startUI, "数独", "Chinese");
        Node("ClassicBtn", startUI).AddComponent<Image>().tag = "taggedPic";
        Node("AdvanceBtn", startUI).AddComponent<Image>().tag = "taggedPic";
        Text modeText = Label("ModeText", startUI, "");
        GameObject soundOnBtn = Node("SoundOnBtn", startUI);
        // Objects created inactive, like SoundOffBtn, are still reachable through Find because
        // Node recorded them in named.
        GameObject soundOffBtn = Node("SoundOffBtn", startUI, false);

        // game screen
        GameObject gameUI = Node("GameUI", canvas, false);
        Label("Time", gameUI, "00:00:00");
        Node("red", gameUI).AddComponent<Image>();
        Text difficultyBg = Label("Difficulty", gameUI, "");
        Text hiddenLevel = Label("HiddenLevel", gameUI, "");
        Text tipsCount = Label("TipsCount", gameUI, "0");
        GameObject tryButton = ButtonWithLabel("TryBtn", gameUI, "Off");
        GameObject revokeButton = ButtonWithLabel("RevokeBtn", gameUI, "Undo");
        GameObject[] gameBtns = { Node("NumPad7", gameUI, false), Node("NumPad8", gameUI, false), Node("NumPad9", gameUI, false) };
        GameObject soundOnInGame = Node("SoundOnInGame", gameUI);
        GameObject soundOffInGame = Node("SoundOffInGame", gameUI, false);

        GameObject pauseUI = Node("PauseUI", canvas, false);
        GameObject newGameUI = Node("NewGameUI", canvas, false);

        GameObject gameOverUI = Node("GameOverUI", canvas, false);
        Text overDifficulty = Label("OverDifficulty", gameOverUI, "");
        Text overTime = Label("OverTime", gameOverUI, "");
        Text overBest = Label("OverBestTime", gameOverUI, "");

        GameObject purchaseUI = Node("PurchaseUI", canvas, false);
        GameObject movieButton = ButtonWithLabel("MovieBtn", purchaseUI, "Watch");
        GameObject movieBG = Node("MovieBG", purchaseUI);
        // This label's Text isn't kept; ButtonManager later gets its object from
        // named["VideoTime"].
        Label("VideoTime", purchaseUI, "", null, false);
        GameObject removeAdButton = ButtonWithLabel("RemoveAdBtn", purchaseUI, "Remove ads");
        GameObject restoreButton = ButtonWithLabel("RestoreBtn", purchaseUI, "Restore");

        // tutorial
        GameObject guide = Node("GuidePanel", canvas, false);
        GameObject classicGuide = Node("ClassicGuide", guide);
        GameObject advanceGuide = Node("AdvanceGuide", guide);
        GameObject closeButton = Node("CloseBtn", guide);
        GameObject changeButton = Node("ChangeBtn", guide);
        GameObject guideTitle = Node("GuideTitle", guide);
        closeButton.transform.localPosition = new Vector3(400, 500, 0);
        guideTitle.transform.localPosition = new Vector3(0, 520, 0);
        changeButton.transform.localPosition = new Vector3(-400, -500, 0);
        GameObject[] classicPages = new GameObject[3];
        GameObject[] advancePages = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            classicPages[i] = Node("ClassicPage" + i, classicGuide);
            classicPages[i].AddComponent<Image>();
            advancePages[i] = Node("AdvancePage" + i, advanceGuide);
            advancePages[i].AddComponent<Image>();
        }
        // Both guide sets share one panel, close button, change button and title, and each loops
        // over its own three pages.
        foreach (GameObject guideSet in new[] { classicGuide, advanceGuide })
        {
            RoleScroll scroll = guideSet.AddComponent<RoleScroll>();
            scroll.roles = guideSet == classicGuide ? classicPages : advancePages;
            scroll.loop = true;
            scroll.GameGuidePanelObj = guide;
            scroll.closeButton = closeButton;
            scroll.titleText = guideTitle;
            scroll.changeButton = changeButton;
        }

        // statistics
        GameObject statisticsUI = Node("StatisticsUI", canvas, false);
        GameObject clasObj = Node("ClassicStats", statisticsUI);
        GameObject advObj = Node("AdvanceStats", statisticsUI, false);
        string[] levels = { "Easy", "Medium", "Hard" };
        GameObject[] classicRows = new GameObject[3];
        GameObject[] advanceRows = new GameObject[3];
        GameObject[] classicCounts = new GameObject[3];
        GameObject[] advanceCounts = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            classicRows[i] = Node("Classic" + levels[i], clasObj);
            Label("Classic" + levels[i] + "Label", classicRows[i], levels[i]);
            classicCounts[i] = Label("Classic" + levels[i] + "Count", classicRows[i], "0").gameObject;
            Node("Classic" + levels[i] + "Icon", classicRows[i]);
            Label("Classic" + levels[i] + "Best", classicRows[i], "00:00:00");
            Label("Classic" + levels[i] + "Average", classicRows[i], "00:00:00");
            advanceRows[i] = Node("Advance" + levels[i], advObj);
            // Advanced rows are labelled by board size: 7×7, 8×8 and 9×9 for i = 0, 1, 2.
            Label("Advance" + levels[i] + "Label", advanceRows[i], (7 + i) + "×" + (7 + i));
            advanceCounts[i] = Label("Advance" + levels[i] + "Count", advanceRows[i], "0").gameObject;
            Label("Advance" + levels[i] + "Best", advanceRows[i], "00:00:00");
            Label("Advance" + levels[i] + "Average", advanceRows[i], "00:00:00");
        }
        GameObject resetUI = Node("ResetUI", statisticsUI);
        GameObject[] resetLevelBtns = new GameObject[3];
        for (int i = 0; i < 3; i++) resetLevelBtns[i] = ButtonWithLabel("Reset" + levels[i] + "Btn", resetUI, levels[i]);
        GameObject resetBtn = ButtonWithLabel("ResetBtn", resetUI, "Reset");
        resetBtn.GetComponent<Image>().color = new Color(0.35f, 0.6f, 0.9f, 1f);
        // Child 0 of ResetBtn is the label ButtonWithLabel made.
        resetBtn.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        StaticManager statics = statisticsUI.AddComponent<StaticManager>();
        statics.warningText = warningPrefab.GetComponent<Text>();
        statics.resetBtn = resetBtn;
        statics.Btns = resetLevelBtns;
        statics.classicObjs = classicRows;
        statics.advanceObjs = advanceRows;
        statics.clasObj = clasObj;
        statics.advObj = advObj;
        statics.clascompletedNums = classicCounts;
        statics.advcompletedNums = advanceCounts;

        // pop-ups and loading
        GameObject popTip = Node("PopTip", canvas, false);
        popTip.AddComponent<PoptipMove>();
        Text popText = Label("PopTipText", popTip, "");
        popText.gameObject.AddComponent<PoptipAlfa>();
        GameObject loading = Node("Loading", canvas, false);
        Image loadImage = loading.AddComponent<Image>();
        GameObject sceneLoading = Node("SceneLoading", canvas, false);

        // cross-promotion
        GameObject moreGameUI = Node("MoreGameUI", canvas, false);
        // The cell prefab's children are made with PrefabChild, so none of them is in named.
        GameObject cellPrefab = EngineLoop.CreatePrefab("MoreGameCell");
        cellPrefab.AddComponent<RectTransform>();
        MoreGameCell cell = cellPrefab.AddComponent<MoreGameCell>();
        cell.numberText = PrefabChild("Number", cellPrefab).AddComponent<Text>();
        cell.titleText = PrefabChild("Title", cellPrefab).AddComponent<Text>();
        cell.subTitleText = PrefabChild("SubTitle", cellPrefab).AddComponent<Text>();
        cell.iconImage = PrefabChild("Icon", cellPrefab).AddComponent<Image>();
        GameObject enter = PrefabChild("Enter", cellPrefab);
        cell.enterButton = enter.AddComponent<Button>();
        PrefabChild("EnterLabel", enter).AddComponent<Text>().text = "进入";
        MoreGameTableViewController table = moreGameUI.AddComponent<MoreGameTableViewController>();
        table.m_cellPrefab = cell;
        table.m_tableView = Node("TableView", moreGameUI).AddComponent<Tacticsoft.TableView>();
        table.moreGameUI = moreGameUI;

        // debug panel
        GameObject debugPanel = Node("DebugPanel", canvas);
        Text buildDate = Label("BuildDate", debugPanel, "");
        buildDate.gameObject.AddComponent<BuildDate>();
        ResetAD resetAD = debugPanel.AddComponent<ResetAD>();
        resetAD.removeADButton = removeAdButton.GetComponent<Button>();
        resetAD.restoreButton = restoreButton.GetComponent<Button>();

        Node("RewardStar", canvas).AddComponent<RewardProgress>().targetPosition = new Vector3(0, 3, 0);

        // managers
        Behaviour<LoadManager>("LoadManager");

        ButtonManagerOfMain main = Behaviour<ButtonManagerOfMain>("ButtonManagerOfMain");
        main.GameBtns = gameBtns;
        main.ResetStatisUI = resetUI;
        main.statisticsUI = statisticsUI;
        main.advance = advanceGuide;
        main.classic = classicGuide;
        main.difficultyBg = difficultyBg;
        main.gameGuidePanel = guide;
        main.hiddenLevelText = hiddenLevel;
        main.mode_Text = modeText;
        main.soundManager = soundObject;
        main.soundonBtn = soundOnBtn;
        main.soundoffBtn = soundOffBtn;
        main.tipsCountText = tipsCount;

        ButtonManager buttons = Behaviour<ButtonManager>("ButtonManager");
        buttons.soundonOfGameOnBtn = soundOnInGame;
        buttons.soundoffOfGameOnBtn = soundOffInGame;
        buttons.movieButton = movieButton.GetComponent<Button>();
        buttons.timeText = named["VideoTime"];
        buttons.movieBG = movieBG;
        buttons.tryNumObj = tryNum;
        buttons.gameUI = gameUI;
        buttons.gameOverUI = gameOverUI;
        buttons.pauseUI = pauseUI;
        buttons.gameStartUI = startUI;
        buttons.classicMode = classicPrefab;
        buttons.advanceMode = advancePrefab;
        buttons.newGameUI = newGameUI;
        buttons.purchaseUI = purchaseUI;
        buttons.tryTextButton = tryButton.GetComponent<Button>();
        buttons.revokeButton = revokeButton.GetComponent<Button>();

        LevelManager level = Behaviour<LevelManager>("LevelManager");
        level.difficultyText = overDifficulty;
        level.time_Text = overTime;
        level.besttime_Text = overBest;
        level.GameOverUI = gameOverUI;
        level.GameUI = gameUI;
        level.advMode = advancePrefab;
        level.clasMode = classicPrefab;

        LanguageManager language = canvas.AddComponent<LanguageManager>();
        language.classicGuideGameObjects = classicPages;
        language.advanceGuideGameObjects = advancePages;
        language.sprites_en = MakeSprites("pic_en", 2);
        language.sprites_ch = MakeSprites("pic_ch", 2);
        language.classicGuideSprites_en = MakeSprites("classic_en", 3);
        language.classicGuideSprites_ch = MakeSprites("classic_ch", 3);
        language.advanceGuideSprites_en = MakeSprites("advance_en", 3);
        language.advanceGuideSprites_ch = MakeSprites("advance_ch", 3);

        BuyUICallback buy = Behaviour<BuyUICallback>("BuyUICallback");
        buy.popUp = popText;
        buy.Loading = loading;
        buy.loadImage = loadImage;
        VideoAD video = Behaviour<VideoAD>("VideoAD");
        video.Loading = loading;
        video.loadImage = loadImage;
        CommonUI common = Behaviour<CommonUI>("CommonUI");
        common.Loading = sceneLoading;

        IAP iap = Behaviour<IAP>("IAP");
        iap.removeADButton = removeAdButton.GetComponent<Button>();
        iap.restoreButton = restoreButton.GetComponent<Button>();

        Behaviour<ChartboostSetup>("ChartboostSetup");
        Behaviour<BannerShow>("BannerShow");
        Behaviour<Leaderboard>("Leaderboard");
        Behaviour<Statistics>("Statistics");
        Behaviour<SocialShare>("SocialShare");
        Behaviour<Rate>("Rate");
        Behaviour<MoreGame>("MoreGame");
        Behaviour<ConfigDownload>("ConfigDownload");
    }
}
