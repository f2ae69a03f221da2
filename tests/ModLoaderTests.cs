using System.IO;
using Xunit;

public class ModLoaderTests : TestEngine
{
    [Fact]
    public void LoadsEachModAndLogsADllWithoutOne()
    {
        string bin = Path.GetDirectoryName(typeof(ModLoaderTests).Assembly.Location);
        string mods = Path.Combine(folder, "Mods");
        File.Copy(Path.Combine(bin, "Stubs.dll"), Path.Combine(mods, "NotAMod.dll"));
        File.Copy(Path.Combine(bin, "ExampleMod.dll"), Path.Combine(mods, "ExampleMod.dll"));
        var before = UntitledGooseAPI.OnGooseHonkedEvent;

        ModLoader.Start();

        // The example mod's constructor ran: it added its handler to the honk event.
        Assert.NotEqual(before, UntitledGooseAPI.OnGooseHonkedEvent);
        // Log's own console line is "test": three for the DLL without a mod (its path, a step, the
        // exception) and four for the mod (its path, two steps, the mod's own line).
        Assert.Equal(7, CountLines("test"));
        UntitledGooseAPI.OnGooseHonkedEvent = before;
    }
}
