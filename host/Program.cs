// The host: plays the Unity engine's part for src/ on the stand-in in stubs/. It registers the
// scenes (Scenes.cs), loads the first one and carries out typed lines until their end.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Host
{
    public static void Main(string[] args)
    {
        // The word after "--prefs" is what PlayerPrefs.Open gets; without the flag it gets null.
        int prefs = Array.IndexOf(args, "--prefs");
        PlayerPrefs.Open(prefs >= 0 ? args[prefs + 1] : null);
        Start();
        // Lines run one at a time until ReadLine returns null at the end of input.
        string line;
        while ((line = Console.ReadLine()) != null) Exec(line);
    }

    public static void Start()
    {
        // Register fills Engine.scenes, where Engine.LoadScene looks each scene's builder up by
        // name.
        Scenes.Register();
        SceneManager.LoadScene("loading");
    }

    /// <summary>wait SECONDS | mouse down X Y | mouse move X Y | mouse up | answer METHOD ID REPLY |
    /// show [OBJECT] | OBJECT METHOD [ARG...]</summary>
    public static void Exec(string line)
    {
        // Every line is echoed before it runs, so the output under it belongs to that line.
        Console.WriteLine("> " + line);
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "wait":
                // Seconds become whole frames of 0.02 s: "wait 1" gives 50 frames and "wait 0.3"
                // gives 15. The count ignores Time.timeScale, so while paused the frames still
                // run, only with zero deltaTime.
                for (int n = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Engine.frameTime); n > 0; n--) Engine.Frame();
                break;
            case "mouse":
                // down sets down and button, up sets up and clears button, and any other word,
                // move included, clears both and keeps the button held. Engine.Frame resets down
                // and up after one frame.
                Input.down = w[1] == "down";
                Input.up = w[1] == "up";
                Input.button = !Input.up;
                // Without X and Y the pointer stays put, so "mouse up" releases where it last was.
                if (w.Length > 3) Input.mousePosition = new Vector3(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture), 0);
                break;
            case "answer":
                AndroidJavaClass.answers[w[1] + " " + w[2]] = string.Join(" ", w.Skip(3));
                break;
            case "show":
                Show(w.Length > 1 ? w[1] : null);
                break;
            default:
                // Any other first word names an object. A rest that starts with "{" goes as one
                // argument: "obj M {a: 1, b: 2}" passes "{a: 1, b: 2}", not four words, with runs
                // of spaces rejoined as single spaces.
                string rest = string.Join(" ", w.Skip(2));
                Send(w[0], w.Length > 1 ? w[1] : "", rest.StartsWith("{") ? new[] { rest } : w.Skip(2).ToArray());
                break;
        }
    }

    /// <summary>GameObject.Find(name).SendMessage(method, args): every script of the active object that has the method.</summary>
    static void Send(string objectName, string method, string[] args)
    {
        // This is the first active object of that name in creation order; with none, the loop gets
        // an empty list.
        GameObject go = Engine.objects.FirstOrDefault(o => o.name == objectName && o.activeInHierarchy);
        bool sent = false;
        foreach (MonoBehaviour mb in go ? go.components.OfType<MonoBehaviour>().ToList() : new System.Collections.Generic.List<MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            // Engine.Send finds the same method again, so sent ends true as soon as one script has
            // it.
            if (m != null) sent = Engine.Send(mb, method, Bind(m.GetParameters(), args));
        }
        if (!sent) Console.WriteLine("no active object " + objectName + " with " + method);
    }

    /// <summary>Typed values in parameter order; a callback parameter gets a handler that prints what it receives.</summary>
    static object[] Bind(ParameterInfo[] ps, string[] args)
    {
        object[] values = new object[ps.Length];
        int next = 0;
        // Callback parameters take no word from args, and only converted values advance next: for
        // (string id, Action done) with words "a b", id is "a", done is a printing handler and "b"
        // is left over.
        for (int i = 0; i < ps.Length; i++)
        {
            // Words convert with Convert.ChangeType in the invariant culture, so "1.5" reads as
            // 1.5 for a float in any locale. A params parameter takes every word left. A parameter
            // past the last word gets its default or null, and reflection passes a zero value for
            // null in a value-type slot.
            Type t = ps[i].ParameterType;
            if (t == typeof(Action)) values[i] = new Action(() => Console.WriteLine("callback: ran"));
            else if (t == typeof(UnityCallSDK.ShowImage))
                values[i] = new UnityCallSDK.ShowImage((bytes, title, message, adRPB) =>
                    Console.WriteLine("image: " + bytes.Length + " bytes, title " + title + ", message " + message + ", adRPB " + adRPB));
            else if (ps[i].IsDefined(typeof(ParamArrayAttribute))) values[i] = args.Skip(next).ToArray<object>();
            else if (next < args.Length) values[i] = Convert.ChangeType(args[next++], t, CultureInfo.InvariantCulture);
            else values[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
        }
        return values;
    }

    /// <summary>The active objects (or one object, with its children) and the GUI drawings of the last frame.</summary>
    static void Show(string objectName)
    {
        if (objectName != null)
        {
            // Unlike the listing below, a named object is found even when inactive, and it is
            // printed with all its children.
            GameObject go = Engine.objects.FirstOrDefault(o => o.name == objectName);
            if (go) Print(go, "", false);
            else Console.WriteLine("no object " + objectName);
            return;
        }
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
        // Roots must be active in the hierarchy. Below them Print checks only activeSelf, which is
        // enough because the parent is already active.
        foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null && o.activeInHierarchy).ToList()) Print(root, "", true);
        // GUI.drawn is cleared right before each frame's OnGUI pass, so it holds what the last
        // frame drew.
        foreach ((Rect r, Texture tex) in GUI.drawn)
            Console.WriteLine(FormattableString.Invariant($"GUI: {tex.name} at ({r.x:0.#}, {r.y:0.#}) size {r.width:0.#} x {r.height:0.#}"));
    }

    static void Print(GameObject go, string indent, bool activeOnly)
    {
        string line = indent + go.name + (go.activeInHierarchy ? " " : " (inactive) ") + go.transform.position;
        Vector3 s = go.transform.localScale;
        // Scale is printed only when x or y is not 1; z is not checked.
        if (s.x != 1 || s.y != 1) line += " scale " + s;
        foreach (Component c in go.components)
        {
            if (c is Text text) line += " text \"" + text.text + "\"";
            if (c is Image image) line += " sprite " + image.sprite?.name + (image.enabled ? "" : " (hidden)");
            if (c is SpriteRenderer sr) line += " sprite " + sr.sprite?.name;
            if (c is Slider slider) line += FormattableString.Invariant($" slider {slider.value:0.##}");
            if (c is CanvasGroup group) line += FormattableString.Invariant($" alpha {group.alpha:0.##}");
        }
        Console.WriteLine(line);
        foreach (Transform child in go.transform.children.Where(c => !activeOnly || c.gameObject.activeSelf))
            Print(child.gameObject, indent + "  ", activeOnly);
    }
}
