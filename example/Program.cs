/*
 * Reads commands from standard input one line at a time and runs each through Run, which drives
 * the Engine with key, mouse and frame steps or reaches into the scene with GameObject.Find and
 * reflection. Start has to run before any command, because it resets the Engine, registers the
 * scene builders and loads the Main menu. A command that throws is reported and skipped, and
 * reading goes on. Look prints one line per visible element so a player's view can be followed as
 * text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game on the Main menu and plays it from commands typed on standard input, a frame at
/// a time at 60 frames a second. See the README for the commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        bool more = true;
        // The loop ends on a "quit" command (Run returns false), when the Engine asks to quit, or
        // at the end of input, where ReadLine returns null.
        while (more && !Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // A malformed command, such as "wait" with no number, throws out of Run and prints
            // "cannot do". Any frames that command already ran are not undone.
            try { more = Run(line); }
            catch (Exception) { Console.WriteLine("cannot do: " + line); }
        }
    }

    public static void Start()
    {
        // Register clears the cached prefabs and rebuilds the item list, so calling Start again
        // rebuilds the Main menu from scratch.
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Main menu");
        // The first frame loads the scene, the second runs its Start calls.
        Engine.Frame();
        Engine.Frame();
    }

    static void Frames(float seconds)
    {
        // Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames, and 0.005
        // seconds rounds to 0 frames, so nothing runs.
        for (int i = (int)Math.Round(seconds * 60); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on any machine locale. Text that is not a
    /// number throws, and Main catches it.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>Runs one command; false when the game is to stop.</summary>
    public static bool Run(string line)
    {
        // Repeated spaces give no empty words, so a name with double spaces is rejoined with
        // single spaces before it is looked up.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string rest = string.Join(" ", words.Skip(1));
        // Only "down" and "up" use this: a second word of "right" gives button 1, and anything
        // else gives 0.
        int button = words.Length > 1 && words[1] == "right" ? 1 : 0;
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                Frames(Number(words[1]));
                break;
            case "key":
            case "hold":
                // The key name is matched without regard to case. "key" holds it for 1/60 s, which
                // is exactly one frame; "hold" takes its seconds from the third word.
                var key = Enum.Parse<KeyCode>(words[1], true);
                Engine.Press(key);
                Frames(words[0] == "hold" ? Number(words[2]) : 1f / 60);
                Engine.Release(key);
                break;
            case "mouse":
                Engine.MoveMouse(Number(words[1]), Number(words[2]));
                Engine.Frame();
                break;
            case "down":
            case "up":
                // The button is set, then one frame runs so the game sees the change.
                Engine.SetMouseButton(button, words[0] == "down");
                Engine.Frame();
                break;
            case "click":
                Button target = Find(rest)?.GetComponent<Button>();
                // A missing or non-interactable button is only reported. A frame still runs either
                // way.
                if (target == null || !target.interactable) Console.WriteLine("no clickable button " + rest);
                else target.onClick.Invoke();
                Engine.Frame();
                break;
            case "slide":
            case "pick":
                // The last word is the value and the words between are the object's name, so
                // "slide Volume 0.5" finds "Volume" and sets 0.5. A missing object throws here.
                GameObject control = Find(string.Join(" ", words.Skip(1).SkipLast(1)));
                if (words[0] == "slide") control.GetComponent<Slider>().value = Number(words[^1]);
                else control.GetComponent<TMP_Dropdown>().value = int.Parse(words[^1]);
                Engine.Frame();
                break;
            case "call":
                Call(words.Skip(1).ToArray());
                Engine.Frame();
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        // A command that succeeded still stops the game if the Engine asked to quit during its
        // frames.
        return !Engine.QuitRequested;
    }

    static GameObject Find(string name) => GameObject.Find(name);

    // call NAME METHOD [INT]: stands in for an event that the scene would wire. An int picks an
    // item asset where the method takes an ItemData.
    static void Call(string[] words)
    {
        // A trailing word that parses as an int is taken as the argument. "call Menu SceneChange"
        // has none, so the method is SceneChange and the object is Menu.
        bool hasNumber = int.TryParse(words[^1], out int number);
        string method = words[hasNumber ? ^2 : ^1];
        GameObject target = Find(string.Join(" ", words.SkipLast(hasNumber ? 2 : 1)));
        // Every component on the object is searched in order, and the first public method with
        // that name and 0 or 1 parameters wins. A missing object gives an empty array and so
        // nothing to call.
        var (component, m) = (target == null ? new Component[0] : target.GetComponents<Component>())
            .SelectMany(c => c.GetType().GetMethods().Where(m => m.Name == method && m.GetParameters().Length == (hasNumber ? 1 : 0)).Select(m => (c, m)))
            .FirstOrDefault();
        if (m == null) { Console.WriteLine("nothing to call: " + string.Join(" ", words)); return; }
        // An int parameter receives the number itself. Any other parameter type receives
        // Scenes.Items[number], and an index outside 0 to 5 throws.
        object[] args = hasNumber ? new object[] { m.GetParameters()[0].ParameterType == typeof(int) ? number : Scenes.Items[number] } : new object[0];
        m.Invoke(component, args);
    }

    /// <summary>
    /// The root's name is left out. InventoryGrid under Canvas under "remain present" gives
    /// "Canvas/InventoryGrid", and an object with no parent gives just its own name.
    /// </summary>
    static string Path(Transform t) => t.parent == null || t.parent.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    /// <summary>What a player would see on the screen now.</summary>
    static void Look()
    {
        void Show(string title, System.Collections.Generic.IEnumerable<string> lines)
        {
            foreach (string text in lines) Console.WriteLine(title + ": " + text);
        }
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // Enabled TMP texts with an empty string are skipped, and the rest are printed trimmed.
        Show("text", Engine.Active<TMP_Text>().Where(t => t.enabled && t.text != "").Select(t => t.name + " = " + t.text.Trim()));
        Show("text", Engine.Active<Text>().Where(t => t.enabled).Select(t => t.name + " = " + t.text));
        Show("button", Engine.Active<Button>().Select(b => b.name + (b.interactable ? "" : " (locked)")));
        // Only images filled below 1 are listed, so plain full images add no lines.
        Show("fill", Engine.Active<Image>().Where(i => i.enabled && i.fillAmount < 1).Select(i => i.name + " " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + " " + i.color));
        // A bar's width is read from its mask's sizeDelta and rounded to whole pixels.
        Show("bar", Engine.Active<UiHealthBar>().Select(b => b.name + " " + b.mask.rectTransform.sizeDelta.x.ToString("0", CultureInfo.InvariantCulture) + " px"));
        Show("slider", Engine.Active<Slider>().Select(s => s.name + " " + s.value.ToString(CultureInfo.InvariantCulture)));
        Show("animator", Engine.Active<Animator>().Select(a => a.name + " " + a.CurrentState));
        Show("playing", Engine.Active<AudioSource>().Where(a => a.isPlaying).Select(a => a.name + " at volume " + a.volume.ToString(CultureInfo.InvariantCulture)));
        Show("label", Engine.Labels);
        Camera camera = Camera.main;
        if (camera != null)
        {
            // Only colliders whose screen point has z > 0, meaning in front of the camera, are
            // printed, at their screen pixel position.
            Show("collider", Engine.Active<Collider>().Select(c => (c, p: camera.WorldToScreenPoint(c.transform.position)))
                .Where(x => x.p.z > 0).Select(x => x.c.name + " at " + (Vector2)x.p));
        }
        Show("grid", Engine.Active<ItemGrid>().Select(g => Path(g.transform) + " at " + (Vector2)g.transform.position + " " + g.gridSizeWidth + "x" + g.gridSizeHeight));
        InventoryItem carried = camera == null ? null : camera.GetComponent<InventoryController>().selectedItem;
        // Items with no ItemData are skipped. The carried item shows its position, and every other
        // item shows its grid's path and tile.
        Show("item", Engine.Active<InventoryItem>().Where(i => i.itemData != null).Select(i => i.itemData.name + (i == carried
            ? " carried at " + (Vector2)i.transform.position
            : " on " + Path(i.transform.parent) + " at tile (" + i.onGridPositionX + ", " + i.onGridPositionY + ")") + (i.rotated ? ", rotated" : "")));
        // The Highlighter line is printed only when an object of that name is found.
        Show("highlight", new[] { GameObject.Find("Highlighter") }.Where(g => g != null).Select(g => "on " + Path(g.transform.parent) + " at " + (Vector2)g.transform.position + " size " + ((RectTransform)g.transform).sizeDelta));
    }
}
