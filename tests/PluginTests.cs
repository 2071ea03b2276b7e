/*
 * Tests the Winmin plugin through the example host. The static constructor runs once before any
 * test: it sends console output to one shared writer, loads the plugin and puts a Harmony prefix
 * on InfoWindow.CloseWindow. That prefix records each close and can be made to throw. Each test
 * then feeds text lines to Host.Frame and checks the recorded closes or the logged text, while
 * Host.Windows and the output carry over between tests.
 */
using BepInEx.Unity.IL2CPP;
using HarmonyLib;
using Xunit;

// The plugin is loaded once, as the example's host loads it: Harmony's patches are process-wide.
public class PluginTests
{
    static readonly StringWriter output = new();
    static readonly List<BasePlugin> plugins;
    static readonly List<(string, bool)> closes = new();
    static bool failClose;

    static PluginTests()
    {
        Console.SetOut(output);
        plugins = Host.Load(Path.Combine(AppContext.BaseDirectory, "Winmin.dll"));
        new Harmony("tests").Patch(AccessTools.Method(typeof(InfoWindow), nameof(InfoWindow.CloseWindow)),
            prefix: new HarmonyMethod(typeof(PluginTests), nameof(CloseWindowPrefix)));
    }

    /// <summary>
    /// Runs before the stub's CloseWindow. When failClose is set, the throw makes CloseWindow
    /// itself throw, so the window is never destroyed.
    /// </summary>
    static void CloseWindowPrefix(InfoWindow __instance, bool forced)
    {
        closes.Add((__instance.name, forced));
        if (failClose) throw new InvalidOperationException();
    }

    [Fact]
    public void LoadsTheNewestVersionAndPatchesTheGame()
    {
        Assert.IsType<Winmin.Winmin>(Assert.Single(plugins));
        Assert.Contains("sod.drarolin.winmin v0.1.5: Successfully Loaded", output.ToString());
        var update = Harmony.GetPatchInfo(AccessTools.Method(typeof(InterfaceController), nameof(InterfaceController.Update)));
        Assert.Contains(update.Postfixes, p => p.PatchMethod.DeclaringType == typeof(Winmin.Winmin.MyKeyDown));
    }

    [Fact]
    public void ZClosesTheLastEnteredWindowOnly()
    {
        closes.Clear();
        foreach (var line in new[] { "enter A", "enter B", "key X" })
            Host.Frame(line);
        // X is not the close key, so entering windows alone closes nothing.
        Assert.Empty(closes);
        Host.Frame("key Z");
        Assert.Equal(new[] { ("B", true) }, closes);
        // The closed target is skipped, and leaving any window clears the target.
        foreach (var line in new[] { "key Z", "enter A", "exit B", "key Z" })
            Host.Frame(line);
        Assert.Equal(new[] { ("B", true) }, closes);
        // The implicit bool is false for a destroyed object, so this proves A was never closed.
        Assert.True(Host.Windows["A"]);
    }

    [Fact]
    public void AFailingCloseIsLoggedAndTheFrameGoesOn()
    {
        failClose = true;
        try
        {
            Host.Frame("enter C");
            Host.Frame("key Z");
        }
        finally
        {
            // Reset in finally because the flag is static; left set, later closes in other tests
            // would also throw.
            failClose = false;
        }
        Assert.Contains("dew.CloseWindow() failed in MyKeyDown", output.ToString());
    }
}
