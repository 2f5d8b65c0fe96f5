using System;
using System.IO;
using System.Runtime.CompilerServices;
using VelvaVel;
using Xunit;

public class VelvaVelTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "velvavel_" + Guid.NewGuid().ToString("N"));

    public VelvaVelTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    private static string QuellOrdner([CallerFilePath] string pfad = "")
    {
        return Path.GetDirectoryName(pfad);
    }

    [Fact]
    public void Resource_Lib_schreibt_eingebettete_Dateien()
    {
        Resource_Lib lib = new Resource_Lib();
        string platzhalter = Path.Combine(QuellOrdner(), "..", "002_VelvaVel", "src", "Properties", "Platzhalter.bin");

        lib.getFile("Platzhalter", Path.Combine(dir, "a.bin"));
        Assert.Equal(File.ReadAllBytes(platzhalter), File.ReadAllBytes(Path.Combine(dir, "a.bin")));

        lib.getFile("Unbekannt", Path.Combine(dir, "b.bin"));
        Assert.Equal(0, new FileInfo(Path.Combine(dir, "b.bin")).Length);

        Assert.Equal(new[] { "VelvaVel.Properties.Resources.resources" }, lib.getNames());
    }
}
