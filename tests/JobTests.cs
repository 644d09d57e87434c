/*
 * Each test restarts through Game.Start, which captures console output, seeds Random with 1 and
 * empties ActionButtonScript's static lists, then types commands as a player would and checks
 * scenes, shown objects and texts. The Game helpers build on one another: ToItems plays the room
 * talk, ToCalendar picks named items into the bag's top row, left to right by width, then uses the
 * door, and ThroughTalk ends the lecturer's talk so Equip can move bag items onto action slots.
 * Split waits pin each timing between two asserts. Each test ends with NoErrors, which fails
 * listing the engine's recorded errors.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>One test for each job of the game, played through the example's scenes.</summary>
public class JobTests
{
    [Fact]
    public void MainMenuOpensSettingsStartsTheDayAndQuits()
    {
        Start();
        int mark = Mark;
        Do("click Settings");
        Assert.True(Shown("Setting"));
        Assert.False(Shown("BackToMenu"));
        Assert.Contains("[sound] Soundeffect (11) plays", Printed(mark));
        // The scene is still the menu 0.9 s after Start and the room by 1.1 s, so the load falls
        // in that window.
        Do("key Escape", "click Start", "wait 0.9");
        Assert.Equal("Main menu", Scene);
        Do("wait 0.2");
        Assert.Equal("Room", Scene);

        Start();
        Do("click Quit");
        Assert.True(Engine.QuitRequested);
        NoErrors();
    }

    [Fact]
    public void SettingsPauseSetTheVolumeGoBackToTheMenuAndExit()
    {
        Start();
        Do("click Start", "wait 1.5", "key Escape");
        Assert.True(Shown("BackToMenu"));
        Assert.Equal(0, Time.timeScale);
        // One slider move sets the volume of both the default and the battle audio sources.
        Do("slide Volume 0.25");
        Assert.Equal(0.25f, Find<AudioSource>("DefaultAudio").volume);
        Assert.Equal(0.25f, Find<AudioSource>("BattleAudio").volume);
        Do("key Escape");
        Assert.False(Shown("Setting"));
        Assert.Equal(1, Time.timeScale);

        // Leaving for the menu from the pause must put timeScale back to 1 and clear NotMainMenu,
        // with the default music playing.
        Do("key Escape", "click BackToMenu");
        Assert.Equal("Main menu", Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find<GameManager>("GameManager").NotMainMenu);
        Assert.True(Find<AudioSource>("DefaultAudio").isPlaying);
        Do("key Escape", "click Settings");
        Assert.False(Shown("BackToMenu"));
        Do("click Exit");
        Assert.True(Engine.QuitRequested);
        NoErrors();
    }

    [Fact]
    public void RoomTalkRunsTheClockThenLeavesForTheTimetable()
    {
        Start();
        Do("click Start", "wait 1.5");
        Assert.True(Shown("Dialogue0"));
        Do("key Space", "key Space");
        Assert.True(Shown("Dialogue2"));
        Assert.False(Shown("Pickable"));
        Do("key Space", "wait 10");
        Assert.True(Shown("Pickable"));
        Assert.InRange(Find<Image>("Clock").fillAmount, 0.32f, 0.35f);
        Assert.StartsWith("19.9", Find<Text>("Timer").text);
        Do("wait 5.5");
        Assert.True(Shown("Dialogue3"));
        Do("wait 3");
        Assert.False(Shown("Dialogue3"));
        // At 10 + 5.5 + 3 + 12 = 30.5 s after the third Space, Dialogue4 has ended the picking:
        // Pickable and Timer are gone, and 3 s later the timetable has loaded.
        Do("wait 12");
        Assert.True(Shown("Dialogue4"));
        Assert.False(Shown("Pickable"));
        Assert.False(Shown("Timer"));
        Do("wait 3");
        Assert.Equal("Calendar", Scene);

        // Coming back from the timetable shows DialogueBack instead of the opening talk, and one
        // Space makes items pickable again.
        Do("click BackToRoom", "wait 0.1");
        Assert.Equal("Room", Scene);
        Assert.True(Shown("DialogueBack"));
        Assert.False(Shown("Dialogue0"));
        Do("key Space");
        Assert.True(Shown("Pickable"));
        NoErrors();
    }

    [Fact]
    public void ItemsFlyOffTintOnHoverAndGoIntoTheHandUnlessSettingsAreOpen()
    {
        Start();
        ToItems();
        Assert.NotEqual(new Vector3(-1.5f, 0, -3), Object("Ruler").transform.position);
        Point("Textbook");
        Assert.Equal(new Color(1, 1, 0), Find<MeshRenderer>("Textbook").material.color);
        Assert.Contains("Textbook", Engine.Labels);

        // With the settings open a press on the Ruler leaves the hand empty; the second Escape
        // closes them again before the real pick.
        Do("key Escape");
        Point("Ruler");
        Do("down", "wait 0.1", "up", "key Escape");
        Assert.Null(Inventory.selectedItem);

        int mark = Mark;
        Pick("Ruler");
        Do("wait 0.1");
        Assert.False(Shown("Ruler"));
        Assert.Contains("[sound] Soundeffect (9) plays", Printed(mark));
        NoErrors();
    }

    [Fact]
    public void InventoryCarriesPlacesSwapsRotatesAndDiscards()
    {
        Start();
        ToItems();
        Pick("Ruler");
        Do("mouse 700 700");
        Assert.Equal(new Vector3(700, 700, 0), Inventory.selectedItem.transform.position);
        // PointTile aims at a footprint's middle: (0, 0) with 1 x 2 is 16 px right of and 32 px
        // below the bag's corner, and the Highlighter spans 32 x 64 px, the Ruler's footprint in
        // 32 px tiles.
        PointTile(Bag, 1, 0, 1, 2);
        PointTile(Bag, 0, 0, 1, 2);
        Assert.True(Shown("Highlighter"));
        Assert.Equal(new Vector2(32, 64), ((RectTransform)Object("Highlighter").transform).sizeDelta);
        // Held for ten frames, an even number: it still places once.
        Click("0.15");
        InventoryItem ruler = Bag.GetComponentInChildren<InventoryItem>();
        Assert.Null(Inventory.selectedItem);
        Assert.Equal((0, 0), (ruler.onGridPositionX, ruler.onGridPositionY));

        // The rotated Textbook is set down over the Ruler's tile, which swaps them: the Ruler
        // comes back into the hand.
        Pick("Textbook");
        Do("key R");
        Assert.True(Inventory.selectedItem.rotated);
        PointTile(Bag, 0, 0, 2, 2);
        Click();
        Assert.Same(ruler, Inventory.selectedItem);
        Do("key F");
        Assert.Null(Inventory.selectedItem);
        Assert.False(ruler.gameObject.activeSelf);

        Do("mouse 500 500");
        // Tile (0, 1) lies inside the placed Textbook, so the Highlighter takes its 64 x 64 px and
        // the click lifts it.
        PointTile(Bag, 0, 1);
        Assert.Equal(new Vector2(64, 64), ((RectTransform)Object("Highlighter").transform).sizeDelta);
        Click();
        Assert.Equal("Textbook", Inventory.selectedItem.itemData.name);
        NoErrors();
    }

    [Fact]
    public void HoveringAnItemShowsItsInfo()
    {
        Start();
        ToCalendar("Ruler", "Textbook");
        // The 1-wide Ruler went to bag x 0 and the Textbook from x 1, so tile (0, 0) shows the
        // Ruler's info and (1, 1) the Textbook's.
        PointTile(Bag, 0, 0);
        Assert.Equal("A long ruler: measures and whacks.", Text("Description"));
        Assert.Equal(("2", "1", "Math", "None"), (Text("Damage"), Text("Defence"), Text("Strong"), Text("Weak")));
        PointTile(Bag, 1, 1);
        Assert.Equal(("English", "PE"), (Text("Strong"), Text("Weak")));
        NoErrors();
    }

    [Fact]
    public void TimetableOpensOnlyTheCurrentLessonWithBattleMusic()
    {
        Start();
        ToCalendar();
        Assert.Equal(new[] { true, false, false, false }, new[] { "Math", "PE", "LunchBreak", "English" }.Select(b => Find<Button>(b).interactable));
        // The dial starts at 11 of 60 parts, about 0.183, and is compared exactly.
        Assert.Equal(11 / 60f, Find<Image>("ClockDial").fillAmount);
        Do("click Timetable");
        Assert.Equal("OnScreen", Find<Animator>("Calender").CurrentState);
        Do("click Timetable");
        Assert.Equal("Hidden", Find<Animator>("Calender").CurrentState);
        Do("wait 60");
        Assert.Equal(Color.red, Find<Image>("ClockDial").color);

        Do("click PE");
        Assert.Equal("Calendar", Scene);
        Do("click Math", "wait 0.1");
        Assert.Equal("Math", Scene);
        Assert.Equal(5, Inventory.targetSceneIndex);
        Assert.True(Find<AudioSource>("BattleAudio").isPlaying);
        Assert.False(Find<AudioSource>("DefaultAudio").isPlaying);
        Assert.True(Shown("Combat"));

        // Going Home after Math brings the default music back and unlocks PE.
        Do("click Home");
        Assert.Equal("Calendar", Scene);
        Assert.True(Find<AudioSource>("DefaultAudio").isPlaying);
        Assert.True(Find<Button>("PE").interactable);
        NoErrors();
    }

    [Fact]
    public void LecturerTalksBeforeTheFightShows()
    {
        Start();
        ToCalendar();
        // Half a second in, the fight's buttons are still hidden; Lecture1 appears after 4.9 s but
        // by 5.1 s.
        Do("click Math", "wait 0.5");
        Assert.False(Shown("PlayerAction1"));
        Do("wait 4.4");
        Assert.False(Shown("Lecture1"));
        Do("wait 0.2");
        Assert.True(Shown("Lecture1"));
        Do("key Space");
        Assert.True(Shown("Student1"));
        Do("key Space", "key Space");
        Assert.False(Shown("Lecture2"));
        Assert.All(new[] { "PlayerHealth", "EnemyHealth", "PlayerAction1", "EnemyAction3", "EndRound" }, o => Assert.True(Shown(o)));

        // Calling Dialogue's takenotes shows Takenotes 1.7 s later and hides it by 1.8 s.
        Do("call Dialogue takenotes", "wait 1.7");
        Assert.True(Shown("Takenotes"));
        Do("wait 0.1");
        Assert.False(Shown("Takenotes"));
        NoErrors();
    }

    [Fact]
    public void ActionSlotsHoldItemsAndButtonsCycleUnlessAnItemIsCarried()
    {
        Start();
        ToCalendar("Ruler", "Calculator");
        Do("click Math");
        ThroughTalk();
        Assert.Equal("Exam paper", Holder("EnemyAction2").Find("Grid(Clone)").Find("Item(Clone)").GetComponent<InventoryItem>().itemData.name);

        PointTile(Bag, 0, 0);
        Click();
        // While an item is carried the action button cannot be clicked; placing it in the 1 x 2
        // slot makes it clickable again.
        Assert.False(Find<Button>("PlayerAction1").interactable);
        Transform holder = Holder("PlayerAction1");
        Do($"mouse {holder.position.x} {holder.position.y}");
        ItemGrid slot = holder.GetComponentInChildren<ItemGrid>();
        Assert.Equal((1, 2), (slot.gridSizeWidth, slot.gridSizeHeight));
        PointTile(slot.transform, 0, 0, 1, 2);
        Click();
        Assert.True(slot.hasItems);
        Assert.True(Find<Button>("PlayerAction1").interactable);

        // Select is lazy: each click runs only when ToArray walks the sequence, right before its
        // state and label are read, so the three readings come in click order.
        var states = Enumerable.Range(0, 3).Select(_ => { Do("click PlayerAction1"); return (Find<ActionButtonScript>("PlayerAction1").currentState, Find<Button>("PlayerAction1").GetComponentInChildren<TMP_Text>().text); });
        Assert.Equal(new[] { (ActionButtonScript.ButtonState.Attack, "Attack"), (ActionButtonScript.ButtonState.Defense, "Defense"), (ActionButtonScript.ButtonState.Attack, "Attack") }, states.ToArray());

        // A swapped-out item can be carried back into the bag.
        PointTile(Bag, 1, 0);
        Click();
        // The Calculator from bag x 1 set onto the filled slot swaps out the Ruler, which then
        // fits back at bag (0, 0).
        Do($"mouse {holder.position.x} {holder.position.y}");
        PointTile(slot.transform, 0, 0);
        Click();
        Assert.Equal("Ruler", Inventory.selectedItem.itemData.name);
        PointTile(Bag, 0, 0, 1, 2);
        Click();
        Assert.Null(Inventory.selectedItem);

        // A new day's buttons are not held back by the last day's.
        Do("key Escape", "click BackToMenu", "key Escape", "click Start", "wait 1.5");
        Point("Door");
        Click();
        Do("click Math");
        ThroughTalk();
        Do("click PlayerAction1");
        Assert.Equal(ActionButtonScript.ButtonState.Attack, Find<ActionButtonScript>("PlayerAction1").currentState);
        NoErrors();
    }

    [Fact]
    public void FightRoundsHitUntilTheLecturerFallsThenTheNextLessonSkipsTheTalk()
    {
        Start();
        ToCalendar("Calculator", "Textbook");
        Do("click Math");
        ThroughTalk();
        Equip(0, "PlayerAction1");
        Equip(1, "PlayerAction2");
        // If PlayerAction2 cycles as PlayerAction1 does in the test above, two clicks leave it on
        // Defense and one leaves PlayerAction1 on Attack.
        Do("click PlayerAction2", "click PlayerAction2", "click PlayerAction1");

        int mark = Mark;
        Do("click EndRound");
        // The player keeps 5 and the enemy has 5 minus the shown damage; the enemy bar is 300 px
        // at full health, so with 3 left it is 300 * 3 / 5 = 180 px.
        Assert.Equal("5", Text("PlayerHealthText"));
        Assert.Equal(5 - int.Parse(Text("PlayerDamage")), int.Parse(Text("EnemyHealthText")));
        Assert.Equal(300 * int.Parse(Text("EnemyHealthText")) / 5f, Find<UiHealthBar>("EnemyHealth").mask.rectTransform.sizeDelta.x, 3);
        Assert.Contains("[sound] Soundeffect (5) plays", Printed(mark));
        Assert.Equal(("Attack", "Defend"), (Find<Animator>("CharacterLec").CurrentState, Find<Animator>("CharacterStu").CurrentState));
        Do("wait 3.1");
        Assert.Equal(("Hit", "Attack"), (Find<Animator>("CharacterLec").CurrentState, Find<Animator>("CharacterStu").CurrentState));
        Assert.Contains("[sound] Soundeffect (2) plays", Printed(mark));

        // Up to five more rounds, stopping as soon as the enemy shows 0, so the fight must be won
        // within six rounds in all.
        for (int round = 0; round < 5 && Text("EnemyHealthText") != "0"; round++) Do("click EndRound");
        Assert.True(Shown("VictoryLevel"));
        float slideStart = ((RectTransform)Object("CharacterStu").transform).anchoredPosition.x;
        Do("wait 1");
        Assert.True(((RectTransform)Object("CharacterStu").transform).anchoredPosition.x > slideStart);
        Do("wait 2.1");
        Assert.Equal("Calendar", Scene);

        // A second lesson starts straight in the fight: no talk, EndRound shown and the enemy back
        // at 5.
        Do("click PE", "wait 0.5");
        Assert.Equal("PE", Scene);
        Assert.True(Shown("EndRound"));
        Assert.False(Shown("Dialogue"));
        Assert.Equal("5", Text("EnemyHealthText"));
        NoErrors();
    }

    [Fact]
    public void PlayerWalksTurnsAndMeetsWallsAndDoors()
    {
        Start();
        Do("click Start", "wait 1.5");
        Transform player = Object("player").transform;
        // Holding A for 2.2 s moves the player to an x between -2 and 0 with z at -5, and shows
        // LectureRemind, which is gone 5 s later.
        Do("hold A 2.2");
        Assert.True(Shown("LectureRemind"));
        Assert.InRange(player.position.x, -2, 0);
        Assert.Equal(-5, player.position.z);
        Do("wait 5");
        Assert.False(Shown("LectureRemind"));
        Point("Door");
        Assert.Contains("Door to the timetable", Engine.Labels);

        // A right-drag of 100 px to the right turns the player 20 degrees about y; 200 px upward
        // tilts the camera to 40 degrees, and 150 px more leaves it at 40, so the tilt stops
        // there.
        Do("mouse 960 540", "down right", "mouse 1060 540", "up right");
        Assert.Equal(20, player.eulerAngles.y, 2);
        Transform view = Object("Main Camera").transform;
        Do("down right", "mouse 1060 340", "up right");
        Assert.Equal(40, view.localEulerAngles.x, 2);
        Do("down right", "mouse 1060 190", "up right");
        Assert.Equal(40, view.localEulerAngles.x, 2);

        Do("down right", "mouse 960 190", "up right", "hold W 5");
        Assert.Equal("Calendar", Scene);
        NoErrors();
    }

    [Fact]
    public void GameManagerAndKeptObjectsStaySingle()
    {
        Start();
        ToCalendar();
        Do("click Math", "wait 0.1", "click Home");
        Assert.Single(GameObject.FindGameObjectsWithTag("GameManager"));
        Assert.Single(GameObject.FindGameObjectsWithTag("remain present"));
        GameObject kept = Object("remain present");
        Do("key Escape", "click BackToMenu", "key Escape");
        Assert.Single(GameObject.FindGameObjectsWithTag("GameManager"));
        Assert.Single(GameObject.FindGameObjectsWithTag("remain present"));
        // Back at the menu there is still one of each, but the kept object is a new one.
        Assert.NotSame(kept, Object("remain present"));
        NoErrors();
    }

    [Fact]
    public void ExtrasPlayTheCgDropTheLunchAndFillTheSamples()
    {
        Start();
        Do("key H");
        Assert.Equal("CG3", Find<Animator>("CG").CurrentState);

        Do("click Start", "wait 1.5");
        // Setting Calendar to 2 lets the LunchBreak button load its scene, which at a fresh start
        // only Math can do.
        Find<GameManager>("GameManager").Calendar = 2;
        Point("Door");
        Click();
        Do("click LunchBreak", "wait 0.1");
        Assert.Equal("LunchBreak", Scene);
        Assert.Equal("60.00", Find<Text>("Countdown").text);
        Do("wait 2");
        Assert.Equal("58.00", Find<Text>("Countdown").text);
        Do("mouse 800 600");
        Vector3 lunch = Camera.main.WorldToScreenPoint(Object("Lunch").transform.position);
        // The lunch follows the pointer: its screen point rounds to (800, 600) at depth 1.
        Assert.Equal((800, 600, 1), ((int)System.MathF.Round(lunch.x), (int)System.MathF.Round(lunch.y), (int)System.MathF.Round(lunch.z)));
        Click();
        Assert.False(Shown("Lunch"));
        Assert.True(Shown("Lunch(Clone)"));

        Do("click Submit");
        Assert.Equal("Error: Please make a selection", Find<TMP_Text>("Selection").text);
        Do("pick DropdownA 2", "pick DropdownB 1", "click Submit");
        Assert.Equal("Selected values:\n2 - 1", Find<TMP_Text>("Selection").text);

        Assert.Equal("Calculator", Find<Image>("ActionSlot").sprite.name);
        Do("call ItemSlot SetItemData 1");
        Assert.Equal("Textbook", Find<Image>("ItemSlot").sprite.name);
        Do("call ItemSlot ClearItem");
        Assert.False(Find<Image>("ItemSlot").enabled);
        NoErrors();
    }
}
