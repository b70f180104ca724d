// The player's fingers and eyes for the start program and the tests: runs frames and turns the
// commands wait, call, tap, drag, key and show into input and output.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// One simulated frame is 1/30 s, so "wait 1" runs 30 frames.
    /// </summary>
    public const float FrameTime = 1f / 30;
    readonly TextWriter output;

    public Player(TextWriter output) { this.output = output; }

    public void Run(string line)
    {
        // Empty entries are dropped so repeated spaces make no empty words; a missing word throws
        // IndexOutOfRange, which the catch below reports.
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        try
        {
            switch (w[0])
            {
                case "wait": Wait(F(w[1])); break;
                // Words from the fourth on are joined back with single spaces into one argument,
                // so "call Menu Btn.Click a b" passes "a b". With only three words the argument is
                // null and a method with no parameters is sought.
                case "call": Call(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
                case "tap": Tap(F(w[1]), F(w[2])); break;
                case "drag": Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]), F(w[5])); break;
                // The key name must match a KeyCode member exactly (case-sensitive), or the parse
                // throws and is reported.
                case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
                case "show": Show(w.Length > 1 ? w[1] : null); break;
                default: output.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) { output.WriteLine(w[0] + " failed: " + e.Message); }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same on any machine locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public void Wait(float seconds)
    {
        // Seconds are rounded to whole frames: 0.1 s gives 3 frames, and 0 or a negative time runs
        // none.
        for (int i = 0, n = Mathf.RoundToInt(seconds / FrameTime); i < n; i++) StandIn.Frame(FrameTime);
    }

    /// <summary>The GameObject at a path of names joined by '/', active or not. A name ending in
    /// #N is the N-th child of that name (clones in a grid share one name): "ItemList/ItemField(Clone)#2".</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // Several roots may share the first name; each is tried in turn, and the first one whose
        // whole path resolves wins.
        foreach (var root in StandIn.SceneObjects().Where(g => g.transform.parent == null && g.name == names[0]))
        {
            Transform t = root.transform;
            // Once a step finds no child, t stays null and the remaining names are skipped.
            foreach (string name in names.Skip(1)) if (t != null) t = Child(t, name);
            if (t != null) return t.gameObject;
        }
        throw new ArgumentException("no object at " + path);
    }

    static Transform Child(Transform parent, string name)
    {
        int hash = name.LastIndexOf('#'), n;
        // "Item#2" gives hash 4 and n 2. A suffix that is not a number, as in "A#b", makes the
        // whole text the name, with n 1.
        if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out n)) { hash = name.Length; n = 1; }
        // Skip(n - 1) picks the n-th same-named child; fewer matches give null, and an n of 0 or
        // less skips nothing, so the first match is taken.
        return parent.Cast<Transform>().Where(c => c.name == name.Substring(0, hash)).Skip(n - 1).FirstOrDefault();
    }

    /// <summary>What a button's click does: a public method of a component on the object, with one optional argument.</summary>
    public void Call(string path, string method, string arg)
    {
        GameObject go = Find(path);
        // "Type.Method" limits the search to components whose short type name is Type; a bare
        // method name tries every MonoBehaviour.
        string typeName = method.Contains('.') ? method.Substring(0, method.LastIndexOf('.')) : null;
        method = method.Substring(method.LastIndexOf('.') + 1);
        foreach (var c in go.GetComponents<MonoBehaviour>())
        {
            if (typeName != null && c.GetType().Name != typeName) continue;
            // Only the parameter count is matched (0 without an argument, 1 with one); among
            // same-count overloads the first that GetMethods lists is taken.
            var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            // An exception thrown inside the method comes back wrapped in a
            // TargetInvocationException, so Run prints the wrapper's message.
            m.Invoke(c, arg == null ? null : new[] { Argument(m.GetParameters()[0].ParameterType, arg) });
            return;
        }
        throw new ArgumentException("no public " + method + " on " + path);
    }

    static object Argument(Type type, string arg)
    {
        if (type == typeof(string)) return arg;
        if (type == typeof(GameObject)) return Find(arg);
        if (typeof(Component).IsAssignableFrom(type)) return Find(arg).GetComponent(type);
        // Other types go through Convert.ChangeType, for example "3" to an int parameter gives 3.
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    public void Tap(float x, float y)
    {
        // Press and release fall on two separate frames, so code watching for each sees it once.
        Input.SetMouse(new Vector2(x, y), true);
        StandIn.Frame(FrameTime);
        Input.SetMouse(new Vector2(x, y), false);
        StandIn.Frame(FrameTime);
    }

    public void Drag(float x1, float y1, float x2, float y2, float seconds)
    {
        // At least one step: 0.2 s gives 6 steps, which is 7 pressed frames from start to end plus
        // one release frame.
        int steps = Math.Max(1, Mathf.RoundToInt(seconds / FrameTime));
        for (int i = 0; i <= steps; i++)
        {
            Input.SetMouse(Vector2.Lerp(new Vector2(x1, y1), new Vector2(x2, y2), (float)i / steps), true);
            StandIn.Frame(FrameTime);
        }
        Input.SetMouse(new Vector2(x2, y2), false);
        StandIn.Frame(FrameTime);
    }

    public void Key(KeyCode key)
    {
        Input.SetKey(key, true, true);
        StandIn.Frame(FrameTime);
    }

    /// <summary>The stand-in for the screen: active objects, but none a disabled Canvas holds, with their world positions, and the text they show.</summary>
    public void Show(string path)
    {
        // Without a path, every root object is printed; with one, only that object's subtree.
        var roots = path == null ? StandIn.SceneObjects().Where(g => g.transform.parent == null).ToList() : new[] { Find(path) }.ToList();
        foreach (var root in roots) Show(root.transform, 0);
    }

    void Show(Transform t, int depth)
    {
        // A skipped object hides all its children too; with no Canvas the ?. yields null, which is
        // not false, so the object is shown.
        if (!t.gameObject.activeInHierarchy || t.GetComponent<Canvas>()?.enabled == false) return;
        Vector3 p = t.position;
        var text = t.GetComponent<Text>();
        // Positions use up to two decimals in invariant culture, such as "(8, 5.5)"; newlines in
        // text are escaped so each object stays on one line.
        output.WriteLine(new string(' ', depth * 2) + t.name + string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", p.x, p.y)
            + (text != null && text.enabled && text.text != "" ? " \"" + text.text.Replace("\n", "\\n") + "\"" : ""));
        foreach (Transform child in t) Show(child, depth + 1);
    }
}
