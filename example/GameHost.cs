using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using GameSlyce;
using Newtonsoft.Json;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's part: builds the menu and race scenes from the project's classes (windows and
/// art are blank placeholders, scene data comes from Resources/Data), runs frames, and carries out
/// the player's commands, answering with what the player would see change.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// Every frame advances the engine by one thirtieth of a second, and Frames turns seconds into
    /// a whole count of these frames.
    /// </summary>
    public const float FrameTime = 1f / 30;

    // How many elements a placeholder array gets, by "Class.field" or by class.
    static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
    {
        { "X_UISelectCar", 4 }, { "X_UISelectCar.BtnColorSelect", X_GameData.CarColornum },
        { "X_Shop.DiamondToCoinBtn", 2 }, { "X_Shop.DiamondToCoinPriceShow", 2 }, { "X_Shop.DiamondToCoinNumShow", 2 },
        { "X_Shop.CashToDiamondBtn", 6 }, { "X_Shop.CashToDiamondPriceShow", 6 }, { "X_Shop.CashToDiamondNumShow", 6 },
        { "X_Shop.GiftBtn", 5 }, { "X_Shop.GiftPrice_label", 5 }, { "X_Shop.GiftRewardPart_label", 5 }, { "X_Shop.ContentVipAttribute", 8 },
        { "X_SevenDayGift", 7 }, { "X_SelectChanllengeMode", X_GameData.bigLv }, { "X_UIMain", 3 }, { "X_UISetting", 4 },
        { "X_GamePauseUI.AllBtns", 3 }, { "X_GamePauseUI.AllSlider", 4 }, { "X_GameResultUI.allButtons", 2 }, { "X_GameResultUI.Stars", 3 },
        { "UIMatchItem", 3 },
    };

    // Children that src finds by name, by "Class.field"; ":label" ones carry a UILabel.
    static readonly Dictionary<string, string[]> namedChildren = new Dictionary<string, string[]>
    {
        { "UIMatchItem.Lockparent", new[] { "Number:label" } },
        { "X_GameResultUI.BtnRepair", new[] { "label:label" } }, { "X_UISelectCar.BtnRepair", new[] { "label:label" } },
        { "X_UISelectCar.BtnColorSelect", new[] { "lock", "hightlight" } },
        { "X_MissionItem.completeObj", new[] { "Hook" } },
        { "X_MissionItem.gold", new[] { "price:label" } }, { "X_MissionItem.diamond", new[] { "price:label" } },
    };

    // Components that src gets from a field's object ("Class.field"), or from a window's child ("Class").
    static readonly Dictionary<string, Type[]> extraComponents = new Dictionary<string, Type[]>
    {
        { "X_UISelectCar.CarValueParent", new[] { typeof(TweenPosition) } }, { "X_UISelectCar.UnLockCarRepaire", new[] { typeof(TweenPosition) } },
        { "X_UISelectCar.BtnColorSelect", new[] { typeof(UISprite) } }, { "X_UISelectMode.BtnRacing", new[] { typeof(TweenPosition) } },
        { "X_UIMiniGame.Coinlabel", new[] { typeof(TweenText) } }, { "X_UIMiniGame.Diamondlabel", new[] { typeof(TweenText) } },
        { "X_GameResultUI.allButtons", new[] { typeof(BoxCollider) } },
        { "X_UIInfoDetail", new[] { typeof(TweenPosition) } }, { "X_UIMiniGame", new[] { typeof(TweenPosition) } },
        { "X_UISetting", new[] { typeof(TweenPosition) } }, { "X_SevenDayGift", new[] { typeof(TweenScale) } },
        { "X_UIGiftFree", new[] { typeof(TweenScale) } },
    };

    /// <summary>
    /// Names the clip that an Animation field gets. Make looks up every Animation it creates here
    /// by its "Class.field" key, so each such field needs an entry.
    /// </summary>
    static readonly Dictionary<string, string> clips = new Dictionary<string, string>
    {
        { "X_Tutorial.leftAnimation", "LeftfingerAni" }, { "X_Tutorial.rightAnimation", "RightfingerAni" },
        { "X_Tutorial.AccAni", "AccAni" }, { "X_Tutorial.BrakedAni", "BrakeAni" },
    };

    // Where a field's object sits inside its owner, when not directly under it.
    static readonly Dictionary<string, string> placement = new Dictionary<string, string>
    {
        { "MessengeTips.TipsDes", "TipsObj" }, { "MessengeTips.frametweenscale", "TipsObj" }, { "MessengeTips.tipstweenposition", "TipsObj" },
        { "UpgradeItem.FullCurrentValue", "BottomFullparent" }, { "UpgradeItem.CurrentValue", "BottomNoneparent" },
        { "UpgradeItem.NextValue", "BottomNoneparent" }, { "UpgradeItem.UpgradePrice", "BottomNoneparent" },
        { "UIMatchItem.FieldName", "UnlockParent" }, { "UIMatchItem.MatchType", "UnlockParent" }, { "UIMatchItem.star", "UnlockParent" },
        { "X_UISelectCar.LockParent", "ParentParts/0" }, { "X_UISelectCar.UnLockParent", "ParentParts/0" }, { "X_UISelectCar.BtnNext", "ParentParts/0" },
        { "X_UISelectCar.BtnLeft", "ParentParts/0" }, { "X_UISelectCar.BtnRight", "ParentParts/0" },
        { "X_UISelectCar.BtnUnlock", "ParentParts/0/LockParent" }, { "X_UISelectCar.UnlockCarTypeSprite", "ParentParts/0/LockParent" },
        { "X_UISelectCar.UnlockCarPrice", "ParentParts/0/LockParent" }, { "X_UISelectCar.BtnColor", "ParentParts/0/UnLockParent" },
        { "X_UISelectCar.BtnUpgrade", "ParentParts/0/UnLockParent" }, { "X_UISelectCar.BtnMaintaining", "ParentParts/0/UnLockParent" },
        { "X_UISelectCar.Process", "CarValueParent" }, { "X_UISelectCar.Value", "CarValueParent" },
        { "X_UISelectCar.RemainTime", "UnLockCarRepaire" }, { "X_UISelectCar.BtnFixrightnow", "UnLockCarRepaire" }, { "X_UISelectCar.FixCostdiamond", "UnLockCarRepaire" },
        { "X_UISelectCar.BtnPainting", "ParentParts/1" }, { "X_UISelectCar.BtnColorSelect", "ParentParts/1" }, { "X_UISelectCar.PriceText", "ParentParts/1" },
        { "X_UISelectCar.Items", "ParentParts/2" }, { "X_UISelectCar.BtnUpgradeItem", "ParentParts/2" },
        { "X_UISelectCar.BtnFullUpgrade", "ParentParts/2" }, { "X_UISelectCar.FullUpgradePrice", "ParentParts/2" },
        { "X_UISelectCar.NeedRepairParent", "ParentParts/3" }, { "X_UISelectCar.BtnRepair", "ParentParts/3/NeedRepairParent" },
        { "X_UISelectCar.BtnVideo", "ParentParts/3/NeedRepairParent" }, { "X_UISelectCar.Needtime", "ParentParts/3/NeedRepairParent" },
        { "X_UISelectCar.RepairCostStyle", "ParentParts/3/NeedRepairParent" }, { "X_UISelectCar.RepaireCostLabel", "ParentParts/3/NeedRepairParent" },
        { "X_UISelectCar.Repaire_FG", "ParentParts/3" },
        { "X_Shop.DiamondToCoinBtn", "Contant_gold" }, { "X_Shop.DiamondToCoinPriceShow", "Contant_gold" }, { "X_Shop.DiamondToCoinNumShow", "Contant_gold" },
        { "X_Shop.CashToDiamondBtn", "Contant_gold" }, { "X_Shop.CashToDiamondPriceShow", "Contant_gold" }, { "X_Shop.CashToDiamondNumShow", "Contant_gold" },
        { "X_Shop.VipBuyBtn", "Contant_vip" }, { "X_Shop.VipUpPrice", "Contant_vip" }, { "X_Shop.VipLeftBtn", "Contant_vip" }, { "X_Shop.VipRightBtn", "Contant_vip" },
        { "X_Shop.ContentVipValue", "Contant_vip" }, { "X_Shop.ContentVipAttribute", "Contant_vip" }, { "X_Shop.CurrentVipValue", "Contant_vip" },
        { "X_Shop.GiftBtn", "Contant_gift" }, { "X_Shop.GiftPrice_label", "Contant_gift" }, { "X_Shop.GiftRewardPart_label", "Contant_gift" },
        { "X_SelectChanllengeMode.LockStar", "LockDlg" }, { "X_SelectChanllengeMode.Lockdiamond", "LockDlg" },
        { "X_SelectChanllengeMode.lockBtncolse", "LockDlg" }, { "X_SelectChanllengeMode.btnUnlock", "LockDlg" },
        { "X_UIGiftFree.BtnFaceBook", "FaceBookParent" }, { "X_UIGiftFree.BtnTwitter", "TwitterParent" },
        { "X_UISelectMode.boxTweenscale", "TipBox" }, { "X_UISelectMode.BoxCancel", "TipBox" }, { "X_UISelectMode.BoxOk", "TipBox" },
    };

    // Prefabs that windows copy, by "Class.field"; they stay out of the scene.
    static readonly Dictionary<string, Type> prefabs = new Dictionary<string, Type>
    {
        { "X_UISelectMode.PrefabItem", typeof(UIMatchItem) }, { "X_UIMission.originItem", typeof(X_MissionItem) },
    };

    // Field objects hidden until their scripts show them.
    static readonly HashSet<string> hidden = new HashSet<string>
    {
        "MessengeTips.TipsObj", "X_UIMain.erweimaObj", "X_UIMain.RoomRoot", "X_UISelectMode.TipBox", "X_SelectChanllengeMode.LockDlg",
        "X_UIPhotoShare.App", "X_Tutorial.publicObj", "X_Tutorial.LeftObjAni", "X_Tutorial.LeftObjShow", "X_Tutorial.RightObjAni",
        "X_Tutorial.RightObjShow", "X_Tutorial.AccAni", "X_Tutorial.BrakedAni",
    };

    /// <summary>
    /// Order matters: the top bar comes first, so that BuildMenu stores it in links before the info
    /// and photo windows are filled. Each window's object name is the enum name without its first
    /// nine characters, so WindowID_SelectCar becomes "SelectCar" and windowID_Setting becomes
    /// "Setting".
    /// </summary>
    static readonly (UIResourceDefine.WindowID id, Type type)[] windows =
    {
        (UIResourceDefine.WindowID.WindowID_TopBar, typeof(X_UITopBar)),
        (UIResourceDefine.WindowID.WindowID_MainMenu, typeof(X_UIMain)),
        (UIResourceDefine.WindowID.WindowID_SelectCar, typeof(X_UISelectCar)),
        (UIResourceDefine.WindowID.WindowID_SelectChallengMode, typeof(X_SelectChanllengeMode)),
        (UIResourceDefine.WindowID.WindowID_SelectPlayMode, typeof(X_UISelectMode)),
        (UIResourceDefine.WindowID.WindowID_Shop, typeof(X_Shop)),
        (UIResourceDefine.WindowID.WindowID_Task, typeof(X_UIMission)),
        (UIResourceDefine.WindowID.windowID_InfoDetail, typeof(X_UIInfoDetail)),
        (UIResourceDefine.WindowID.windowID_Setting, typeof(X_UISetting)),
        (UIResourceDefine.WindowID.WindowID_Minigame, typeof(X_UIMiniGame)),
        (UIResourceDefine.WindowID.WindowID_GiftSeven, typeof(X_SevenDayGift)),
        (UIResourceDefine.WindowID.WindowID_GiftFree, typeof(X_UIGiftFree)),
        (UIResourceDefine.WindowID.WindowID_Photo, typeof(X_UIPhotoShare)),
    };

    // Fields that point at other objects of the scene, by "Class.field".
    static readonly Dictionary<string, object> links = new Dictionary<string, object>();
    /// <summary>
    /// Label texts as last reported, by path. Do prints only labels that are new or whose text
    /// differs from this.
    /// </summary>
    static Dictionary<string, string> shownLabels = new Dictionary<string, string>();
    /// <summary>
    /// The joined GUI labels as last reported; an empty string makes the next non-empty GUI text
    /// print.
    /// </summary>
    static string shownGui = "";
    /// <summary>
    /// The race scene's objects, kept for the pause and finish commands; they stay null until
    /// BuildRace has run.
    /// </summary>
    static CarGameLogic raceLogic;
    static X_GamePauseUI pauseWindow;
    static X_GameResultUI resultWindow;

    public static bool Quit { get { return Engine.QuitRequested; } }

    /// <summary>Starts the game afresh; PlayerPrefs live under dataPath (the player's own place when null).</summary>
    public static void Start(string dataPath)
    {
        // The engine is reset before anything is registered or built, so a second Start begins
        // from an empty world.
        Engine.Reset();
        if (dataPath != null) Application.persistentDataPath = dataPath;
        // Every scene load the game asks for now comes back to LoadLevel.
        Engine.LevelLoader = LoadLevel;
        // One car object and one body material are registered per car type, under the resource
        // paths the game loads them from, and five track pictures numbered 1 to 5 follow.
        for (int i = 0; i < X_GameData.Carnum; i++)
        {
            Resources.Register("New_Project/Car" + i, new GameObject("Car" + i));
            Resources.Register("Model/CarBodyMaterial/Body" + i, new Material { name = "Body" + i });
        }
        for (int n = 1; n <= 5; n++) Resources.Register("ScenePic/Track_" + n, new Texture { name = "Track_" + n });
        BuildMenu();
        // Clearing what was shown makes the next report list every visible label.
        shownLabels.Clear();
        shownGui = "";
        // Three frames (0.1 s) run before any command is taken.
        Frames(3 * FrameTime);
    }

    /// <summary>Like a player closing the game: the PlayerPrefs are written out.</summary>
    public static void End() { PlayerPrefs.Save(); }

    static void LoadLevel(string level)
    {
        // "LoadScence" is the loading scene: it goes straight on to the scene named in
        // GameManager.nextLoadScence.
        if (level == "LoadScence") level = GameManager.nextLoadScence;
        // Written to the console, which Do captures, so a scene change shows in a command's
        // answer.
        Console.WriteLine("scene: " + level);
        // Only "X_MainMenu" builds the menu; any other scene name builds a race.
        if (level == "X_MainMenu") BuildMenu();
        else BuildRace();
    }

    static void BuildMenu()
    {
        // The car stage and the platform share a single GestureRecognition, so one gesture turns
        // both.
        GameObject stage = new GameObject("CarStage");
        GestureRecognition gesture = stage.AddComponent<GestureRecognition>();
        X_AutoRotate stageTurn = stage.AddComponent<X_AutoRotate>();
        stageTurn.gest = gesture;
        stage.AddComponent<X_CarShowControl>();
        Animation moves = stage.AddComponent<Animation>();
        foreach (string clip in new[] { "1CarOutRight", "1CarOutLeft", "1CarInLeft", "1CarInRight" }) moves.AddClip(clip, 0.5f);
        GameObject platform = new GameObject("Platform");
        X_AutoRotate platformTurn = platform.AddComponent<X_AutoRotate>();
        platformTurn.gest = gesture;
        // These links go in before the windows are built, so Fill gives the photo and car-select
        // windows these objects instead of blank ones.
        links["X_UIPhotoShare.autoroate1"] = stageTurn;
        links["X_UIPhotoShare.autoroate2"] = platformTurn;
        links["X_UISelectCar.CarMove"] = stage;

        GameObject ui = new GameObject("MainUI");
        ui.AddComponent<UIManager>();
        foreach ((UIResourceDefine.WindowID id, Type type) in windows)
        {
            // The window starts inactive under MainUI, which is registered as a resource rather
            // than spawned here.
            var window = (UIBaseWindow)Build(type, id.ToString().Substring("WindowID_".Length));
            window.windowID = id;
            window.gameObject.SetActive(false);
            window.transform.SetParent(ui.transform);
            // The mini-game window gets a spin wheel child of its own.
            if (window is X_UIMiniGame)
                new GameObject("Wheel").AddComponent<X_SpinWheel>().transform.SetParent(window.transform);
            if (window is X_UITopBar)
            {
                links["X_UIInfoDetail.Topbar"] = window;
                links["X_UIPhotoShare.topbar"] = window;
            }
        }
        Resources.Register("MainUI", ui);
        // The exit prompt is also registered, not spawned, under "UI/ExitUI".
        Resources.Register("UI/ExitUI", Build(typeof(ExitUI), "ExitUI").gameObject);

        var menu = new GameObject("MainMenuManager");
        // The menu manager's five menu slots start as nulls.
        menu.AddComponent<MainMenuManager>().MenuTotal = new GameObject[5];
        GameObject wheel = Build(typeof(X_SpinWheelConfigs), "SpinWheel").gameObject;
        // The roots are spawned in this order; the time manager is a bare object that gets its
        // component in the loop.
        foreach (GameObject root in new[] { Build(typeof(X_GameConfigs), "GameConfigs").gameObject, new GameObject("TimeManger"),
            Build(typeof(MessengeTips), "MessengeTips").gameObject, Build(typeof(X_GameManager), "GameManager").gameObject,
            stage, platform, wheel, menu })
        {
            if (root.name == "TimeManger") root.AddComponent<TimeManger>();
            Engine.Spawn(root);
        }
    }

    static void BuildRace()
    {
        // The race logic is made first, and its links are set before the pause and result windows
        // are built, so their mGameLogic fields point at it.
        raceLogic = new GameObject("RaceLogic").AddComponent<CarGameLogic>();
        links["X_GamePauseUI.mGameLogic"] = raceLogic;
        links["X_GameResultUI.mGameLogic"] = raceLogic;
        var control = new GameObject("UserControlInput").AddComponent<UserControlInput>();
        control.GameRunUI = new GameObject("GameRunUI");
        control.GameRunUI.transform.SetParent(control.transform);
        // ReadTutorial(0) false means the tutorial is still due; the running UI is then hidden and
        // the tutorial is spawned last.
        bool tutorial = !X_GameData.ReadTutorial(0);
        control.GameRunUI.SetActive(!tutorial);

        // Each steering button is a child of the pause window and calls its handler through a
        // UIButton's onClick list.
        pauseWindow = (X_GamePauseUI)Build(typeof(X_GamePauseUI), "PauseUI");
        // The scene wires the steering buttons to the pause window's handlers.
        foreach ((string name, EventDelegate.Callback handler) in new (string, EventDelegate.Callback)[] {
            ("BtnSensor", pauseWindow.SensorOnClick), ("BtnSimple", pauseWindow.SimpleOnClick), ("BtnButtonControl", pauseWindow.ButtonControlClick) })
        {
            var button = new GameObject(name);
            button.transform.SetParent(pauseWindow.transform);
            button.AddComponent<UIButton>().onClick.Add(new EventDelegate(handler));
        }
        // Both windows stay inactive until the pause or finish command opens them.
        pauseWindow.gameObject.SetActive(false);
        resultWindow = (X_GameResultUI)Build(typeof(X_GameResultUI), "ResultUI");
        resultWindow.gameObject.SetActive(false);

        foreach (GameObject root in new[] { raceLogic.gameObject, control.gameObject, pauseWindow.gameObject, resultWindow.gameObject })
            Engine.Spawn(root);
        if (tutorial) Engine.Spawn(Build(typeof(X_Tutorial), "Tutorial").gameObject);
    }

    // A blank placeholder of a class: children named after its public fields, carrying what src
    // looks up on them, and the class's data from Resources/Data.
    static Component Build(Type type, string name)
    {
        // The object takes the given name, and the component is added and its fields filled before
        // anything else.
        var go = new GameObject(name);
        Component built = go.AddComponent(type);
        Fill(built);
        // A class listed here by name alone gets a "Panel" child carrying the first listed
        // component type.
        if (extraComponents.TryGetValue(type.Name, out Type[] panel))
            Placeholder("Panel", go.transform, type.Name + ".Panel").AddComponent(panel[0]);
        // Data from Resources/Data/<class> is applied last, so its values overwrite whatever Fill
        // set for the same members.
        if (Resources.Load("Data/" + type.Name) is TextAsset data) JsonConvert.PopulateObject(data.text, built);
        return built;
    }

    static void Fill(Component owner)
    {
        Type type = owner.GetType();
        // Only public instance fields declared in the game's own assembly are filled; fields that
        // come from Unity's base classes are left alone.
        var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.DeclaringType.Assembly == typeof(UIBaseWindow).Assembly).ToList();
        foreach (FieldInfo f in fields)
        {
            string key = type.Name + "." + f.Name;
            // A linked object wins over a new placeholder. A null from Make, for a type that is
            // neither a Unity component nor a Unity object, leaves the field at its default.
            object value = links.TryGetValue(key, out object link) ? link : Make(f.FieldType, f.Name, owner.transform, key);
            if (value != null) f.SetValue(owner, value);
        }
        // A parent goes into place before the fields that go under it.
        foreach (FieldInfo f in fields.OrderBy(f => placement.TryGetValue(type.Name + "." + f.Name, out string p) ? p.Split('/').Length : 0))
        {
            if (placement.TryGetValue(type.Name + "." + f.Name, out string path))
                owner.transform.Find(f.Name).SetParent(owner.transform.Find(path));
            if (hidden.Contains(type.Name + "." + f.Name))
                owner.transform.Find(f.Name).gameObject.SetActive(false);
        }
    }

    static object Make(Type type, string name, Transform parent, string key)
    {
        // An array of Unity objects gets a holder child named after the field, with elements named
        // "0", "1" and so on. The count comes from the "Class.field" entry in sizes, or else from
        // the class's entry: an X_UIMain array gets 3 elements.
        if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
        {
            Transform holder = Placeholder(name, parent, key + ".holder").transform;
            int count = sizes.TryGetValue(key, out int n) ? n : sizes[key.Split('.')[0]];
            var array = Array.CreateInstance(type.GetElementType(), count);
            // Each element is made with the array's own key, so every element gets the same extra
            // components and named children.
            for (int i = 0; i < count; i++) array.SetValue(Make(type.GetElementType(), i.ToString(), holder, key), i);
            return array;
        }
        // A prefab is built on its own with no parent, so it stays out of the owner's hierarchy.
        if (prefabs.TryGetValue(key, out Type prefab)) return Build(prefab, prefab.Name).gameObject;
        if (type == typeof(GameObject)) return Placeholder(name, parent, key);
        if (type == typeof(Transform)) return Placeholder(name, parent, key).transform;
        // Non-component types that are not GameObject or Transform get nothing, and Fill leaves
        // such fields unset.
        if (!typeof(Component).IsAssignableFrom(type)) return null;
        GameObject go = Placeholder(name, parent, key);
        Component made = go.AddComponent(type);
        // Fields of the game's own components are filled in turn, so nested items get their own
        // children.
        if (type.Assembly == typeof(UIBaseWindow).Assembly) Fill(made);
        if (made is Animation animation) animation.AddClip(clips[key], 1f);
        return made;
    }

    /// <summary>
    /// The key must have the "Class.field" shape, since the part after the first dot decides the
    /// button.
    /// </summary>
    static GameObject Placeholder(string name, Transform parent, string key)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        string field = key.Split('.')[1].ToLowerInvariant();
        // Any field whose lowercased name contains "btn" or "button" becomes clickable, so
        // "BtnNext" and each element of "allButtons" get a UIButton. An array's holder does not.
        if ((field.Contains("btn") || field.Contains("button")) && !key.EndsWith(".holder")) go.AddComponent<UIButton>();
        if (extraComponents.TryGetValue(key, out Type[] types))
            foreach (Type t in types) go.AddComponent(t);
        if (namedChildren.TryGetValue(key, out string[] children))
            foreach (string child in children)
            {
                // The ":label" suffix only marks the kind: "price:label" makes a child named
                // "price" that carries a UILabel.
                var c = new GameObject(child.Split(':')[0]);
                c.transform.SetParent(go.transform);
                if (child.EndsWith(":label")) c.AddComponent<UILabel>();
            }
        return go;
    }

    static void Frames(float seconds)
    {
        // Seconds are rounded to whole frames with at least one, so 1 s runs 30 frames and 0 runs
        // 1.
        int count = Math.Max(1, (int)Math.Round(seconds / FrameTime));
        for (int i = 0; i < count; i++) Engine.RunFrame(FrameTime);
    }

    /// <summary>
    /// Carries out one command and returns what the player sees change: the SDK's lines, scene
    /// changes, changed label texts ("path: text") and the GUI labels ("gui: text").
    /// </summary>
    public static string Do(string command)
    {
        // Console output is redirected so that the lines the game and SDK write become part of the
        // answer, and the finally block restores it even when the command fails.
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { Execute(command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
        catch (Exception e)
        {
            // A failing command becomes an "error:" line in the answer, and the full exception
            // goes to standard error.
            output.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }
        finally { Console.SetOut(console); }
        // Labels are read after the command has run its frames. Only non-empty labels that are new
        // or changed are printed, and labels that vanish are not mentioned.
        Dictionary<string, string> labels = VisibleLabels();
        foreach (KeyValuePair<string, string> label in labels)
            if (label.Value.Length > 0 && (!shownLabels.TryGetValue(label.Key, out string before) || before != label.Value))
                output.WriteLine(label.Key + ": " + label.Value);
        shownLabels = labels;
        // GUI labels are reported together, and only when the joined text differs from the last
        // report.
        string gui = string.Join(" | ", Engine.GuiLabels);
        if (gui.Length > 0 && gui != shownGui) output.WriteLine("gui: " + gui);
        shownGui = gui;
        if (Quit) output.WriteLine("quit");
        return output.ToString();
    }

    static void Execute(string[] word)
    {
        // Numbers are parsed with the invariant culture, so "0.5" reads the same on any machine.
        float Number(int i) { return float.Parse(word[i], CultureInfo.InvariantCulture); }
        switch (word[0])
        {
            case "click":
                // The first shown object whose path matches gets an OnClick message.
                Find(word[1]).SendMessage("OnClick");
                break;
            case "key":
                // The key must be spelled as a KeyCode name, for example "Escape".
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), word[1]));
                break;
            case "touch":
                var fingers = new List<Vector2>();
                // The words are read as x y pairs, and a lone trailing number is ignored: "touch
                // 10 20 30" sets one finger at (10, 20), and "touch" alone sets no fingers.
                for (int i = 1; i + 1 < word.Length; i += 2) fingers.Add(new Vector2(Number(i), Number(i + 1)));
                Input.SetTouches(fingers.ToArray());
                break;
            case "type":
                // The text is the remaining words joined by single spaces, since empty entries
                // were dropped when the command was split.
                Find(word[1]).GetComponent<UIInput>().value = string.Join(" ", word.Skip(2));
                break;
            case "slide":
                Find(word[1]).GetComponent<UISlider>().value = Number(2);
                break;
            case "wait":
                // Waiting runs only the frames asked for, without the extra frame the other
                // commands end with.
                Frames(Number(1));
                return;
            case "show":
                // The next report lists every visible label and the GUI text again.
                shownLabels.Clear();
                shownGui = "";
                return;
            case "pause":
                // The race's pause button: the race stops and the pause window opens.
                Time.timeScale = 0;
                GameScenceState.CurrentState = GameScenceState.State.Paused;
                pauseWindow.gameObject.SetActive(true);
                break;
            case "finish":
                // finish <place> <seconds> <coins> <score> <drifts> <nitros> <safe drives> <damage>:
                // the race runs for its time, then sets its results and shows the result window.
                Frames(Number(2));
                // The finish time is taken after the race's frames, so UsedTime is the time since
                // the race logic's Awake, roughly the seconds given.
                raceLogic.finishTime = Time.time;
                // The place is counted from 1 and the rank from 0: "finish 2 ..." makes the
                // player's rank 1.
                raceLogic.carRanks[0] = (int)Number(1) - 1;
                raceLogic.playerBestTime = raceLogic.UsedTime();
                raceLogic.gamecoin = (int)Number(3);
                raceLogic.gameScore = (int)Number(4);
                raceLogic.DriftTimes = (int)Number(5);
                raceLogic.UseNitroTimes = (int)Number(6);
                raceLogic.SafeDriveTimes = (int)Number(7);
                // The damage, coins and score are saved before the result window is opened and
                // initFinishResult reads them.
                X_GameData.SaveCarDamageLevel(GameManager.currentCarType, (int)Number(8));
                X_GameData.UpdateCoin(raceLogic.gamecoin);
                X_GameData.SaveScore(raceLogic.gameScore);
                resultWindow.gameObject.SetActive(true);
                resultWindow.initFinishResult();
                break;
            default:
                throw new ArgumentException("unknown command '" + word[0] + "'");
        }
        // After each acting command one frame runs, so its effects show in the labels that Do then
        // reads.
        Frames(FrameTime);
    }

    /// <summary>
    /// The first shown object whose path ends with the given one ("BtnPlay", "SelectCar/BtnNext",
    /// "grid/UIMatchItem#2" for the third of that name).
    /// </summary>
    public static GameObject Find(string path)
    {
        // Each root is searched in order, depth first, and the first match wins.
        var found = new List<GameObject>();
        // Both the wanted path and each candidate start with "/", so a match has to begin at a
        // name boundary: "BtnNext" matches ".../BtnNext" but not ".../XBtnNext".
        foreach (GameObject root in Engine.Roots.ToArray()) Collect(root.transform, root.name, "/" + path, found);
        if (found.Count == 0) throw new ArgumentException("nothing shown at '" + path + "'");
        return found[0];
    }

    static void Collect(Transform t, string path, string wanted, List<GameObject> found)
    {
        // An inactive object hides its whole subtree, so children under it are never found even if
        // they are themselves active.
        if (!t.gameObject.activeSelf) return;
        if (("/" + path).EndsWith(wanted)) found.Add(t.gameObject);
        // Paths use Name, so the third of three siblings named "UIMatchItem" is reached as
        // "UIMatchItem#2".
        for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), path + "/" + Name(t, i), wanted, found);
    }

    static Dictionary<string, string> VisibleLabels()
    {
        var labels = new Dictionary<string, string>();
        // Labels are gathered by path over every active subtree, in the same path form that Find
        // accepts.
        foreach (GameObject root in Engine.Roots.ToArray()) AddLabels(root.transform, root.name, labels);
        return labels;
    }

    static void AddLabels(Transform t, string path, Dictionary<string, string> labels)
    {
        if (!t.gameObject.activeSelf) return;
        UILabel label = t.GetComponent<UILabel>();
        // The text is recorded even when empty; Do skips empty texts when it reports.
        if (label != null) labels[path] = label.text;
        for (int i = 0; i < t.childCount; i++) AddLabels(t.GetChild(i), path + "/" + Name(t, i), labels);
    }

    // A child's name in a path; the second child of the same name is "name#1", and so on.
    static string Name(Transform parent, int index)
    {
        // Only earlier siblings of the same name are counted: the first keeps its plain name, and
        // the second becomes "name#1".
        string name = parent.GetChild(index).name;
        int before = 0;
        for (int i = 0; i < index; i++)
            if (parent.GetChild(i).name == name) before++;
        return before == 0 ? name : name + "#" + before;
    }
}
