// The example host: does the Unity player's part. It loads a scene, runs the frame loop, takes one
// typed command a line from standard input and then prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line);
            Console.WriteLine(Screen());
        }
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "menu":
            case "game":
                Engine.UnloadScene();
                if (words[0] == "menu") Scenes.Menu(); else Scenes.Game();
                break;
            case "click":
                // Pressed in the frame's input turn, after Start, as Unity's event system does.
                Engine.Frame(() =>
                {
                    var button = Find(argument) == null ? null : Find(argument).GetComponent<Button>();
                    if (button == null) Console.WriteLine("No button " + argument + " on the screen");
                    else button.onClick.Invoke();
                });
                return;
            case "look":
                if (Find(argument) == null) Console.WriteLine("No " + argument + " in the scene");
                else Look(Find(argument));
                break;
            case "wait":
                Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                return;
            default:
                Console.WriteLine("Commands: menu, game, click NAME, look NAME, wait SECONDS");
                return;
        }
        Engine.Frame();
    }

    // Runs frames for that many seconds of real time; game time stands still while paused.
    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++) Engine.Frame();
    }

    // Turns the player to face the object.
    public static void Look(GameObject target)
    {
        Transform player = UnityEngine.Object.FindObjectOfType<PlayerController>().transform;
        player.rotation = Quaternion.LookRotation(target.transform.position - player.position);
    }

    public static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public static string Screen()
    {
        if (Find("Menu") != null)
        {
            var stars = Find("RatePanel") == null ? "" : " | Rate panel: " + string.Concat(Enumerable.Range(1, 5).Select(i => Find("StarOn" + i) != null ? "*" : "-"));
            return "[Menu]" + (Find("LoadingPanel") != null ? " Loading..." : "") + stars;
        }
        if (Find("Game") == null) return "";
        Func<string, string> text = name => Find(name).GetComponent<Text>().text;
        Func<string, string> open = name => Find(name).GetComponent<Animator>().state == "Open" ? "open" : "closed";
        Text timer = Find("OrderTimer").GetComponent<Text>();
        string screen = "[Game] Money: " + text("Money") + " | Mood: " + Find("Mood").GetComponent<Image>().sprite.name
            + (timer.text == "" ? "" : " | " + timer.text + (timer.color.Equals(Color.red) ? " (red)" : ""))
            + "\n  Order panel " + open("OrderPanel") + ": " + string.Join(" ", Enumerable.Range(0, Find("ContainerPanel").transform.childCount).Select(Find("ContainerPanel").transform.GetChild)
                .Select(t => t.GetComponent<Image>().sprite == null ? "|" : t.GetComponent<Image>().sprite.name))
            + "\n  Help panel " + open("HelpPanel") + ": " + text("HelpText") + " [" + Find("HelpImage").GetComponent<Image>().sprite.name + "]"
            + "\n  Buttons: " + string.Join(" ", new[] { "ShowOrder", "Help", "Hand", "Use" }.Where(b => Find(b) != null));
        Transform hand = Find("PlayerHand").transform;
        var sight = Engine.objects.FirstOrDefault(o => (o.name == "GlowRight" || o.name == "GlowWrong") && o.activeInHierarchy);
        screen += "\n  Hand: " + (hand.childCount > 0 ? hand.GetChild(0).name : "empty")
            + " | In sight: " + (sight == null ? "nothing" : sight.transform.parent.name + (sight.name == "GlowRight" ? " (glows right)" : " (glows wrong)"));
        foreach (var floating in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<FloatingText>()).Where(f => f != null))
        {
            screen += "\n  Floating text: " + floating.GetComponentInChildren<Text>().text + (floating.GetComponentInChildren<Text>().color.Equals(Color.red) ? " (red)" : " (green)");
        }
        return screen + (Find("LosePanel") != null ? "\n  LOSE PANEL" : "");
    }
}
