// The start: a console program that does the host's part. It boots the game on the engine
// stand-in and reads typed commands on standard input as the player's input and screen:
//   wait SECONDS | click NAME | drag NAME | key KEY | show | quit
// "click NAME N" names the Nth active object of that name, when several share it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Boot(args.Length > 0 ? args[0] : "save");
        Host.RunFrame(Scenes.FrameLength);
        string line;
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "wait":
                    Scenes.Wait(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "click":
                case "drag":
                    GameObject target = Target(argument);
                    if (target == null)
                    {
                        Console.WriteLine("no active object named " + argument);
                    }
                    else if (words[0] == "click")
                    {
                        Host.Click(target);
                    }
                    else
                    {
                        Host.Drag(target);
                    }
                    break;
                case "key":
                    Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), argument, true));
                    Host.RunFrame(Scenes.FrameLength);
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                case "quit":
                    Application.Quit();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("commands: wait SECONDS, click NAME, drag NAME, key KEY, show, quit");
                    break;
            }
        }
        if (!Host.HasQuit)
        {
            Application.Quit();
        }
    }

    static GameObject Target(string argument)
    {
        int space = argument.LastIndexOf(' ');
        int index;
        if (Host.Find(argument) != null || space < 0 || !int.TryParse(argument.Substring(space + 1), out index))
        {
            return Host.Find(argument);
        }
        List<GameObject> named = new List<GameObject>();
        foreach (GameObject root in Host.Roots())
        {
            named.AddRange(Array.FindAll(root.GetComponentsInChildren<Transform>(), t => t.name == argument.Substring(0, space)).Select(t => t.gameObject));
        }
        return index >= 1 && index <= named.Count ? named[index - 1] : null;
    }

    /// <summary>
    /// Each active object, indented under its parent, with its position on screen in pixels from
    /// the centre, and its Text.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject root in Host.Roots())
        {
            Show(root.transform, 0, screen);
        }
        return screen.ToString();
    }

    static void Show(Transform item, int depth, StringBuilder screen)
    {
        if (!item.gameObject.activeSelf)
        {
            return;
        }
        Text text = item.GetComponent<Text>();
        screen.Append(new string(' ', depth * 2)).Append(item.name).Append(' ').Append(((Vector2)(Host.ScreenPoint(item, item.position) - new Vector3(Screen.width / 2f, Screen.height / 2f))).ToString());
        screen.AppendLine(text != null && text.text != "" ? " \"" + text.text.Replace("\n", " ") + "\"" : "");
        for (int i = 0; i < item.childCount; i++)
        {
            Show(item.GetChild(i), depth + 1, screen);
        }
    }
}
