// Part of the Unity engine stand-in: the player, who runs the scene frame by frame on typed commands,
// one a line: tap PATH, wait SECONDS, show [PATH], quit. A PATH names objects from a root object,
// joined by '/'; a child may be named by its index in its parent.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public static void Run(TextReader input, TextWriter output)
        {
            // Unity's player shows the first frame before the player can touch anything.
            Simulation.Step();
            string line;
            while ((line = input.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', 2);
                string argument = words.Length > 1 ? words[1].Trim() : null;
                switch (words[0])
                {
                    case "":
                        break;
                    case "tap":
                        output.WriteLine(Tap(argument));
                        break;
                    case "wait":
                        if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                            Simulation.Run(seconds);
                        else
                            output.WriteLine("wait needs SECONDS");
                        break;
                    case "show":
                        Show(argument, output);
                        break;
                    case "quit":
                        Simulation.Quit();
                        return;
                    default:
                        output.WriteLine("unknown command: " + line + " (tap PATH, wait SECONDS, show [PATH], quit)");
                        break;
                }
            }
            Simulation.Quit();
        }

        /// <summary>Presses the Button of the active object at path; says what happened.</summary>
        public static string Tap(string path)
        {
            GameObject go = Find(path);
            if (go == null || !go.activeInHierarchy)
                return "no active object at " + path;
            Button button = go.GetComponent<Button>();
            if (button == null)
                return "no button at " + path;
            if (!button.interactable)
                return "not interactable: " + path;
            try
            {
                // onClick is called directly, so an object lying over the button does not stop the
                // tap, unlike Unity, where a touch reaches the button through an EventSystem
                // raycast.
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return "error at " + path + ": " + e.Message;
            }
            return "tapped " + path;
        }

        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            string[] parts = path.Split('/');
            Transform found = Simulation.Roots.FirstOrDefault(root => root.name == parts[0])?.transform;
            foreach (string part in parts.Skip(1))
            {
                if (found == null)
                    return null;
                Transform named = found.Find(part);
                found = named != null ? named : int.TryParse(part, out int index) && index >= 0 && index < found.childCount ? found.GetChild(index) : null;
            }
            return found?.gameObject;
        }

        /// <summary>Prints every active Text under path (the whole scene without one) and each Button's state.</summary>
        public static void Show(string path, TextWriter output)
        {
            if (path == null)
            {
                foreach (GameObject root in Simulation.Roots)
                    Show(root, root.name, output);
                return;
            }
            GameObject go = Find(path);
            if (go == null)
                output.WriteLine("no object at " + path);
            else
                Show(go, path, output);
        }

        static void Show(GameObject go, string path, TextWriter output)
        {
            if (!go.activeInHierarchy)
                return;
            Button button = go.GetComponent<Button>();
            if (button != null)
                output.WriteLine(path + " [button " + (button.interactable ? "on" : "off") + "]");
            Text text = go.GetComponent<Text>();
            if (text != null)
                output.WriteLine(path + ": " + text.text);
            Transform transform = go.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                bool unique = Enumerable.Range(0, transform.childCount).Count(j => transform.GetChild(j).name == child.name) == 1;
                Show(child.gameObject, path + "/" + (unique ? child.name : i.ToString()), output);
            }
        }
    }
}
