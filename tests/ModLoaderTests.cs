using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

public class ModLoaderTests : TestEngine
{
    [Fact]
    public void LoadsEachModAndLogsADllWithoutOne()
    {
        string bin = Path.GetDirectoryName(typeof(ModLoaderTests).Assembly.Location);
        string mods = Path.Combine(workingDirectory, "Mods");
        File.Copy(Path.Combine(bin, "Stubs.dll"), Path.Combine(mods, "NotAMod.dll"));
        File.Copy(Path.Combine(bin, "ExampleMod.dll"), Path.Combine(mods, "ExampleMod.dll"));
        var events = typeof(UntitledGooseAPI).GetFields(BindingFlags.Public | BindingFlags.Static);
        var before = events.Select(e => e.GetValue(null)).ToArray();
        var honked = UntitledGooseAPI.OnGooseHonkedEvent;

        ModLoader.Start();

        // The example mod's constructor ran: it added its handler to the honk event.
        Assert.NotEqual(honked, UntitledGooseAPI.OnGooseHonkedEvent);
        // Log's own console line is "test": three for the DLL without a mod (its path, a step, the
        // exception) and four for the mod (its path, two steps, the mod's own line).
        Assert.Equal(7, CountLines("test"));
        // The mod's handlers are taken off again, so later tests hear no mod.
        for (int i = 0; i < events.Length; i++)
        {
            events[i].SetValue(null, before[i]);
        }
        File.Delete(Path.Combine(mods, "NotAMod.dll"));
        File.Delete(Path.Combine(mods, "ExampleMod.dll"));
    }
}
