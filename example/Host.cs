/*
 * Runs a scene from typed commands. Main sets the store's switches from the command line, loads
 * the first scene and passes each input line to Run. Run has Do queue input, step frames, edit an
 * object or send it a message. It then prints what changed and loads any scene the game requested
 * during the command. Load builds a scene from Scenes.All and runs one frame before its first
 * print. PrintChanges compares the scene against seen, keyed by object name or by name and
 * component type, and prints only what differs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads a scene, runs frames and takes the player's typed commands, then
/// prints what a player would see change.
/// </summary>
public static class Host
{
    const string Usage = "commands: <object> <method> [argument] | frames N | press <button> | mouse X Y [held] | touch X Y DX DY | type <object> [text] | show <object> | enable|disable <object> <component> | prefs <key> | load <scene>";
    /// <summary>
    /// What PrintChanges last recorded; it is replaced whole on each print and emptied when a scene
    /// loads.
    /// </summary>
    static Dictionary<string, string> seen = new Dictionary<string, string>();

    // scene [--restart-prefs] [--add-money N]: RestartPrefs' switches, as a designer sets them.
    public static void Main(string[] args)
    {
        Scenes.RestartPrefs = args.Contains("--restart-prefs");
        // '--add-money 500' sets Money to 500 from the argument after the switch; args[0] is
        // always read as the scene name, so the scene must come first.
        int money = Array.IndexOf(args, "--add-money");
        if (money >= 0)
            Scenes.Money = int.Parse(args[money + 1]);
        Console.WriteLine(Usage);
        Load(args.Length > 0 ? args[0] : "Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line);
        }
    }

    public static void Load(string scene)
    {
        if (!Scenes.All.ContainsKey(scene))
        {
            Console.WriteLine("no scene named " + scene);
            return;
        }
        PlayerLoop.Unload();
        // With seen empty, the print after the first frame lists every text, image and played
        // sound as new, but no plain shown or hidden state.
        seen.Clear();
        Console.WriteLine("scene " + scene);
        Scenes.All[scene]();
        PlayerLoop.Frame();
        PrintChanges();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Cleared first, so only a scene the game requests during this command is loaded after it.
        Application.requestedLevel = null;
        try
        {
            Do(line, words);
        }
        catch (Exception e)
        {
            // Script errors are logged by the engine; what lands here is a command it cannot read.
            Console.WriteLine(e.Message + "\n" + Usage);
        }
        // Printed before any load, so this command's changes in the old scene show; a requested
        // name missing from Scenes.All is ignored.
        PrintChanges();
        if (Application.requestedLevel != null && Scenes.All.ContainsKey(Application.requestedLevel))
            Load(Application.requestedLevel);
    }

    static void Do(string line, string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "load":
                Load(words[1]);
                return;
            case "frames":
                // N of zero or less runs no frame; a missing or unreadable N throws, and Run
                // prints the message and usage.
                for (int i = int.Parse(words[1]); i > 0; i--)
                    PlayerLoop.Frame();
                return;
            case "prefs":
                // A key holding no text, or an empty one, is read as an int instead.
                Console.WriteLine(words[1] + " = " + (PlayerPrefs.GetString(words[1]) != "" ? PlayerPrefs.GetString(words[1]) : PlayerPrefs.GetInt(words[1]).ToString()));
                return;
            case "press":
                Input.buttonsDown.Add(words[1]);
                return;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
                // Button 0 stays held only while each mouse command ends in 'held': 'mouse 10 20'
                // releases it.
                Input.mouseButtons[0] = words.Length > 3 && words[3] == "held";
                return;
            case "touch":
                Input.touches = new[] { new Touch { position = new Vector2(float.Parse(words[1]), float.Parse(words[2])), deltaPosition = new Vector2(float.Parse(words[3]), float.Parse(words[4])) } };
                return;
        }
        string verb = words[0];
        bool named = verb == "show" || verb == "type" || verb == "enable" || verb == "disable";
        string name = named ? words[1] : verb;
        // Only what is shown can be clicked or typed into; show finds hidden objects too.
        GameObject target = verb == "show" ? GameObject.scene.FirstOrDefault(go => go.name == name) : GameObject.Find(name);
        if (target == null)
            Console.WriteLine("no shown object named " + name);
        else if (verb == "show")
            Show(target);
        else if (verb == "type")
        {
            // Split into at most three parts so typed text keeps its spaces: 'type NameInput two
            // words' sets the text to 'two words'; no text sets it empty.
            string[] parts = line.Trim().Split(' ', 3);
            target.GetComponent<Text>().text = parts.Length > 2 ? parts[2] : "";
        }
        else if (named)
            target.GetComponents<Behaviour>().First(b => b.GetType().Name == words[2]).enabled = verb == "enable";
        else
            PlayerLoop.Frame(() => target.SendMessage(words[1], words.Length > 2 ? words[2] : null));
    }

    static void Show(GameObject target)
    {
        Console.WriteLine(target.name + ": " + (target.activeSelf ? "active" : "inactive") + ", position " + target.transform.position
            + ", rotation " + target.transform.rotation.eulerAngles + ", scale " + target.transform.localScale);
        foreach (Component component in target.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = field.GetValue(component);
                if (value is IList list)
                    value = "[" + string.Join(", ", list.Cast<object>()) + "]";
                Console.WriteLine("  " + component.GetType().Name + "." + field.Name + " = " + value);
            }
        }
    }

    // Objects shown or hidden, and the texts, images and sounds of the shown ones.
    static void PrintChanges()
    {
        var now = new Dictionary<string, string>();
        foreach (GameObject go in GameObject.scene)
        {
            now[go.name] = go.activeSelf ? "shown" : "hidden";
            // The state recorded is the object's own activeSelf, but looks are read only when the
            // object and its parents are active. So a child's text drops out under a hidden parent
            // and prints anew when it shows again.
            if (!go.activeInHierarchy)
                continue;
            foreach (Component component in go.GetComponents<Component>())
            {
                string look = Look(component);
                if (look != null)
                    now[go.name + " " + component.GetType().Name] = look;
            }
        }
        foreach (var pair in now)
        {
            // A known key prints when its value changed. A new key prints only if it is a look, so
            // an appearing object prints nothing until it is hidden or shown. Vanished keys print
            // nothing.
            if (seen.TryGetValue(pair.Key, out string old) ? old != pair.Value : !(pair.Value == "shown" || pair.Value == "hidden"))
                Console.WriteLine(pair.Key + ": " + pair.Value);
        }
        seen = now;
    }

    static string Look(Component component)
    {
        if (component is Text text)
            return text.enabled ? "\"" + text.text + "\" " + text.color : "off";
        if (component is Image image)
            return (image.sprite + " " + image.color).Trim();
        if (component is AudioSource audio && audio.played.Count > 0)
            return "played " + audio.played.Last() + " (" + audio.played.Count + ")";
        return null;
    }
}
