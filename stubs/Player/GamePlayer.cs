// Stand-in for the Unity player (host program): loads the first scene, runs frames, feeds taps, keys,
// swipes and typed text, and reads what is on screen; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace StandIn.Player
{
    public class GamePlayer
    {
        // Static fields of the Game and Plugins assemblies as they were right after their type
        // initializers ran (a .NET class constructor runs once per process, so a restart puts these
        // values back instead).
        static List<KeyValuePair<FieldInfo, object>> initialStatics;

        readonly TextWriter output;

        public GamePlayer(TextWriter output)
        {
            this.output = output ?? Console.Out;
            EngineHost.Log = this.output;
        }

        static Assembly GameAssembly { get { return Assembly.Load("Game"); } }
        static Assembly PluginsAssembly { get { return typeof(UILabel).Assembly; } }

        // A restart: fresh engine, statics back to their initial values, then the first scene: one
        // object "Boot" with the components Boot, LanguageManager and DeviceManager.
        public void Boot()
        {
            EngineHost.Log = output;
            EngineHost.Reset();
            RestoreStatics();
            Assembly game = GameAssembly;
            GameObject boot = new GameObject("Boot");
            boot.SetActive(false);
            foreach (string typeName in new[] { "Boot", "LanguageManager", "DeviceManager" })
            {
                System.Type t = game.GetType(typeName);
                if (t == null) output.WriteLine("error: type " + typeName + " not found in the Game assembly");
                else boot.AddComponent(t);
            }
            // The scene's objects wake together once all their components are there.
            boot.SetActive(true);
        }

        static IEnumerable<System.Type> StaticHolders(Assembly asm)
        {
            System.Type[] types;
            try { types = asm.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            var seen = new HashSet<System.Type>();
            foreach (System.Type t in types)
            {
                if (!t.ContainsGenericParameters && seen.Add(t)) yield return t;
                // Closed generic bases (MonoSingleton<AudioManager>) hold statics of their own.
                for (System.Type b = t.BaseType; b != null; b = b.BaseType)
                    if (b.IsGenericType && !b.ContainsGenericParameters && (b.Assembly == asm) && seen.Add(b)) yield return b;
            }
        }

        static void RestoreStatics()
        {
            if (initialStatics == null)
            {
                initialStatics = new List<KeyValuePair<FieldInfo, object>>();
                foreach (Assembly asm in new[] { GameAssembly, PluginsAssembly })
                {
                    foreach (System.Type t in StaticHolders(asm))
                    {
                        try { RuntimeHelpers.RunClassConstructor(t.TypeHandle); }
                        catch (Exception e) { Debug.LogError("Type initializer of " + t.FullName + " failed: " + e.GetBaseException().Message); }
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (f.IsLiteral || f.IsInitOnly) continue;
                            object v;
                            try { v = f.GetValue(null); } catch { continue; }
                            initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, v is Array a ? a.Clone() : v));
                        }
                    }
                }
                return;
            }
            foreach (var p in initialStatics)
            {
                object v = p.Value is Array a ? a.Clone() : p.Value;
                p.Key.SetValue(null, v);
            }
        }

        public void Step() { EngineHost.Step(); }

        public void Wait(float seconds) { EngineHost.Run(seconds); }

        // A tap as NGUI's camera gives it: OnClick to the object, then one frame.
        public bool Click(string path)
        {
            GameObject go = EngineHost.FindExisting(path);
            if (go == null)
            {
                GameObject any = EngineHost.SceneObjects.FirstOrDefault(g => EngineHost.PathOf(g) == path.TrimStart('/'));
                output.WriteLine("error: click " + path + ": " + (any != null ? "inactive" : "not found"));
                return false;
            }
            Collider[] colliders = go.GetComponents<Collider>();
            if (colliders.Length > 0 && colliders.All(c => !c.enabled))
            {
                output.WriteLine("error: click " + path + ": its collider is disabled");
                return false;
            }
            // Delivers OnClick straight to the object with no raycast. NGUI's camera sends it only
            // to the frontmost collider under the tap point, but here the object still gets the
            // click when another object covers it, when it lies off screen or when it has no
            // collider at all, as long as it is active and not every collider on it is disabled.
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            EngineHost.EndInput();
            EngineHost.Step();
            return true;
        }

        public bool Key(string name)
        {
            KeyCode key;
            if (!Enum.TryParse(name, true, out key))
            {
                output.WriteLine("error: key " + name + ": no such KeyCode");
                return false;
            }
            EngineHost.PressKey(key);
            EngineHost.Step();
            return true;
        }

        // A finger (and the mouse) drawn 200 px from the screen centre over a few frames.
        public bool Swipe(string direction)
        {
            Vector2 dir;
            switch ((direction ?? "").ToLowerInvariant())
            {
                case "left": dir = Vector2.left; break;
                case "right": dir = Vector2.right; break;
                case "up": dir = Vector2.up; break;
                case "down": dir = Vector2.down; break;
                default:
                    output.WriteLine("error: swipe " + direction + ": use left, right, up or down");
                    return false;
            }
            const int steps = 4;
            const float distance = 200f;
            Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
            for (int i = 0; i <= steps; i++)
            {
                Vector2 pos = start + dir * (distance * i / steps);
                TouchPhase phase = i == 0 ? TouchPhase.Began : i == steps ? TouchPhase.Ended : TouchPhase.Moved;
                EngineHost.SetTouches(new Touch(pos, phase));
                EngineHost.SetMouse(pos, i < steps);
                EngineHost.Step();
            }
            EngineHost.SetTouches();
            EngineHost.Step();
            return true;
        }

        public bool Type(string path, string text)
        {
            GameObject go = EngineHost.FindExisting(path);
            UIInput input = go == null ? null : go.GetComponents<UIInput>().FirstOrDefault();
            if (input == null)
            {
                output.WriteLine("error: type " + path + ": " + (go == null ? "not found" : "no UIInput there"));
                return false;
            }
            input.value = text;
            return true;
        }

        // What is on screen: every active label with its text, every active object that takes clicks.
        public List<string> Show()
        {
            var lines = new List<string>();
            foreach (GameObject root in EngineHost.SceneObjects.Where(g => g.transform.parent == null).ToList())
                Walk(root.transform, lines);
            return lines;
        }

        void Walk(Transform t, List<string> lines)
        {
            GameObject go = t.gameObject;
            if (!go.activeInHierarchy) return;
            string path = EngineHost.PathOf(go);
            foreach (UILabel label in go.GetComponents<UILabel>())
                if (label.enabled) lines.Add("label " + path + ": " + label.text.Replace("\r", "").Replace("\n", "\\n"));
            if (TakesClicks(go)) lines.Add("click " + path);
            foreach (Transform c in t) Walk(c, lines); // the real children (childCount may count a placeholder's part)
        }

        static bool TakesClicks(GameObject go)
        {
            Collider[] colliders = go.GetComponents<Collider>();
            if (colliders.Length > 0) return colliders.Any(c => c.enabled);
            // Without a collider, an object is listed as taking clicks when it has one of these
            // components or an OnClick method. In NGUI a tap reaches only an object with a
            // collider, so such an object would get no taps there.
            return go.GetComponents<UIButton>().Length > 0 || go.GetComponents<UIEventListener>().Length > 0
                || go.GetComponents<UIToggle>().Length > 0 || go.GetComponents<MonoBehaviour>().Any(HasOnClick);
        }

        static bool HasOnClick(MonoBehaviour mb)
        {
            for (System.Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                if (t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(m => m.Name == "OnClick"))
                    return true;
            return false;
        }

        // One command: wait S, click PATH, key NAME, swipe DIR, type PATH TEXT, show, quit.
        // False when the session ends (quit, or the game quit).
        public bool Execute(string line)
        {
            string cmd = (line ?? "").Trim();
            if (cmd.Length == 0) return !EngineHost.QuitRequested;
            int sp = cmd.IndexOf(' ');
            string verb = (sp < 0 ? cmd : cmd.Substring(0, sp)).ToLowerInvariant();
            string arg = sp < 0 ? "" : cmd.Substring(sp + 1).Trim();
            switch (verb)
            {
                case "quit":
                    return false;
                case "wait":
                    float s;
                    if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) Wait(s);
                    else output.WriteLine("error: wait " + arg + ": not a number of seconds");
                    break;
                case "click": Click(arg); break;
                case "key": Key(arg); break;
                case "swipe": Swipe(arg); break;
                case "type":
                    int sp2 = arg.IndexOf(' ');
                    Type(sp2 < 0 ? arg : arg.Substring(0, sp2), sp2 < 0 ? "" : arg.Substring(sp2 + 1));
                    break;
                case "show":
                    foreach (string l in Show()) output.WriteLine(l);
                    break;
                default:
                    output.WriteLine("error: unknown command " + verb + " (wait S, click PATH, key NAME, swipe DIR, type PATH TEXT, show, quit)");
                    break;
            }
            if (EngineHost.QuitRequested) output.WriteLine("The game quit.");
            return !EngineHost.QuitRequested;
        }
    }
}
