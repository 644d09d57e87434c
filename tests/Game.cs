using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: a fresh start, then commands typed as a player would.
/// Everything the game prints is kept in Output.
/// </summary>
static class Game
{
    public static StringWriter Output;

    public static void Start(int seed = 1)
    {
        Output = new StringWriter();
        System.Console.SetOut(Output);
        UnityEngine.Random.InitState(seed);
        // A new process would start the game's static lists empty.
        foreach (FieldInfo f in typeof(ActionButtonScript).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) ((IList)f.GetValue(null)).Clear();
        Program.Start();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    public static string Look()
    {
        int from = Output.GetStringBuilder().Length;
        Program.Run("look");
        return Output.ToString().Substring(from);
    }

    public static string Printed(int from) => Output.ToString().Substring(from);
    public static int Mark => Output.GetStringBuilder().Length;

    public static GameObject Object(string name) => GameObject.Find(name);
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static string Text(string name) => GameObject.Find(name).GetComponent<TMPro.TMP_Text>().text.Trim();
    public static InventoryController Inventory => Camera.main.GetComponent<InventoryController>();
    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    /// <summary>Moves the pointer onto a world object, as the main camera sees it.</summary>
    public static void Point(string name)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
        Do($"mouse {p.x} {p.y}");
    }

    /// <summary>Moves the pointer to the middle of a w x h footprint whose top-left tile is (x, y).</summary>
    public static void PointTile(Transform grid, int x, int y, int w = 1, int h = 1) =>
        Do($"mouse {grid.position.x + 32 * x + 16 * w} {grid.position.y - 32 * y - 16 * h}");

    public static Transform Bag => GameObject.Find("InventoryGrid").transform;

    /// <summary>Into the room, through the morning talk, until the items have settled.</summary>
    public static void ToItems() => Do("click Start", "wait 1.5", "key Space", "key Space", "key Space", "wait 2");

    /// <summary>Drags a room item into the hand.</summary>
    public static void Pick(string item)
    {
        Point(item);
        Do("down", "wait 0.1", "up");
        Assert.Equal(item, Inventory.selectedItem.itemData.name);
    }

    /// <summary>A player's click: the button stays down for several frames.</summary>
    public static void Click(string hold = "0.1") => Do("down", "wait " + hold, "up");

    /// <summary>Picks the room's items into the bag's top row, then clicks the door to the timetable.</summary>
    public static void ToCalendar(params string[] items)
    {
        ToItems();
        int x = 0;
        foreach (string item in items)
        {
            Pick(item);
            InventoryItem carried = Inventory.selectedItem;
            PointTile(Bag, x, 0, carried.WIDTH, carried.HEIGHT);
            Click();
            x += carried.WIDTH;
        }
        Point("Door");
        Click();
        Assert.Equal("Calendar", Scene);
    }

    /// <summary>Through the lecturer's talk until the fight's buttons show.</summary>
    public static void ThroughTalk() => Do("wait 6", "key Space", "key Space", "key Space");

    public static Transform Holder(string button) => GameObject.Find(button).transform.Find("ActionGridHolder");

    /// <summary>Carries the item on the bag's tile (x, 0) onto a player action button's slot.</summary>
    public static void Equip(int bagX, string button)
    {
        PointTile(Bag, bagX, 0);
        Click();
        Transform holder = Holder(button);
        Do($"mouse {holder.position.x} {holder.position.y}");
        InventoryItem carried = Inventory.selectedItem;
        PointTile(holder.Find("Grid(Clone)"), 0, 0, carried.WIDTH, carried.HEIGHT);
        Click();
        Assert.Null(Inventory.selectedItem);
    }

    public static void NoErrors() => Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors.Select(e => e.ToString())));
}
