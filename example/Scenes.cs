/*
 * Builds each scene by hand and hands the builders to Engine.RegisterScene with a name and a build
 * index. Register fills the shared Items list and clears the cached prefabs, and the first Main
 * menu build then makes the prefabs again. The small helpers New, Ui, Label, Button and Box
 * compose objects, Wire sets private fields by reflection, and the scene builders assign each
 * script's fields directly. Several builders rely on the order of Items: indices 0 to 2 are the
 * room's pickables and 3 to 5 feed the enemy action holders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds every scene as the Unity editor would have set it up: the objects, the fields the editor
/// wired, the prefabs, item assets and animator controllers. No game rule lives here.
/// </summary>
public static class Scenes
{
    /// <summary>The item assets: the room's items (0 to 2), then the lecturer's (3 to 5).</summary>
    public static List<ItemData> Items;
    /// <summary>
    /// These are null until the first Main menu build calls Prefabs, and Register sets them back to
    /// null.
    /// </summary>
    static GameObject itemPrefab, gridPrefab, lunchPrefab;

    public static void Register()
    {
        // Arguments run name, width, height, damage, defence, weight, type. Textbook is 2 wide, 2
        // tall, damage 1 and defence 3. Their order fixes the indices used by Room, Fight,
        // LunchBreak and the inventory's enemy list.
        Items = new List<ItemData>
        {
            Item("Ruler", 1, 2, 2, 1, 1, ItemType.Player, "A long ruler: measures and whacks.", new[] { ItemAttribute.Math }, new ItemAttribute[0]),
            Item("Textbook", 2, 2, 1, 3, 1, ItemType.Player, "A heavy textbook to hide behind.", new[] { ItemAttribute.English }, new[] { ItemAttribute.PE }),
            Item("Calculator", 1, 1, 3, 0, 1, ItemType.Player, "Answers faster than the lecturer asks.", new[] { ItemAttribute.Math }, new[] { ItemAttribute.English }),
            Item("Chalk", 1, 1, 2, 0, 1, ItemType.Enemy, "Thrown with deadly aim.", new ItemAttribute[0], new ItemAttribute[0]),
            Item("Exam paper", 2, 1, 3, 1, 3, ItemType.Enemy, "A surprise test.", new ItemAttribute[0], new ItemAttribute[0]),
            Item("Red pen", 1, 1, 1, 2, 2, ItemType.Enemy, "Marks every mistake.", new ItemAttribute[0], new ItemAttribute[0]),
        };
        itemPrefab = gridPrefab = lunchPrefab = null;
        Engine.RegisterScene("Main menu", 0, MainMenu);
        Engine.RegisterScene("Room", 1, Room);
        Engine.RegisterScene("Calendar", 2, Calendar);
        Engine.RegisterScene("LunchBreak", 3, LunchBreak);
        // The three lesson scenes share one builder, which differs only by the scene name passed
        // in.
        Engine.RegisterScene("Math", 5, () => Lesson("Math"));
        Engine.RegisterScene("PE", 6, () => Lesson("PE"));
        Engine.RegisterScene("English", 7, () => Lesson("English"));
    }

    static ItemData Item(string name, int width, int height, int damage, int defence, float weight, ItemType type, string description, ItemAttribute[] strong, ItemAttribute[] weak)
    {
        // Each asset gets a sprite created from its own name as its icon. The strong and weak
        // attributes are appended to the asset's lists.
        ItemData data = ScriptableObject.CreateInstance<ItemData>();
        data.name = name;
        data.itemIcon = new Sprite(name);
        data.width = width;
        data.height = height;
        data.damage = damage;
        data.defence = defence;
        data.weight = weight;
        data.itemType = type;
        data.description = description;
        data.strongAgainst.AddRange(strong);
        data.weakAgainst.AddRange(weak);
        return data;
    }

    static void Prefabs()
    {
        // Image and InventoryItem are both needed, because InventoryItem.Set writes the Image
        // sprite and the RectTransform size.
        itemPrefab = Engine.MakePrefab(Ui("Item", null, 0, 0, 32, 32, typeof(Image), typeof(InventoryItem)));
        // The grid is given a top-left pivot and a 1x1 tile size before it goes to
        // Engine.MakePrefab, whereas the item prefab is passed in as soon as it is built.
        gridPrefab = Ui("Grid", null, 0, 0, 32, 32, typeof(Image), typeof(ItemGrid), typeof(GridInteract));
        ((RectTransform)gridPrefab.transform).pivot = new Vector2(0, 1);
        gridPrefab.GetComponent<ItemGrid>().gridSizeWidth = gridPrefab.GetComponent<ItemGrid>().gridSizeHeight = 1;
        Engine.MakePrefab(gridPrefab);
        lunchPrefab = Engine.MakePrefab(New("Lunch", null, typeof(BoxCollider), typeof(MeshRenderer)));
    }

    // ---- building blocks ----

    static GameObject New(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name, types);
        // A child starts at its parent's position, since its local position is zeroed after
        // parenting.
        if (parent != null)
        {
            go.transform.SetParent(parent);
            go.transform.localPosition = Vector3.zero;
        }
        return go;
    }

    /// <summary>A UI object, placed by its screen pixel position.</summary>
    static GameObject Ui(string name, Transform parent, float x, float y, float width, float height, params Type[] types)
    {
        // RectTransform is listed first so the later UI components are added to an object that
        // already has one. The world position is then overwritten, so x and y are absolute screen
        // pixels even under a parent.
        GameObject go = New(name, parent, types.Prepend(typeof(RectTransform)).ToArray());
        go.transform.position = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go;
    }

    static TextMeshProUGUI Label(string name, Transform parent, float x, float y, string text, bool active = true)
    {
        // Every label is 400x40 and takes no raycasts, so it cannot catch clicks meant for
        // whatever lies under it. Passing false builds it hidden.
        var label = Ui(name, parent, x, y, 400, 40, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        label.text = text;
        label.raycastTarget = false;
        label.gameObject.SetActive(active);
        return label;
    }

    static Button Button(string name, Transform parent, float x, float y, params UnityAction[] onClick)
    {
        GameObject go = Ui(name, parent, x, y, 160, 50, typeof(Image), typeof(Button));
        // Each button's caption is a child named "Text" that shows the button's own name, so Look
        // prints lines like "Text = Start". Listeners are added in the order given.
        Label("Text", go.transform, x, y, name);
        var button = go.GetComponent<Button>();
        foreach (UnityAction action in onClick) button.onClick.AddListener(action);
        return button;
    }

    static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, params Type[] types)
    {
        // BoxCollider is added first, then placed by world position and sized from the size
        // argument.
        GameObject go = New(name, parent, types.Prepend(typeof(BoxCollider)).ToArray());
        go.transform.position = position;
        go.GetComponent<BoxCollider>().size = size;
        return go;
    }

    /// <summary>Sets a private [SerializeField] field, as the editor's inspector does.</summary>
    static void Wire(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Returns the component of type T on the object, as GetComponent does.
    /// </summary>
    static T Get<T>(GameObject go) => go.GetComponent<T>();

    // ---- scenes ----

    static void MainMenu()
    {
        // Prefabs are built only when itemPrefab is null, so later loads of the Main menu reuse
        // them.
        if (itemPrefab == null) Prefabs();

        // Kept for the whole game: the game manager with the settings panel.
        GameObject managerObject = Ui("GameManager", null, 0, 0, 0, 0, typeof(GameManager), typeof(Setting));
        managerObject.tag = "GameManager";
        Setting setting = Get<Setting>(managerObject);
        setting.GameManager = Get<GameManager>(managerObject);
        // The settings panel is centred on a 1920x1080 screen. Its Close, Exit and BackToMenu
        // buttons are built inside it and hidden with it.
        setting.setting = Ui("Setting", managerObject.transform, 960, 540, 600, 400, typeof(Image));
        setting.volumeslider = Get<Slider>(Ui("Volume", setting.setting.transform, 960, 640, 300, 30, typeof(Slider)));
        Button("Close", setting.setting.transform, 960, 560, setting.Close);
        Button("Exit", setting.setting.transform, 960, 490, setting.ExitGame);
        setting.SettingButton = Button("BackToMenu", setting.setting.transform, 960, 420, setting.BackMainScene).gameObject;
        setting.SettingButton.SetActive(false);
        setting.setting.SetActive(false);

        // The audio, player, camera, canvas, inventory and fight UI are all built under this root,
        // which carries DontDes.
        GameObject remain = New("remain present", null, typeof(DontDes));
        remain.tag = "remain present";
        AudioHolder audio = Get<AudioHolder>(New("AudioHolder", remain.transform, typeof(AudioHolder)));
        audio.DefaultAudio = Get<AudioSource>(New("DefaultAudio", audio.transform, typeof(AudioSource)));
        audio.BattleAudio = Get<AudioSource>(New("BattleAudio", audio.transform, typeof(AudioSource)));
        // This makes eleven sources, named "Soundeffect (1)" to "Soundeffect (11)" and stored at
        // indices 0 to 10.
        for (int i = 0; i < 11; i++)
        {
            audio.Soundeffect[i] = Get<AudioSource>(New("Soundeffect (" + (i + 1) + ")", audio.transform, typeof(AudioSource)));
        }

        // The player's 1x2x1 box starts at z = -8, and the camera sits 0.6 above the player's
        // centre.
        GameObject playerObject = Box("player", remain.transform, new Vector3(0, 0, -8), new Vector3(1, 2, 1), typeof(Rigidbody), typeof(Player));
        GameObject cameraObject = New("Main Camera", playerObject.transform, typeof(Camera), typeof(InventoryController), typeof(InventoryHighlight));
        cameraObject.tag = "MainCamera";
        cameraObject.transform.localPosition = new Vector3(0, 0.6f, 0);
        Player player = Get<Player>(playerObject);
        player.moveSpeed = 3;
        player.rotateSpeed = 2;
        player.cameraTransform = cameraObject.transform;

        // The canvas has zero size at the origin. Its children are placed by absolute screen
        // pixels through Ui.
        Transform canvas = Ui("Canvas", remain.transform, 0, 0, 0, 0).transform;
        // With the top-left pivot, (80, 420) is the grid's top-left corner, and the grid is 8
        // tiles wide and 4 tall.
        GameObject inventoryGrid = Ui("InventoryGrid", canvas, 80, 420, 0, 0, typeof(Image), typeof(ItemGrid), typeof(GridInteract));
        ((RectTransform)inventoryGrid.transform).pivot = new Vector2(0, 1);
        Get<ItemGrid>(inventoryGrid).gridSizeWidth = 8;
        Get<ItemGrid>(inventoryGrid).gridSizeHeight = 4;
        // The highlighter starts inactive and takes no raycasts, and it reaches InventoryHighlight
        // only through the private field.
        GameObject highlighter = Ui("Highlighter", canvas, 0, 0, 32, 32, typeof(Image));
        Get<Image>(highlighter).raycastTarget = false;
        highlighter.SetActive(false);
        Wire(Get<InventoryHighlight>(cameraObject), "highlighter", highlighter.transform);

        InventoryController inventory = Get<InventoryController>(cameraObject);
        // The controller gets all six items, and a new list of the last three, indices 3 to 5, as
        // the enemy items.
        Wire(inventory, "items", Items);
        Wire(inventory, "enemyItems", Items.Skip(3).ToList());
        Wire(inventory, "itemPrefab", itemPrefab);
        Wire(inventory, "canvasTransform", canvas);
        inventory.inventoryUI = inventoryGrid;

        InfomationScript info = Get<InfomationScript>(Ui("Infomation", canvas, 1500, 1000, 0, 0, typeof(InfomationScript)));
        info.inventoryController = inventory;
        // The six info labels are stacked 40 px apart, from y = 1000 down to 800.
        info.descUpdateText = Label("Description", info.transform, 1500, 1000, "Description:");
        info.healthUpdateText = Label("Health", info.transform, 1500, 960, "Health:");
        info.damageUpdateText = Label("Damage", info.transform, 1500, 920, "Damage:");
        info.defenceUpdateText = Label("Defence", info.transform, 1500, 880, "Defence:");
        info.typeUpdateText = Label("Strong", info.transform, 1500, 840, "Strong against:");
        info.weaknessUpdateText = Label("Weak", info.transform, 1500, 800, "Weak against:");

        // The fight UI is built on the persistent canvas, before the menu's own objects.
        Fight(canvas, inventory);

        // The main menu's own objects.
        FighttheMonster menu = Get<FighttheMonster>(New("Menu", null, typeof(FighttheMonster)));
        menu.BackGround = Ui("BackGround", menu.transform, 960, 540, 1920, 1080, typeof(Image));
        Button("Start", menu.transform, 960, 600, menu.SceneChange);
        Button("Quit", menu.transform, 960, 400, menu.ExitGame);
        // The Settings button gets its components added afterwards, and then its listeners in
        // order: openSetting, then playbuttonSound.
        Button settings = Button("Settings", menu.transform, 960, 500);
        settings.gameObject.AddComponent<MainMenuSettingButton>();
        settings.gameObject.AddComponent<ButtonSound>();
        settings.onClick.AddListener(Get<MainMenuSettingButton>(settings.gameObject).openSetting);
        settings.onClick.AddListener(Get<ButtonSound>(settings.gameObject).playbuttonSound);

        CGScript cg = Get<CGScript>(New("CG", null, typeof(Animator), typeof(CGScript)));
        cg.CGControl = Get<Animator>(cg.gameObject);
        cg.CGNames = new[] { "CG1", "CG2", "CG3" };
        // "None" is added with 0 and each of CG1 to CG3 with 3, in the order of CGNames.
        cg.CGControl.AddState("None", 0);
        foreach (string name in cg.CGNames) cg.CGControl.AddState(name, 3);

        // The music source plays on awake.
        audio.DefaultAudio.Play();
    }

    /// <summary>The fight's UI, kept with the player and switched on by the InventoryController.</summary>
    static void Fight(Transform canvas, InventoryController inventory)
    {
        GameObject combatObject = Ui("Combat", canvas, 0, 0, 0, 0, typeof(CombatHandler), typeof(EndSceneTrigger));
        Transform combatTransform = combatObject.transform;
        CombatHandler combat = Get<CombatHandler>(combatObject);
        Wire(combat, "inventoryController", inventory);

        // The out parameter stores each bar straight into its CombatHandler field, and the
        // returned object goes to the dialogue.
        GameObject playerHealth = HealthBar("PlayerHealth", combatTransform, 500, out combat.playerHealthBar);
        GameObject enemyHealth = HealthBar("EnemyHealth", combatTransform, 1400, out combat.enemyHealthBar);
        combat.playerHealthText = Label("PlayerHealthText", combatTransform, 300, 1000, "");
        combat.enemyHealthText = Label("EnemyHealthText", combatTransform, 1200, 1000, "");
        combat.playerDamageText = Label("PlayerDamage", combatTransform, 500, 950, "");
        combat.enemyDamageText = Label("EnemyDamage", combatTransform, 1400, 950, "");

        EndSceneTrigger end = Get<EndSceneTrigger>(combatObject);
        // The chained assignment makes each panel one object, shared by the EndSceneTrigger and
        // the CombatHandler.
        end.DefeatPanel2 = combat.fail2 = EndPanel("Fail2", combatTransform, "You failed this lesson...");
        end.DefeatPanel1 = combat.fail1 = EndPanel("Fail1", combatTransform, "You failed English...");
        end.VictoryPanel = combat.victoryLevel = EndPanel("VictoryLevel", combatTransform, "Lesson passed!");
        end.WinPanel = combat.victoryGame = EndPanel("VictoryGame", combatTransform, "You beat the lecturer! The school day is over.");

        var actionButtons = new List<GameObject>();
        // Indices 0 to 2 are player buttons at x 500, 700, 900, and 3 to 5 are enemy buttons at
        // 1100, 1300, 1500. i = 4 gives "EnemyAction2" at 1300, with idNumber 4 and Items[4], Exam
        // paper.
        for (int i = 0; i < 6; i++)
        {
            bool enemy = i >= 3;
            float x = enemy ? 1100 + (i - 3) * 200 : 500 + i * 200;
            Button button = Button((enemy ? "EnemyAction" : "PlayerAction") + (i % 3 + 1), combatTransform, x, 250);
            ActionButtonScript action = button.gameObject.AddComponent<ActionButtonScript>();
            action.inventoryController = inventory;
            action.combatHandler = combat;
            action.attackImage = new Sprite("Attack");
            action.defenceImage = new Sprite("Defence");
            action.inactiveImage = new Sprite("Inactive");
            // Each button's grid holder sits 110 px above it and is named "ActionGridHolder", so
            // all six share that name.
            GridHolder holder = Get<GridHolder>(Ui("ActionGridHolder", button.transform, x, 360, 100, 100, typeof(Image), typeof(GridHolder)));
            holder.gridPrefab = gridPrefab;
            holder.ItemPrefab = itemPrefab;
            holder.gridHolder = holder.transform;
            holder.inventoryController = inventory;
            holder.enemyGrid = enemy;
            if (enemy)
            {
                holder.idNumber = i;
                holder.enemyItemData = Items[i];
            }
            (enemy ? combat.enemyActionButtons : combat.playerActionButtons).Add(button.gameObject);
            // This list keeps build order, so actionbutton1 to actionbutton6 below are
            // PlayerAction1 to 3, then EnemyAction1 to 3.
            actionButtons.Add(button.gameObject);
        }

        LecTriger lecturer = Get<LecTriger>(Character("CharacterLec", combatTransform, 1400, typeof(LecTriger)));
        // The lecturer stands at x 1400 over the enemy bar, and the student at x 500 over the
        // player bar. Only the student gets MoveImage, set from -200 to 960.
        StuTriger student = Get<StuTriger>(Character("CharacterStu", combatTransform, 500, typeof(StuTriger), typeof(MoveImage)));
        MoveImage slide = Get<MoveImage>(student.gameObject);
        slide.imageTransform = (RectTransform)student.transform;
        slide.leftStart = -200;
        slide.leftEnd = 960;

        // EndRound and Home hang on the canvas rather than under Combat, which is why each is
        // hidden on its own at the end.
        Button endRound = Button("EndRound", canvas, 1800, 100);
        RoundEndButton roundEnd = endRound.gameObject.AddComponent<RoundEndButton>();
        roundEnd.combatHandler = combat;
        roundEnd.lecTriger = lecturer;
        roundEnd.stuTriger = student;

        Button home = Button("Home", canvas, 120, 1020);
        home.onClick.AddListener(home.gameObject.AddComponent<BackCalendar>().ListClick);

        GameObject dialogueObject = Ui("Dialogue", canvas, 960, 150, 0, 0, typeof(Animator), typeof(BattleDialogue));
        BattleDialogue dialogue = Get<BattleDialogue>(dialogueObject);
        Transform lines = dialogueObject.transform;
        dialogue.Lecture1 = Label("Lecture1", lines, 960, 150, "Lecturer: Phones away, the lesson starts now. (Space)", false).gameObject;
        dialogue.Student1 = Label("Student1", lines, 960, 150, "Student: I came prepared. (Space)", false).gameObject;
        dialogue.Lecture2 = Label("Lecture2", lines, 960, 150, "Lecturer: We will see about that. (Space)", false).gameObject;
        dialogue.Takenotes = Label("Takenotes", lines, 960, 600, "Take notes!", false).gameObject;
        dialogue.Mathtest = Label("Mathtest", lines, 960, 600, "Math test!", false).gameObject;
        dialogue.Homework = Label("Homework", lines, 960, 600, "Homework!", false).gameObject;
        dialogue.Teaching = Label("Teaching", lines, 960, 600, "Teaching!", false).gameObject;
        dialogue.healthbar1 = playerHealth;
        dialogue.healthbar2 = enemyHealth;
        dialogue.actionbutton1 = actionButtons[0];
        dialogue.actionbutton2 = actionButtons[1];
        dialogue.actionbutton3 = actionButtons[2];
        dialogue.actionbutton4 = actionButtons[3];
        dialogue.actionbutton5 = actionButtons[4];
        dialogue.actionbutton6 = actionButtons[5];
        dialogue.endroundButton = endRound.gameObject;
        // The Entry state is added with 1.5, and two named events are placed at 0.5 and 1 within
        // it.
        AnimatorState entry = Get<Animator>(dialogueObject).AddState("Entry", 1.5f);
        entry.events.Add((0.5f, "DialogueLecTrigger"));
        entry.events.Add((1f, "DialogueStuTrigger"));

        inventory.combatHandler = combatObject;
        inventory.homeButton = home.gameObject;
        inventory.endRoundButton = endRound.gameObject;
        inventory.dialogue = dialogueObject;
        // The whole fight UI, its two loose buttons and the dialogue all start inactive.
        combatObject.SetActive(false);
        endRound.gameObject.SetActive(false);
        home.gameObject.SetActive(false);
        dialogueObject.SetActive(false);
    }

    static GameObject HealthBar(string name, Transform parent, float x, out UiHealthBar bar)
    {
        // The bar and its mask have the same size and position. The mask's width is the pixel
        // figure that Look reports.
        GameObject go = Ui(name, parent, x, 1000, 300, 30, typeof(UiHealthBar));
        bar = Get<UiHealthBar>(go);
        bar.mask = Get<Image>(Ui("Mask", go.transform, x, 1000, 300, 30, typeof(Image)));
        go.SetActive(false);
        return go;
    }

    static GameObject EndPanel(string name, Transform parent, string text)
    {
        TextMeshProUGUI panel = Label(name, parent, 960, 540, text, false);
        panel.gameObject.AddComponent<PanelActivator>();
        return panel.gameObject;
    }

    static GameObject Character(string name, Transform parent, float x, params Type[] types)
    {
        // Image, SpriteRenderer, Animator and SpriteToUi come first, then the caller's extra
        // types. SpriteToUi is wired to this object's own renderer and image.
        GameObject go = Ui(name, parent, x, 700, 200, 200, new[] { typeof(Image), typeof(SpriteRenderer), typeof(Animator), typeof(SpriteToUi) }.Concat(types).ToArray());
        Get<SpriteRenderer>(go).sprite = new Sprite(name);
        SpriteToUi copy = Get<SpriteToUi>(go);
        copy.sr = Get<SpriteRenderer>(go);
        copy.image = Get<Image>(go);
        Animator animator = Get<Animator>(go);
        animator.AddState("Idle", 0);
        // Attack, Hit and Defend each get one state behaviour, created as a fresh instance for
        // every character.
        animator.AddState("Attack", 1f, "Attack", false).behaviours.Add(ScriptableObject.CreateInstance<SetStand>());
        animator.AddState("Hit", 0.5f, "Hit", false).behaviours.Add(ScriptableObject.CreateInstance<SetBeingATK>());
        animator.AddState("Defend", 0.5f, "Defend", false).behaviours.Add(ScriptableObject.CreateInstance<SetDefendStand>());
        foreach (string parameter in new[] { "Attack", "Hit", "Defend" }) animator.SetBool(parameter, true);
        return go;
    }

    static void Room()
    {
        GameObject ui = Ui("RoomUI", null, 0, 0, 0, 0, typeof(ActiveDialogue));
        ActiveDialogue talk = Get<ActiveDialogue>(ui);
        // Only Dialogue0 starts visible, and the other room lines are built hidden.
        talk.Dialogue0 = Label("Dialogue0", ui.transform, 960, 150, "Morning! Lessons start soon. (Space)").gameObject;
        talk.Dialogue1 = Label("Dialogue1", ui.transform, 960, 150, "Grab what you need for today's fights. (Space)", false).gameObject;
        talk.Dialogue2 = Label("Dialogue2", ui.transform, 960, 150, "Drag the things you want into your bag, quickly! (Space)", false).gameObject;
        talk.Dialogue3 = Label("Dialogue3", ui.transform, 960, 200, "Half the time is gone!", false).gameObject;
        talk.Dialogue4 = Label("Dialogue4", ui.transform, 960, 150, "Time is up, off to the timetable!", false).gameObject;
        talk.DialogueBack = Label("DialogueBack", ui.transform, 960, 150, "Back in the room: grab anything you forgot. (Space)", false).gameObject;
        talk.Timer = Ui("Timer", ui.transform, 1800, 1000, 120, 40, typeof(Text));
        talk.Timer.SetActive(false);
        talk.textBox = Get<Text>(talk.Timer);
        talk.clockBackground = Get<Image>(Ui("Clock", ui.transform, 1800, 900, 100, 100, typeof(Image)));
        // The room uses 30 and 15 for its start and middle times and 3 for its dialogue time, and
        // its next scene is "Calendar".
        talk.timeStart = 30;
        talk.timeMid = 15;
        talk.Dialoguetime = 3;
        talk.Scenename = "Calendar";

        talk.pickable = New("Pickable", null);
        // Three pickables are placed at x -1.5, 0 and 1.5, z = -3, under a parent that starts
        // inactive. Each idNumber matches its index in Items.
        for (int i = 0; i < 3; i++)
        {
            GameObject thing = Box(Items[i].name, talk.pickable.transform, new Vector3(-1.5f + 1.5f * i, 0, -3), new Vector3(0.5f, 0.5f, 0.5f),
                typeof(Rigidbody), typeof(MeshRenderer), typeof(Disappear));
            // Enough drag that the throw on spawn leaves the item on the screen.
            Get<Rigidbody>(thing).drag = 10;
            Disappear pick = Get<Disappear>(thing);
            pick.Itemname = Items[i].name;
            pick.idNumber = i;
            pick.meshRenderer = Get<MeshRenderer>(thing);
            pick.focusColor = new Color(1, 1, 0);
        }
        talk.pickable.SetActive(false);

        // The door trigger stands at z = 8, straight ahead of the player's start at z = -8, and
        // leads to "Calendar".
        ScenesTransition door = Get<ScenesTransition>(Box("Door", null, new Vector3(0, 0, 8), new Vector3(2, 3, 0.5f), typeof(MeshRenderer), typeof(ScenesTransition)));
        door.GetComponent<BoxCollider>().isTrigger = true;
        door.Itemname = "Door to the timetable";
        door.Scenename = "Calendar";
        door.meshRenderer = Get<MeshRenderer>(door.gameObject);
        door.focusColor = new Color(1, 0, 0);

        GameObject remind = Label("LectureRemind", ui.transform, 960, 540, "Lessons are this way, not out there!", false).gameObject;
        // The two side walls at x = -7 and 7 are 30 long, are triggers, and share the one reminder
        // label.
        foreach (float x in new[] { -7f, 7f })
        {
            GameObject wall = Box(x < 0 ? "LeftWall" : "RightWall", null, new Vector3(x, 0, 0), new Vector3(1, 4, 30), typeof(Schoollimite));
            wall.GetComponent<BoxCollider>().isTrigger = true;
            Get<Schoollimite>(wall).LectureRemind = remind;
        }
    }

    static void Calendar()
    {
        GameObject ui = Ui("CalendarUI", null, 0, 0, 0, 0, typeof(CalenderControl), typeof(OpenCalender), typeof(CountDownClock));
        CalenderControl control = Get<CalenderControl>(ui);
        GameObject calender = Ui("Calender", ui.transform, 960, 540, 800, 600, typeof(Image), typeof(Animator));
        Animator slide = Get<Animator>(calender);
        slide.AddState("Hidden", 0);
        // "OnScreen" is added with an infinite length, while "Hidden" has 0.
        slide.AddState("OnScreen", float.PositiveInfinity, "OnScreen", true);
        Get<OpenCalender>(ui).Calender = calender;
        Button("Timetable", ui.transform, 120, 1020, Get<OpenCalender>(ui).OpenCal);

        // The four lesson buttons are 180 px apart, from x 700 to 1240 at y 540, in the calendar
        // panel.
        control.Math = Lesson(calender.transform, "Math", 700, control.onMath);
        control.PE = Lesson(calender.transform, "PE", 880, control.onPE);
        control.LunchBreak = Lesson(calender.transform, "LunchBreak", 1060, control.onLunch);
        control.English = Lesson(calender.transform, "English", 1240, control.onEnglish);

        Button back = Button("BackToRoom", ui.transform, 120, 100);
        Scenesbutten toRoom = back.gameObject.AddComponent<Scenesbutten>();
        toRoom.Scenename = "Room";
        back.onClick.AddListener(toRoom.ListClick);

        CountDownClock clock = Get<CountDownClock>(ui);
        clock.clockBackground = Get<Image>(Ui("ClockDial", ui.transform, 1800, 950, 150, 150, typeof(Image)));
        clock.currentTime = Ui("ClockHand", ui.transform, 1800, 950, 10, 70, typeof(Image));
        // The clock dial and hand share one centre, and gameTime is 11.
        clock.gameTime = 11;
    }

    static Button Lesson(Transform parent, string scene, float x, UnityAction handler)
    {
        // The scene name doubles as the button's name and caption. Clicking runs ListClick first
        // and then the CalenderControl handler.
        Button button = Button(scene, parent, x, 540);
        CalenderButton lesson = button.gameObject.AddComponent<CalenderButton>();
        lesson.Scenename = scene;
        button.onClick.AddListener(lesson.ListClick);
        button.onClick.AddListener(handler);
        return button;
    }

    static void LunchBreak()
    {
        // The lunch box sits at the origin, and its obj field is the lunch prefab built in
        // Prefabs.
        LookAtCamera lunch = Get<LookAtCamera>(Box("Lunch", null, Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), typeof(MeshRenderer), typeof(LookAtCamera)));
        lunch.obj = lunchPrefab;

        GameObject ui = Ui("LunchUI", null, 0, 0, 0, 0, typeof(Countdown), typeof(DropdownSample));
        Get<Countdown>(ui).textBox = Get<Text>(Ui("Countdown", ui.transform, 1800, 1000, 120, 40, typeof(Text)));
        DropdownSample sample = Get<DropdownSample>(ui);
        // The label and the first dropdown reach DropdownSample only through private fields.
        Wire(sample, "text", Label("Selection", ui.transform, 300, 300, ""));
        Wire(sample, "dropdownWithoutPlaceholder", Get<TMP_Dropdown>(Ui("DropdownA", ui.transform, 300, 400, 200, 30, typeof(TMP_Dropdown))));
        TMP_Dropdown withPlaceholder = Get<TMP_Dropdown>(Ui("DropdownB", ui.transform, 300, 360, 200, 30, typeof(TMP_Dropdown)));
        // A dropdown with a placeholder starts with nothing chosen.
        withPlaceholder.value = -1;
        Wire(sample, "dropdownWithPlaceholder", withPlaceholder);
        Button("Submit", ui.transform, 300, 200, sample.OnButtonClick);

        // Each slot uses its own Image as the picture it shows. The action slot starts holding
        // Items[2], the Calculator.
        ItemSlot slot = Get<ItemSlot>(Ui("ItemSlot", ui.transform, 1600, 200, 64, 64, typeof(Image), typeof(ItemSlot)));
        slot.itemIconImage = Get<Image>(slot.gameObject);
        ActionSlot action = Get<ActionSlot>(Ui("ActionSlot", ui.transform, 1700, 200, 64, 64, typeof(Image), typeof(ActionSlot)));
        action.itemImage = Get<Image>(action.gameObject);
        action.itemData = Items[2];
    }

    /// <summary>
    /// Each lesson scene is a single full-screen image that takes no pointer hits.
    /// </summary>
    static void Lesson(string lesson) => Ui(lesson + " classroom", null, 960, 540, 1920, 1080, typeof(Image)).GetComponent<Image>().raycastTarget = false;
}
