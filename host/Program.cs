/*
 * Runs the game without a window as a scripted driver. It reads `--data` and `--scene`, loads that
 * scene through `Scenes.Build` and steps one frame. It then reads one command per line from
 * standard input, echoes it and hands it to `Run`, which steps frames through `EngineLoop` and
 * fakes input. Touches send NGUI-style `OnPress`/`OnClick` messages to objects found under "UI
 * Root". Swipes move the mouse, and `type` fills a `UIInput`. The `screen` command prints the
 * visible UI tree. A failing command prints its message and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// The start: loads the first scene, steps the loop and reads one command a line from standard input.
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = Scenes.First;
            // The bound `i + 1 < args.Length` means a flag given last, with no value after it, is
            // ignored, and any other argument is skipped.
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--data") Application.persistentDataPath = Path.GetFullPath(args[i + 1]);
                else if (args[i] == "--scene") scene = args[i + 1];
            Console.WriteLine("data: " + Application.persistentDataPath);
            Start(scene);
            // Steps one frame so the loaded scene is already running when the first command
            // arrives.
            EngineLoop.Frame();
            string line;
            // Reading stops when `Application.quit` is set, when input ends (`ReadLine` gives
            // null) or on the `quit` command.
            while (!Application.quit && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with `#` are skipped without being echoed.
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                if (line == "quit") break;
                // Bad input throws here: a number `wait` can't parse, or a key name `key` doesn't
                // know. Catching it keeps later commands running.
                try
                {
                    Run(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            return 0;
        }

        /// Loads the first scene, or the scene named (`--scene`), as the editor opened it.
        public static void Start(string scene = Scenes.First)
        {
            // Set before `LoadLevel` so the builder is in place for the scene being loaded.
            EngineLoop.SceneBuilder = Scenes.Build;
            Application.LoadLevel(scene);
        }

        /// Carries out one command of the start, as typed.
        public static void Run(string line)
        {
            // Splits into at most three words. For "type Page/Input hello world" this gives
            // "type", "Page/Input" and "hello world", so typed text may hold spaces.
            string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            // `arg` is everything after the first space, trimmed. So "tap Page/Btn OK" gives the
            // path "Page/Btn OK", and paths with spaces stay whole for the other commands.
            string arg = words.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : "";
            switch (words[0])
            {
                case "wait":
                    // The invariant culture makes "0.5" parse with a dot whatever the machine's
                    // locale.
                    EngineLoop.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "tap":
                    // `tap` sends both the press and the release, `press` only the way down and
                    // `release` only the way up.
                    Touch(arg, true, true);
                    break;
                case "press":
                    Touch(arg, true, false);
                    break;
                case "release":
                    Touch(arg, false, true);
                    break;
                case "swipe":
                    Swipe(arg);
                    break;
                case "key":
                    // The key name is matched ignoring case, so "space" gives `KeyCode.Space`. The
                    // key is held for one frame, then released with one more frame.
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
                    Input.Press(key);
                    EngineLoop.Frame();
                    Input.Release(key);
                    EngineLoop.Frame();
                    break;
                case "type":
                    // Here the path is the second word alone, so unlike `tap` it can't contain
                    // spaces; the text is everything after it, or empty.
                    TypeText(words[1], words.Length > 2 ? words[2] : "");
                    break;
                case "network":
                    // Any argument other than exactly "on" turns the network off.
                    DoodlePlatform.networkOn = arg == "on";
                    break;
                case "screen":
                    Screen();
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        /// The active object at PATH under "UI Root", or null with the reason said.
        static GameObject Find(string path)
        {
            GameObject root = GameObject.Find("UI Root");
            // `Transform.Find` takes a slash-separated path relative to the root and also finds
            // inactive children, so the active check follows.
            Transform t = root == null ? null : root.transform.Find(path);
            if (t == null) Console.WriteLine("no object at " + path);
            else if (!t.gameObject.activeInHierarchy) Console.WriteLine(path + " is hidden");
            else return t.gameObject;
            // A missing object and a hidden one both give null after their message, so callers
            // just stop.
            return null;
        }

        /// As NGUI's UICamera: OnPress(true) on the way down, OnPress(false) and OnClick on the way up.
        static void Touch(string path, bool down, bool up)
        {
            GameObject go = Find(path);
            if (go == null) return;
            // `DontRequireReceiver` lets objects with no `OnPress` handler take the message
            // silently.
            if (down) go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            if (down) EngineLoop.Frame();
            // Unity's `==` reports a destroyed object as null, so this catches the press handler
            // destroying the object during the frame.
            if (!up || go == null) return;
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            // `OnClick` follows only if the object is still active after `OnPress(false)`, since
            // the release handler may have hidden it.
            if (go != null && go.activeInHierarchy) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            EngineLoop.Frame();
        }

        /// A mouse drag across the middle of the screen, over a few frames.
        static void Swipe(string dir)
        {
            Vector3 mid = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
            // Any direction other than left, right or up becomes down.
            Vector3 d = dir == "left" ? Vector3.left : dir == "right" ? Vector3.right : dir == "up" ? Vector3.up : Vector3.down;
            // The drag runs from `mid - d*reach` to `mid + d*reach`, two thirds of the screen
            // height. With height 900 and width 1600, "right" starts at x = 500 and moves to 650,
            // 800, 950 and 1100.
            float reach = UnityEngine.Screen.height / 3f;
            Input.mousePosition = mid - d * reach;
            Input.Press(KeyCode.Mouse0);
            // The mouse moves after each of the four frames, so the last position is in place for
            // the release frame.
            for (int i = 1; i <= 4; i++)
            {
                EngineLoop.Frame();
                Input.mousePosition = mid - d * reach + d * (2 * reach * i / 4f);
            }
            Input.Release(KeyCode.Mouse0);
            EngineLoop.Frame();
        }

        static void TypeText(string path, string text)
        {
            GameObject go = Find(path);
            UIInput input = go == null ? null : go.GetComponent<UIInput>();
            if (input == null)
            {
                // `Find` has already reported a missing or hidden object, so this message appears
                // only when the object is there but lacks a `UIInput`.
                if (go != null) Console.WriteLine(path + " has no UIInput");
                return;
            }
            input.value = text;
            input.Submit();
            EngineLoop.Frame();
        }

        /// Reads a field or property by name.
        static object Member(object o, string name)
        {
            Type t = o.GetType();
            // A public property is tried before a public field. If neither exists the result is
            // null, which prints as nothing after "=".
            PropertyInfo property = t.GetProperty(name);
            FieldInfo field = property == null ? t.GetField(name) : null;
            return property != null ? property.GetValue(o) : field != null ? field.GetValue(o) : null;
        }

        /// <summary>
        /// Keys are component type names, matched exactly, so a subclass of a listed type is not
        /// shown. A null member prints only the bracketed type name.
        /// </summary>
        static readonly Dictionary<string, string> shown = new Dictionary<string, string>
        {
            { "UILabel", "text" }, { "UISprite", "spriteName" }, { "UIButton", null }, { "UIImageButton", null },
            { "UISlider", "value" }, { "UIProgressBar", "value" }, { "UIToggle", "value" }, { "UIInput", "value" },
        };

        /// Each active page under "UI Root": labels with their text, sprites with their names, buttons, sliders and toggles.
        static void Screen()
        {
            GameObject root = GameObject.Find("UI Root");
            if (root == null)
            {
                Console.WriteLine("(no UI Root)");
                return;
            }
            // Only active children of the root are looked at; each one starts its own path.
            foreach (Transform child in root.transform)
                if (child.gameObject.activeInHierarchy) Pages(child, child.name);
        }

        /// A page is an object with a UIPanel; the roots that hold pages (TTUIRoot's Camera/NormalRoot...) are walked.
        static void Pages(Transform t, string path)
        {
            // Matched by type name. Once an object with a `UIPanel` is found, `Print` walks its
            // whole subtree and `Pages` goes no deeper.
            if (t.GetComponents<Component>().Any(c => c.GetType().Name == "UIPanel"))
            {
                Print(t, path, 0);
                return;
            }
            foreach (Transform child in t)
                if (child.gameObject.activeInHierarchy) Pages(child, path + "/" + child.name);
        }

        static void Print(Transform t, string path, int depth)
        {
            List<string> parts = new List<string>();
            foreach (Component c in t.GetComponents<Component>())
            {
                string member;
                if (!shown.TryGetValue(c.GetType().Name, out member)) continue;
                // A disabled `Behaviour` is left out, as if it were not there.
                if (c is Behaviour && !((Behaviour)c).enabled) continue;
                // Produces parts such as "UILabel=Start" or "[UIButton]".
                parts.Add(member == null ? "[" + c.GetType().Name + "]" : c.GetType().Name + "=" + Member(c, member));
            }
            // A page's own line is printed even with nothing to show, so each page appears. Deeper
            // objects print only when they have something listed.
            if (depth == 0 || parts.Count > 0) Console.WriteLine(path + (parts.Count > 0 ? "  " + string.Join("  ", parts) : ""));
            foreach (Transform child in t)
                if (child.gameObject.activeInHierarchy) Print(child, path + "/" + child.name, depth + 1);
        }
    }
}
