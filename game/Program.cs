using System;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: loads the first scene, then reads lines, each the name of a button to click. The
/// screen is printed once each newly loaded scene has started, and after every command.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (line.Trim().Length > 0 && !Click(line.Trim()))
            {
                Console.WriteLine("no button \"" + line.Trim() + "\" on this screen");
            }
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("Main_Menu");
        Run();
    }

    /// <summary>A disabled or inactive button does not click.</summary>
    public static bool Click(string name)
    {
        Button button = Engine.Enabled<Button>().FirstOrDefault(shown => shown.gameObject.name == name);
        button?.onClick.Invoke();
        if (button != null)
        {
            Run();
        }
        return button != null;
    }

    /// <summary>Game time passes in fixed frames until no scene load or delayed call waits.</summary>
    public static void Run()
    {
        int printedLoads = Engine.loads;
        bool printed = false;
        for (int frame = 0; frame < 10000; frame++)
        {
            int loads = Engine.loads;
            Engine.Frame();
            if (loads != printedLoads)
            {
                Console.Write(Screen());
                printedLoads = loads;
                printed = true;
            }
            if (!Engine.Busy && Engine.loads == printedLoads)
            {
                break;
            }
        }
        if (!printed)
        {
            Console.Write(Screen());
        }
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("=== " + SceneManager.GetActiveScene().name + " ===\n");
        foreach (Graphic graphic in Engine.Enabled<Graphic>())
        {
            string text = graphic is Text label ? label.text : (graphic as TextMeshProUGUI)?.text;
            if (text != null)
            {
                string color = graphic.color.Equals(new Color(1f, 1f, 1f)) ? "" : "  " + graphic.color;
                screen.Append(graphic.gameObject.name + ": " + Readable(text) + color + "\n");
            }
        }
        screen.Append("buttons: " + string.Join(" | ", Engine.Enabled<Button>().Select(button => button.gameObject.name)) + "\n");
        return screen.ToString();
    }

    /// <summary>Icon-font glyphs are written as their \u codes.</summary>
    static string Readable(string text)
    {
        return string.Concat(text.Select(c => c >= '\uE000' && c <= '\uF8FF' ? "\\u" + ((int)c).ToString("X4") : c.ToString()));
    }
}
