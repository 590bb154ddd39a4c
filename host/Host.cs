/*
 * Drives the game from text commands, one per line. Start registers each scene name with its
 * builder, loads the main menu and runs one frame; Run splits a line into words, dispatches on the
 * first, prints any error and then flushes the engine. Commands reach the game by name: Find and
 * Need locate objects, and Call and Arg use reflection to invoke public methods with arguments
 * converted from text. Knobs held by "drag" are kept in a shared dictionary, and Frames reapplies
 * them every frame until "drag NAME 0 0" or Reset releases them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>Plays Unity's part: registers the scenes, runs frames and carries out the commands
    /// (call, set, click, drag, press/release, frames/wait, show, remote, quit).</summary>
    public static class Host
    {
        /// <summary>
        /// Each held knob maps to its offset from its start position; Drag fills it, Frames reads
        /// it every frame, and Reset empties it.
        /// </summary>
        static readonly Dictionary<GameObject, Vector2> dragging = new Dictionary<GameObject, Vector2>();

        /// <summary>Registers the scenes, loads the main menu and runs its first frame (no tap comes before it, as in Unity).</summary>
        public static void Start()
        {
            Engine.RegisterScene("MainMenu", MainMenuScene.Build);
            // The three bot maps share one builder and differ only in the map number, which
            // AIScene turns into an arena half-side of 6 + 2·map (6, 8 or 10).
            Engine.RegisterScene("AI", () => AIScene.Build(0));
            Engine.RegisterScene("AI1", () => AIScene.Build(1));
            Engine.RegisterScene("AI2", () => AIScene.Build(2));
            Engine.RegisterScene("1", LobbyScene.Build);
            Engine.RegisterScene("NetError", LobbyScene.BuildNetError);
            Engine.LoadScene("MainMenu");
            Frames(1);
        }

        /// <summary>Runs frames; a held knob's drag events fire each frame after the scripts have started, as UI events do.</summary>
        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Engine.Frame();
                // Iterates over a copy, so an onDrag handler may change the dictionary without
                // breaking the loop.
                foreach (KeyValuePair<GameObject, Vector2> drag in dragging.ToList())
                {
                    // A null or inactive knob is skipped but not removed, so its drag resumes if
                    // it becomes active again.
                    if (drag.Key == null || !drag.Key.activeInHierarchy) continue;
                    // The knob is placed at its start plus the held offset every frame: a start of
                    // (-500, 0) held at 30 40 sits at (-470, 40).
                    drag.Key.GetComponent<RectTransform>().anchoredPosition = drag.Key.GetComponent<UnityStandardAssets.CrossPlatformInput.Joystick>().AncStartPos + drag.Value;
                    drag.Key.GetComponent<DragTrigger>().onDrag.Invoke();
                }
            }
        }

        /// <summary>
        /// Seconds become whole frames, rounded up, with at least one. With a frame time of 0.02,
        /// wait 0.1 divides to 5, possibly as 5.0000001; subtracting 1e-4 keeps it at 5 frames, not
        /// 6. Wait 0 runs one frame.
        /// </summary>
        public static void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Ceiling(seconds / Engine.FrameTime - 1e-4))); }

        /// <summary>Runs one command line; false after quit.</summary>
        public static bool Run(string line)
        {
            // A null separator splits on any whitespace, and RemoveEmptyEntries drops runs of
            // spaces and tabs.
            string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are ignored, and the loop keeps running.
            if (w.Length == 0 || w[0].StartsWith("#")) return true;
            try
            {
                switch (w[0])
                {
                    case "call": Call(w[1], w.Skip(2).ToArray()); break;
                    // Everything after the name is rejoined with single spaces, so a value may
                    // hold spaces, though runs of spaces shrink to one.
                    case "set": Set(w[1], string.Join(" ", w.Skip(2))); break;
                    case "click": Click(w[1]); break;
                    case "drag": Drag(w[1], Number(w[2]), Number(w[3])); break;
                    case "press": Input.Press(Key(w[1])); break;
                    case "release": Input.Release(Key(w[1])); break;
                    case "frames": Frames(int.Parse(w[1])); break;
                    case "wait": Wait(Number(w[1])); break;
                    case "show": Console.Write(Show()); break;
                    // The argument is optional and is passed as null when missing.
                    case "remote": Remote(w[1], w.Length > 2 ? w[2] : null); break;
                    case "quit":
                        Engine.Quit();
                        return false;
                    default: Console.WriteLine("unknown command: " + w[0]); break;
                }
            }
            catch (Exception e) when (!(e is TargetInvocationException))
            {
                // Missing words, bad numbers and failed lookups end up here; the message is
                // printed and the session goes on.
                Console.WriteLine("error: " + e.Message);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown inside a reflected game method arrives wrapped, and its
                // inner exception goes to the engine's log instead of an error line.
                Engine.LogException(e.InnerException);
            }
            // Runs after every command, including failed ones; quit returns before it.
            Engine.Flush();
            return true;
        }

        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>
        /// Key names ignore case, so "space" and "Space" both parse.
        /// </summary>
        static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }

        static Type GameType(string name)
        {
            // Matches the simple name only, in the assembly that holds InGameData; if two types
            // share a name, the first one found is used.
            return typeof(InGameData).Assembly.GetTypes().FirstOrDefault(t => t.Name == name)
                ?? throw new ArgumentException("no type " + name);
        }

        /// <summary>The first active object of that name; NAME#k is the k-th (from 0), and a path goes on through children.</summary>
        public static GameObject Find(string path)
        {
            // A count of 2 keeps everything after the first slash as one child path:
            // "Canvas#1/HUD/Pause" gives root "Canvas#1" and child path "HUD/Pause", which
            // Transform.Find follows level by level.
            string[] parts = path.Split(new[] { '/' }, 2);
            string[] first = parts[0].Split('#');
            int index = first.Length > 1 ? int.Parse(first[1]) : 0;
            GameObject root = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>()
                .Select(t => t.gameObject).Where(g => g.name == first[0]).Skip(index).FirstOrDefault();
            if (root == null || parts.Length == 1) return root;
            Transform child = root.transform.Find(parts[1]);
            // A child that exists but is inactive in the hierarchy counts as not found.
            return child == null || !child.gameObject.activeInHierarchy ? null : child.gameObject;
        }

        static GameObject Need(string path)
        {
            return Find(path) ?? throw new ArgumentException("no active object " + path);
        }

        /// <summary>Invokes a public method on the first active component of that type, as a button's call does.</summary>
        static void Call(string target, string[] args)
        {
            string[] tm = target.Split('.');
            Type type = GameType(tm[0]);
            // Only the first component of that type is called, even when several exist.
            Component c = Object.FindObjectsOfType(type).Cast<Component>().FirstOrDefault()
                ?? throw new ArgumentException("no active " + tm[0]);
            // Overloads are tried by name and argument count, and the first whose arguments all
            // convert is invoked.
            foreach (MethodInfo m in type.GetMethods().Where(m => m.Name == tm[1] && m.GetParameters().Length == args.Length))
            {
                object[] values = m.GetParameters().Select((p, i) => Arg(args[i], p.ParameterType)).ToArray();
                // DBNull marks an argument that failed to convert, so this overload is skipped and
                // the next one tried.
                if (values.Contains(DBNull.Value)) continue;
                object result = m.Invoke(c, values);
                // Only non-null return values are printed, so void methods print nothing.
                if (result != null) Console.WriteLine(result);
                return;
            }
            throw new ArgumentException("no method " + target + " taking " + string.Join(" ", args));
        }

        static object Arg(string s, Type t)
        {
            int i;
            float f;
            if (t == typeof(int)) return int.TryParse(s, out i) ? i : (object)DBNull.Value;
            if (t == typeof(float)) return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : (object)DBNull.Value;
            if (t == typeof(string)) return s;
            // Any other type is read as an object name: first an active path through Find, then
            // any of the engine's scene objects with that exact name.
            GameObject g = Find(s) ?? Engine.SceneObjects().FirstOrDefault(o => o.name == s);
            if (g == null) return DBNull.Value;
            if (t == typeof(GameObject)) return g;
            // The cast to object lets ?? fall back to DBNull when the object lacks that component.
            return (object)g.GetComponent(t) ?? DBNull.Value;
        }

        /// <summary>Sets a Dropdown's value or an InputField's text, which fires its events.</summary>
        static void Set(string name, string value)
        {
            GameObject g = Need(name);
            Dropdown d = g.GetComponent<Dropdown>();
            // A Dropdown wins if the object has both a Dropdown and an InputField.
            if (d != null) d.value = int.Parse(value);
            else (g.GetComponent<InputField>() ?? throw new ArgumentException(name + " has no Dropdown or InputField")).text = value;
        }

        static void Click(string path)
        {
            Button b = Need(path).GetComponent<Button>() ?? throw new ArgumentException(path + " has no Button");
            b.onClick.Invoke();
        }

        /// <summary>Holds a knob at an offset from its start and fires its drag events each frame; 0 0 lets go.</summary>
        static void Drag(string name, float dx, float dy)
        {
            GameObject knob = Need(name);
            dragging.Remove(knob);
            // Zero offsets snap the knob back to its start and leave it released. A knob without a
            // DragTrigger is removed and never added again, so a non-zero drag on it does nothing.
            if (dx == 0 && dy == 0) knob.GetComponent<RectTransform>().anchoredPosition = knob.GetComponent<UnityStandardAssets.CrossPlatformInput.Joystick>().AncStartPos;
            else if (knob.GetComponent<DragTrigger>() != null) dragging[knob] = new Vector2(dx, dy);
        }

        /// <summary>The screen: every active Text and every CanvasGroup's alpha.</summary>
        public static string Show()
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            foreach (Text t in Object.FindObjectsOfType(typeof(Text)).Cast<Text>())
                s.AppendLine(t.name + ": " + t.text.Replace("\n", " | "));
            foreach (CanvasGroup g in Object.FindObjectsOfType(typeof(CanvasGroup)).Cast<CanvasGroup>())
                s.AppendLine("[" + g.name + "] alpha " + g.alpha.ToString(CultureInfo.InvariantCulture));
            return s.ToString();
        }

        /// <summary>The other device's part: a room of its own, joining this device's match, leaving.</summary>
        static void Remote(string what, string arg)
        {
            // Only the first NetworkManager is used; "room" does not need one, while join and drop
            // report an error when it is null.
            NetworkManager manager = Object.FindObjectsOfType(typeof(NetworkManager)).Cast<NetworkManager>().FirstOrDefault();
            if (what == "room")
            {
                NetworkMatch.CreateRemoteRoom(arg, 0);
                Console.WriteLine("remote room " + arg + " created");
            }
            else if (what == "join")
            {
                GameObject player = manager == null ? null : manager.AddRemotePlayer();
                if (player == null) throw new ArgumentException("no hosted match to join");
                // A missing team argument makes int.Parse throw, which is printed as an error. Any
                // word other than room, join or drop does nothing and prints nothing.
                player.GetComponent<PlayerController>().CmdJoinTeam(int.Parse(arg));
                Console.WriteLine("remote player joined team " + arg);
            }
            else if (what == "drop")
            {
                if (manager == null || !manager.DropRemote()) throw new ArgumentException("no remote device connected");
                Console.WriteLine("remote device dropped");
            }
        }

        /// <summary>Forgets the scenes' objects and every static value (a restart) and the held knobs.</summary>
        public static void Reset()
        {
            Engine.Reset();
            dragging.Clear();
        }
    }

    /// <summary>A knob's drag events as the scene file holds them (Unity's EventTrigger): persistent calls.</summary>
    public class DragTrigger : Component
    {
        /// <summary>
        /// Frames invokes this once per frame while the knob is held.
        /// </summary>
        public UnityEngine.Events.UnityEvent onDrag = new UnityEngine.Events.UnityEvent();
    }
}
