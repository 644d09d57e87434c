/*
 * Drives the game through scripted input and checks its rules. Each test starts fresh with Start,
 * steps through menus, grid and combat with Do, Click and the other static Game helpers, reads UI
 * text, button states and item positions back, and ends by calling NoErrors. Scene changes are
 * checked through which panels are shown and the Scene name after waits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Game;
using State = ActionButtonScript.ButtonState;

/// <summary>The rules the jobs rest on: grid placement, damage and health, the lecturer's pick,
/// the action buttons' limits, each lesson's end and the settings pause.</summary>
public class RuleTests
{
    static State StateOf(string button) => Find<ActionButtonScript>(button).currentState;

    /// <summary>
    /// Walks from the button's holder down to the placed grid item and returns its data, so a
    /// button with no equipped item throws here instead of reading as zero damage.
    /// </summary>
    static ItemData ItemOn(string button) => Holder(button).Find("Grid(Clone)").Find("Item(Clone)").GetComponent<InventoryItem>().itemData;

    /// <summary>
    /// The lecturer's three buttons, read each round to find which one attacks and with what item.
    /// </summary>
    static IEnumerable<string> Enemy => new[] { "EnemyAction1", "EnemyAction2", "EnemyAction3" };


    [Fact]
    public void GridRefusesOutsideOrOverTwoItemsAndPlacesOnTheTileUnderThePointer()
    {
        Start();
        ToItems();
        Pick("Calculator");
        // The pointer at 120, 350 must put the calculator's corner on tile (1, 2); the later
        // Textbook checks rely on it sitting there.
        Do($"mouse {80 + 40} {420 - 70}");
        Click();
        InventoryItem calculator = Bag.GetComponentInChildren<InventoryItem>();
        Assert.Equal((1, 2), (calculator.onGridPositionX, calculator.onGridPositionY));

        Pick("Ruler");
        // Upright, the 1x2 ruler at row 3 runs past the last row, so the click keeps it in hand;
        // rotated to 2x1 it fits on the same tile.
        PointTile(Bag, 0, 3, 1, 2);
        Click();
        Assert.Equal("Ruler", Inventory.selectedItem.itemData.name);
        Do("key R");
        Assert.Equal((2, 1, 90f), (Inventory.selectedItem.WIDTH, Inventory.selectedItem.HEIGHT, MathF.Round(Inventory.selectedItem.transform.eulerAngles.z)));
        PointTile(Bag, 0, 3, 2, 1);
        Click();
        Assert.Null(Inventory.selectedItem);

        Pick("Textbook");
        // Column 7 leaves no second column for the 2x2 textbook, and at (0, 2) it would cover both
        // the calculator and the ruler, so both clicks keep it in hand. At (1, 1) it overlaps only
        // the calculator, which is swapped into the hand.
        PointTile(Bag, 7, 0, 2, 2);
        Click();
        PointTile(Bag, 0, 2, 2, 2);
        Click();
        Assert.Equal("Textbook", Inventory.selectedItem.itemData.name);
        PointTile(Bag, 1, 1, 2, 2);
        Click();
        Assert.Equal("Calculator", Inventory.selectedItem.itemData.name);
        NoErrors();
    }

    [Fact]
    public void InsertedItemsTakeTheFirstFreeSpotUntilTheGridIsFull()
    {
        Start();
        Do("click Start", "wait 1.5");
        Inventory.IdNumber = 1;
        // With the pointer away from the grid, an insert leaves no loose item on the canvas.
        Do("mouse 960 700", "call Main Camera InsertSpecificItem");
        Assert.Null(Object("Canvas").transform.Find("Item(Clone)"));
        PointTile(Bag, 0, 0);
        // Nine inserts into room for eight: the 2x2 items fill row by row from the top left, and
        // the ninth leaves neither a selected nor a loose item.
        for (int i = 0; i < 9; i++) Do("call Main Camera InsertSpecificItem");
        var placed = Enumerable.Range(0, Bag.childCount).Select(i => Bag.GetChild(i).GetComponent<InventoryItem>()).Where(t => t != null).Select(t => (t.onGridPositionX, t.onGridPositionY));
        Assert.Equal(new[] { (0, 0), (2, 0), (4, 0), (6, 0), (0, 2), (2, 2), (4, 2), (6, 2) }, placed);
        Assert.Null(Inventory.selectedItem);
        Assert.Null(Object("Canvas").transform.Find("Item(Clone)"));
        NoErrors();
    }

    [Fact]
    public void EachRoundCostsAttackMinusDefenceNeverBelowZeroAndHealthStopsAtZero()
    {
        Start();
        ToCalendar("Ruler");
        Do("click Math");
        ThroughTalk();
        Equip(0, "PlayerAction1");
        // Two clicks take the button from Inactive through Attack to Defense, so the player deals
        // nothing and the test takes the ruler's defence as 1.
        Do("click PlayerAction1", "click PlayerAction1");
        int health = 5;
        var hits = new HashSet<int>();
        for (int round = 0; round < 8; round++)
        {
            int attack = Enemy.Where(b => StateOf(b) == State.Attack).Sum(b => ItemOn(b).damage);
            Do("click EndRound");
            // For example, an attack of 3 costs 2, while an attack of 1 or 0 costs 0 and never
            // heals.
            int hit = Math.Max(0, attack - 1);
            hits.Add(hit);
            // Rounds go on after health reaches zero, to check that it stays there.
            health = Math.Max(0, health - hit);
            Assert.Equal((hit.ToString(), health.ToString()), (Text("EnemyDamage"), Text("PlayerHealthText")));
            Assert.Equal(("0", "5"), (Text("PlayerDamage"), Text("EnemyHealthText")));
        }
        Assert.Contains(0, hits);
        Assert.Equal(0, health);
        Assert.Equal(0, Find<UiHealthBar>("PlayerHealth").mask.rectTransform.sizeDelta.x);
        Assert.True(Shown("Fail2"));
        NoErrors();
    }

    [Fact]
    public void LecturerPicksOneAttackByItemWeight()
    {
        Start(7);
        ToCalendar();
        Do("click Math");
        ThroughTalk();
        var attacks = new Dictionary<string, int> { ["Chalk"] = 0, ["Exam paper"] = 0, ["Red pen"] = 0 };
        for (int round = 0; round < 60; round++)
        {
            // Assert.Single fails if no button, or more than one, attacks in a round.
            string attacker = Assert.Single(Enemy, b => StateOf(b) == State.Attack);
            Assert.True(Enemy.Count(b => StateOf(b) == State.Defense) <= 1);
            attacks[ItemOn(attacker).name]++;
            Do("click EndRound");
        }
        // Only the order of the counts is checked, with Chalk still above zero. The message lists
        // the counts on failure.
        Assert.True(attacks["Exam paper"] > attacks["Red pen"] && attacks["Red pen"] > attacks["Chalk"] && attacks["Chalk"] > 0, string.Join(", ", attacks));
        NoErrors();
    }

    [Fact]
    public void PlayerButtonsKeepOneAttackerAndOneDefender()
    {
        Start();
        ToCalendar();
        Do("click Math");
        ThroughTalk();
        State[] States() => new[] { "PlayerAction1", "PlayerAction2", "PlayerAction3" }.Select(StateOf).ToArray();
        // Clicking an inactive button makes it the attacker and clears the old one; clicking the
        // attacker makes it the defender.
        Do("click PlayerAction1", "click PlayerAction2");
        Assert.Equal(new[] { State.Inactive, State.Attack, State.Inactive }, States());
        Do("click PlayerAction2", "click PlayerAction3");
        Assert.Equal(new[] { State.Inactive, State.Defense, State.Attack }, States());
        // A new defender clears the old one, and clicking a defender turns it back into the
        // attacker, not inactive.
        Do("click PlayerAction3");
        Assert.Equal(new[] { State.Inactive, State.Inactive, State.Defense }, States());
        Do("click PlayerAction3");
        Assert.Equal(new[] { State.Inactive, State.Inactive, State.Attack }, States());
        NoErrors();
    }

    [Fact]
    public void EachLessonEndsOnItsOwnScreen()
    {
        var panels = new[] { "Fail1", "Fail2", "VictoryLevel", "VictoryGame" };
        // English on day 3 ends the game on a win and shows Fail1 on a loss. PE on day 1 shows
        // VictoryLevel on a win or Fail2 on a loss.
        foreach (var (lesson, day, win, panel) in new[] { ("English", 3, false, "Fail1"), ("English", 3, true, "VictoryGame"), ("PE", 1, true, "VictoryLevel"), ("PE", 1, false, "Fail2") })
        {
            Start();
            Find<GameManager>("GameManager").Calendar = day;
            ToCalendar(win ? new[] { "Calculator", "Textbook" } : new string[0]);
            Do($"click {lesson}");
            ThroughTalk();
            if (win)
            {
                Equip(0, "PlayerAction1");
                Equip(1, "PlayerAction2");
                Do("click PlayerAction2", "click PlayerAction2", "click PlayerAction1");
            }
            // Up to five rounds, stopping once either side's health reads zero.
            for (int round = 0; round < 5 && Text("PlayerHealthText") != "0" && Text("EnemyHealthText") != "0"; round++) Do("click EndRound");
            Assert.Equal(win ? "0" : "5", Text("EnemyHealthText"));
            Assert.Equal(panels.Where(p => p == panel), panels.Where(Shown));
            Do("wait 3.1");
            // Only a level victory goes back to the calendar after the delay; the other endings
            // stay in the lesson's scene.
            Assert.Equal(panel == "VictoryLevel" ? "Calendar" : lesson, Scene);
        }
        // Calling both panel methods in turn leaves only VictoryGame shown, so the win call also
        // clears the defeat panel.
        Do("call Combat ShowDefeatPanel1", "call Combat ShowWinPanel");
        Assert.Equal(new[] { "VictoryGame" }, panels.Where(Shown));
        NoErrors();
    }

    [Fact]
    public void OpenSettingsStopTheClockAndDelayedLoads()
    {
        Start();
        // Escape opens settings, which holds the delayed load that Start begins, so two seconds
        // later the main menu is still current; closing settings lets the load finish.
        Do("click Start", "key Escape", "wait 2");
        Assert.Equal("Main menu", Scene);
        Do("key Escape", "wait 1");
        Assert.Equal("Room", Scene);
        // With settings open, the timer text must not change for five seconds, and it must change
        // within a second of closing them.
        Do("key Space", "key Space", "key Space", "wait 1", "key Escape");
        string left = Find<UnityEngine.UI.Text>("Timer").text;
        Do("wait 5");
        Assert.Equal(left, Find<UnityEngine.UI.Text>("Timer").text);
        Do("key Escape", "wait 1");
        Assert.NotEqual(left, Find<UnityEngine.UI.Text>("Timer").text);
        NoErrors();
    }
}
