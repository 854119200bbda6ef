// Example host: reads typed commands, one a line, and carries them out through the engine
// stand-in's input and frame loop at 60 frames a second.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Execute(line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("cannot read: " + line); }
        }
    }

    public static void Execute(string line)
    {
        line = line.Trim();
        if (line == "" || line.StartsWith("#")) return;
        Console.WriteLine("> " + line);
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "scene":
                Scenes.Load(rest);
                return;
            case "wait":
                Frames(float.Parse(rest));
                return;
            case "press":
                Input.buttonsDown.Add(rest);
                break;
            case "key":
                if (!Enum.TryParse(rest, out KeyCode key)) { Console.WriteLine("no key named " + rest); return; }
                Input.keysDown.Add(key);
                break;
            case "move":
                Input.horizontal = float.Parse(words[1]);
                Input.vertical = float.Parse(words[2]);
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "fire":
                Input.mouseHeld = true;
                Frames(float.Parse(rest));
                Input.mouseHeld = false;
                return;
            case "click":
                Input.mouseClicked = true;
                break;
            case "hover":
                Engine.mouseOver = rest == "" ? null : Find(rest);
                if (rest != "" && Engine.mouseOver == null) return;
                break;
            case "touch":
            case "leave":
                GameObject a = Find(words[1]), b = Find(words[2]);
                if (a == null || b == null) return;
                string message = words[0] == "touch" ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                a.SendMessage(message, b.GetComponent<Collider2D>());
                b.SendMessage(message, a.GetComponent<Collider2D>());
                break;
            case "call":
            case "set":
                GameObject target = Find(string.Join(" ", words.Skip(1).SkipLast(1)));
                if (target == null) return;
                if (words[0] == "call") target.SendMessage(words.Last());
                else SetWidget(target, float.Parse(words.Last()));
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return;
        }
        Engine.Frame();
    }

    static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.step); i++)
            Engine.Frame();
    }

    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null) Console.WriteLine("no object named " + name);
        return found;
    }

    /// A slider's value, a toggle's 0 or 1, a dropdown's index; then the method the scene wires to it.
    static void SetWidget(GameObject widget, float value)
    {
        Component changed = null;
        if (widget.GetComponent<Slider>() is Slider slider && slider) { slider.value = value; changed = slider; }
        if (widget.GetComponent<Toggle>() is Toggle toggle && toggle) { toggle.isOn = value != 0f; changed = toggle; }
        if (widget.GetComponent<Dropdown>() is Dropdown dropdown && dropdown) { dropdown.value = (int)value; changed = dropdown; }
        if (changed == null) Console.WriteLine(widget.name + " is no widget");
        else if (Scenes.onChange.TryGetValue(changed, out var wired)) wired.target.SendMessage(wired.method);
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (Transform root in Resources.FindObjectsOfTypeAll<Transform>().Where(t => t.parent == null && t.gameObject.activeSelf))
            ShowTree(root, "  ");
        SoundManager sound = SoundManager.instance;
        if (sound != null)
            Console.WriteLine("playing: " + string.Join(", ", sound.sounds.Where(s => s.source != null && s.source.isPlaying).Select(s => s.name + " " + s.source.volume)));
        PlayerController player = PlayerController.instance;
        if (player != null)
            Console.WriteLine("health " + player.currentHealth + "/" + player.maxHealth + ", weapon " + player.getPlayerWeapon() + ", coins " + LevelManager.instance.currentCoins);
    }

    static void ShowTree(Transform t, string indent)
    {
        string shows = t.GetComponent<Text>()?.text.Replace("\n", " / ")
            ?? t.GetComponent<SpriteRenderer>()?.sprite.name
            ?? t.GetComponent<Slider>()?.value.ToString()
            ?? t.GetComponent<Toggle>()?.isOn.ToString()
            ?? t.GetComponent<Dropdown>()?.shownText;
        Console.WriteLine(indent + t.name + (shows == null ? "" : ": " + shows));
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) ShowTree(child, indent + "  ");
    }
}
