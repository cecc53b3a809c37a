// The start: loads PlayerPrefs.txt, builds the scene named on the command line ("menu" by default),
// runs its first frame, then reads commands from standard input, one a line (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityHost;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// The same file name is passed to LoadPrefs at start and to SavePrefs after the command loop,
    /// so prefs changed by commands persist to the next run.
    /// </summary>
    const string PrefsFile = "PlayerPrefs.txt";

    public static void Main(string[] args)
    {
        Scenes.Setup();
        Host.LoadPrefs(PrefsFile);
        // The first command-line argument names the scene; with no arguments the menu scene is
        // built.
        Host.LoadScene(args.Length > 0 ? args[0] : "menu");
        Host.Frame();
        string line;
        // The loop ends at end of input or on a line that is "quit" after trimming; prefs are
        // saved only once it ends.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Execute(line);
        Host.SavePrefs(PrefsFile);
    }

    public static void Execute(string line)
    {
        // Only spaces separate words and runs of them give no empty words, so "axis  Horizontal 1"
        // still yields three words; tabs are not separators.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with # do nothing, so a script can hold
        // comments.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        try
        {
            // The first word picks the command; any other first word is taken as an object name,
            // with a method and an optional argument after it. For example, "Bot1 SetActive false"
            // becomes Press(Find("Bot1"), "SetActive", "false"). A missing word raises
            // IndexOutOfRangeException, which the handler below reports.
            if (w[0] == "wait") Host.Run(Number(w[1]));
            else if (w[0] == "axis") CrossPlatformInputManager.SetAxis(w[1], Number(w[2]));
            else if (w[0] == "key") Host.PressKey(Enum.Parse<KeyCode>(w[1]));
            else if (w[0] == "touch") Host.AddTouch(Enum.Parse<TouchPhase>(w[1]), Number(w[2]), Number(w[3]));
            else if (w[0] == "show") Show(Find(w[1]));
            else Press(Find(w[0]), w[1], w.Length > 2 ? w[2] : null);
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is KeyNotFoundException)
        {
            // Only these four kinds are caught: missing words, unparsable numbers, bad enum names
            // (ArgumentException) and unknown objects from Find. Any other exception leaves
            // Execute and ends Main before prefs are saved.
            Console.WriteLine("Command not understood: " + line.Trim() + " (" + e.Message + ")");
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        // Unity's GameObject.Find only returns active objects, so Host.FindAny is tried when it
        // returns null.
        if (go == null) go = Host.FindAny(name);
        if (go == null) throw new KeyNotFoundException("no object " + name);
        return go;
    }

    // A button press: the first public method of that name on the object's components whose
    // parameter takes the argument; else SetActive switches the object itself.
    static void Press(GameObject go, string method, string arg)
    {
        // Components are tried in GetComponents order and each one's methods in reflection order;
        // the first method that fits and converts is invoked, and the search stops there.
        foreach (Component c in go.GetComponents<Component>())
            foreach (MethodInfo m in c.GetType().GetMethods().Where(m => m.Name == method))
            {
                ParameterInfo[] ps = m.GetParameters();
                // The arity filter: with no argument every parameter must be optional; with one
                // there may be at most one required parameter and at least one parameter. Heal(int
                // n, bool log = false) passes for "5": one required, two in all.
                if (ps.Count(p => !p.IsOptional) > (arg == null ? 0 : 1) || ps.Length < (arg == null ? 0 : 1)) continue;
                // Every parameter starts at its declared default, so optional ones after the first
                // keep their defaults when the argument fills slot 0.
                object[] values = ps.Select(p => p.DefaultValue).ToArray();
                // A failed conversion moves on to the next overload or component rather than
                // failing the command.
                if (arg != null && !TryConvert(arg, ps[0].ParameterType, out values[0])) continue;
                try
                {
                    m.Invoke(c, values);
                }
                catch (TargetInvocationException e)
                {
                    // An exception thrown inside the invoked method goes to Host.Report, and the
                    // command still counts as handled.
                    Host.Report(e.InnerException);
                }
                return;
            }
        // SetActive is only the fallback when no component method matched, and only for an
        // argument bool.TryParse accepts; anything else prints the "No method" line.
        if (method == "SetActive" && bool.TryParse(arg, out bool on)) go.SetActive(on);
        else Console.WriteLine("No method " + method + (arg == null ? "" : "(" + arg + ")") + " on " + go.name);
    }

    static bool TryConvert(string arg, Type type, out object value)
    {
        value = null;
        // Conversions are tried in this order, and string comes first, so a string parameter takes
        // any argument. Items and recipes are looked up by the names used as keys in Scenes.
        if (type == typeof(string)) value = arg;
        else if (type == typeof(int) && int.TryParse(arg, out int i)) value = i;
        else if (type == typeof(float) && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) value = f;
        else if (type == typeof(bool) && bool.TryParse(arg, out bool b)) value = b;
        else if (type.IsEnum && Enum.IsDefined(type, arg)) value = Enum.Parse(type, arg);
        else if (typeof(ItemStats).IsAssignableFrom(type) && Scenes.Items.TryGetValue(arg, out ItemStats item)) value = item;
        else if (type == typeof(CraftingRecipe) && Scenes.Recipes.TryGetValue(arg, out CraftingRecipe recipe)) value = recipe;
        else if (type == typeof(GameObject) && Host.FindAny(arg) != null) value = Host.FindAny(arg);
        else if (typeof(Component).IsAssignableFrom(type) && Host.FindAny(arg) != null) value = Host.FindAny(arg).GetComponent(type);
        // A null result counts as failure, including a named object that lacks the requested
        // component.
        return value != null;
    }

    // Each public field of each component, as Component.field = value.
    public static void Show(GameObject go)
    {
        // The object's own active flag is printed before any component.
        Console.WriteLine(go.name + ".activeSelf = " + go.activeSelf);
        foreach (Component c in go.GetComponents<Component>())
        {
            // Type.GetFields() returns public fields, static ones included, so a static Instance
            // field is listed too; properties are not, which is why position and text are added by
            // hand below.
            var members = c.GetType().GetFields().Select(f => (f.Name, f.GetValue(c))).ToList();
            if (c is Transform t) members.Add(("position", t.position));
            if (c is UnityEngine.UI.Text text) members.Add(("text", text.text));
            foreach ((string name, object value) in members)
                Console.WriteLine(c.GetType().Name + "." + name + " = " + Format(value));
        }
    }

    static string Format(object value)
    {
        // A destroyed Unity object compares equal to null through Unity's overloaded ==, so it
        // prints as "null" rather than by name.
        if (value == null || value is Object o && o == null) return "null";
        // At most two decimals with trailing zeros dropped: 2.0 prints "2", 1.5 prints "1.5",
        // 0.333 prints "0.33".
        if (value is float f) return f.ToString("0.##", CultureInfo.InvariantCulture);
        // Strings, Unity objects, primitives, enums and UnityEngine structs such as Vector3 use
        // their own ToString; strings are caught here, before the IEnumerable case could split
        // them into characters.
        if (value is string || value is Object || value.GetType().IsPrimitive || value.GetType().IsEnum || value.GetType().IsValueType && value.GetType().Namespace == "UnityEngine")
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        // A dictionary holding ItemStats, such as an inventory's itemsDictionary, prints as type
        // and count, for example "[Wood: 3, Stone: 1]".
        if (value is IDictionary d && d.Values.OfType<ItemStats>().Any())
            return "[" + string.Join(", ", d.Values.OfType<ItemStats>().Select(s => s.type + ": " + s.count)) + "]";
        if (value is IDictionary map)
            return "[" + string.Join(", ", map.Keys.Cast<object>().Select(k => Format(k) + ": " + Format(map[k]))) + "]";
        if (value is IEnumerable list) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        // Any other object prints its public fields recursively; a CraftingIngredient prints as
        // "{type=Rope, count=2}".
        return "{" + string.Join(", ", value.GetType().GetFields().Select(fi => fi.Name + "=" + Format(fi.GetValue(value)))) + "}";
    }
}
