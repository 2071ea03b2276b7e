// Plays the host's part: loads Winmin.dll as BepInEx's chainloader does, then feeds the plugin one
// game frame for each line of standard input: `enter NAME`, `exit NAME` or `key KEY`.
using System.Reflection;
using BepInEx;
using BepInEx.Unity.IL2CPP;
using UnityEngine;
using UnityEngine.EventSystems;

Host.Load(Path.Combine(AppContext.BaseDirectory, "Winmin.dll"));
for (string line; (line = Console.ReadLine()) != null;)
    Host.Frame(line);

public static class Host
{
    public static readonly Dictionary<string, InfoWindow> Windows = new();
    static readonly InterfaceController controller = new();

    // For each GUID only the plugin class with the highest version is created and loaded.
    public static List<BasePlugin> Load(string path)
    {
        var plugins = Assembly.LoadFrom(path).GetTypes()
            .Select(type => (type, info: type.GetCustomAttribute<BepInPlugin>()))
            .Where(p => p.info != null)
            .GroupBy(p => p.info.GUID)
            .Select(g => (BasePlugin)Activator.CreateInstance(g.MaxBy(p => p.info.Version).type))
            .ToList();
        plugins.ForEach(p => p.Load());
        return plugins;
    }

    public static void Frame(string line)
    {
        switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            case ["enter", var name]: Window(name).OnPointerEnter(new PointerEventData()); break;
            case ["exit", var name]: Window(name).OnPointerExit(new PointerEventData()); break;
            case ["key", var key] when Enum.TryParse(key, true, out KeyCode code): Input.KeyDown = code; break;
            default: Console.Error.WriteLine($"skipped '{line}': enter NAME, exit NAME or key KEY"); break;
        }
        controller.Update();
        Input.KeyDown = KeyCode.None;
    }

    static InfoWindow Window(string name)
    {
        if (!Windows.TryGetValue(name, out var window))
            Windows[name] = window = new InfoWindow { name = name };
        return window;
    }
}
