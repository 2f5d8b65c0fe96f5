/*
 * xUnit tests for the VelvaVel update library, each run in its own temporary folder. They cover
 * embedded resources, writing and reading the version file with its Files, Pages and Settings
 * tables, and scanning a program folder. They also test choosing newer files and files to delete,
 * and building URLs, zip names and full paths. Size texts, downloads from file: URLs, picking a
 * language by culture and naming the operating system are checked as well. Small fixed lists built
 * with D keep each expectation traceable by hand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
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

    /// <summary>
    /// CallerFilePath fills in this source file's path at compile time, so the resource can be
    /// compared with the file beside the sources whatever the working folder is.
    /// </summary>
    private static string QuellOrdner([CallerFilePath] string pfad = "")
    {
        return Path.GetDirectoryName(pfad);
    }

    [Fact]
    public void Resource_Lib_schreibt_eingebettete_Dateien()
    {
        Resource_Lib lib = new Resource_Lib();
        string platzhalter = Path.Combine(QuellOrdner(), "..", "002_VelvaVel", "src", "Properties", "Platzhalter.bin");

        // A known resource name must be written byte for byte. An unknown name still produces a
        // file, but one of zero length.
        lib.getFile("Platzhalter", Path.Combine(dir, "a.bin"));
        Assert.Equal(File.ReadAllBytes(platzhalter), File.ReadAllBytes(Path.Combine(dir, "a.bin")));

        lib.getFile("Unbekannt", Path.Combine(dir, "b.bin"));
        Assert.Equal(0, new FileInfo(Path.Combine(dir, "b.bin")).Length);

        // getNames returns the single manifest resource name, not the names of the entries inside
        // it.
        Assert.Equal(new[] { "VelvaVel.Properties.Resources.resources" }, lib.getNames());
    }

    private static readonly DateTime tag = new DateTime(2024, 5, 6, 8, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Every test entry gets size 10; only name, date and optional version differ.
    /// </summary>
    private static DateiInfo D(string name, DateTime datum, string version = null)
    {
        return new DateiInfo(name, 10, datum, version);
    }

    private static string[] Namen(List<DateiInfo> liste)
    {
        return DateiInfo.GibFileNamen(liste);
    }

    [Fact]
    public void Versionsdatei_wird_mit_Schema_geschrieben_und_gelesen()
    {
        // The second entry has no version and a subfolder name with a backslash, so reading back
        // must keep that name and give a null FileVersion.
        List<DateiInfo> dateien = new List<DateiInfo> { new DateiInfo("KST3.exe", 123456, tag, "3.1.0.2"), new DateiInfo("bin\\b.dat", 42, tag.AddDays(-1), null) };
        DataTable pages = new DataTable("Pages");
        pages.Columns.Add("CultureInfo");
        pages.Columns.Add("HTMLLink");
        pages.Rows.Add("de-DE", "http://127.0.0.1/de.html");
        DataSet ds = VersInfo.GibDataSet(DateiInfo.GibTableFiles(dateien), pages, SettingsInfo.GibTableSettings(new SettingsInfo("file:///upd", "Updater.exe", "KST3.exe")));
        string datei = Path.Combine(dir, SM_Libr.LocVersInfoFileNam);
        // WriteSchema is the same mode Publish uses in the example, so this reproduces a published
        // version file.
        ds.WriteXml(datei, XmlWriteMode.WriteSchema);

        List<DateiInfo> gelesen = DateiInfo.VersInfoAblesen(datei);
        Assert.Equal(new[] { "KST3.exe", "bin\\b.dat" }, Namen(gelesen));
        Assert.Equal(new long[] { 123456, 42 }, gelesen.Select(d => d.FileSize));
        // Dates are compared after ToUniversalTime, so only the instant has to survive the XML
        // round trip, not the DateTimeKind.
        Assert.Equal(new[] { tag, tag.AddDays(-1) }, gelesen.Select(d => d.DatumUtc.ToUniversalTime()));
        Assert.Equal(new Version(3, 1, 0, 2), gelesen[0].FileVersion);
        Assert.Null(gelesen[1].FileVersion);

        SettingsInfo settings = SettingsInfo.SettingsInfoAblesen(datei);
        Assert.Equal(new[] { "file:///upd", "Updater.exe", "KST3.exe" }, new[] { settings.FilesURL, settings.UpdaterFileName, settings.StartFile });

        PageInfo seite = PageInfo.PageInfoAblesen(datei).Single();
        Assert.Equal(new[] { "de-DE", "http://127.0.0.1/de.html" }, new[] { seite.CultureInfo, seite.HTMLLink });

        string fehlt = Path.Combine(dir, "fehlt.sbinfo");
        // A missing file gives null from all three readers, not an empty list and not an
        // exception.
        Assert.Null(DateiInfo.VersInfoAblesen(fehlt));
        Assert.Null(SettingsInfo.SettingsInfoAblesen(fehlt));
        Assert.Null(PageInfo.PageInfoAblesen(fehlt));
    }

    [Fact]
    public void OrdnerAblesen_gibt_die_Namen_relativ_zum_Ordner()
    {
        string prog = Path.Combine(dir, "prog");
        Directory.CreateDirectory(Path.Combine(prog, "bin"));
        File.WriteAllText(Path.Combine(prog, "a.txt"), "a");
        File.WriteAllText(Path.Combine(prog, "bin", "b.dll"), "bb");
        // The version file and a hidden file are placed in the folder but must not appear in the
        // scan.
        File.WriteAllText(Path.Combine(prog, SM_Libr.LocVersInfoFileNam), "");
        File.WriteAllText(Path.Combine(prog, ".versteckt"), "");
        File.SetAttributes(Path.Combine(prog, ".versteckt"), FileAttributes.Hidden);

        // The scan runs with and without a trailing separator, and both must give the same
        // relative names.
        foreach (string ordner in new[] { prog, prog + Path.DirectorySeparatorChar })
        {
            List<DateiInfo> liste = DateiInfo.OrdnerAblesen(ordner);
            // Names are sorted ordinally because the order of the scan is not part of the
            // expectation.
            Assert.Equal(new[] { "a.txt", "bin\\b.dll" }, Namen(liste).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal(2, liste.Single(d => d.FileName == "bin\\b.dll").FileSize);
        }
        Assert.Null(DateiInfo.OrdnerAblesen(Path.Combine(dir, "fehlt")));
    }

    [Fact]
    public void GibNeuereFiles_vergleicht_Version_sonst_Tag()
    {
        List<DateiInfo> neu = new List<DateiInfo>
        {
            D("a.dll", tag, "2.0"),           // neuere Version, älteres Datum
            D("b.dll", tag.AddDays(5), "1.0"), // ältere Version, neueres Datum
            D("c.txt", tag.AddHours(10)),     // gleicher Tag
            D("d.txt", tag.AddDays(1)),       // einen Tag später
            D("e.txt", tag),                  // nur neu
        };
        List<DateiInfo> alt = new List<DateiInfo>
        {
            D("A.DLL", tag.AddDays(5), "1.0"), D("b.dll", tag, "2.0"), D("c.txt", tag), D("d.txt", tag), D("x.txt", tag),
        };

        // x.txt, found only in the old list, is ignored. With a null old list all five new entries
        // count as newer, and a null new list gives null.
        Assert.Equal(new[] { "a.dll", "d.txt", "e.txt" }, Namen(SM_Libr.GibNeuereFiles(neu, alt)));
        Assert.Equal(5, SM_Libr.GibNeuereFiles(neu, null).Count);
        Assert.Null(SM_Libr.GibNeuereFiles(null, alt));
    }

    [Fact]
    public void Listen_vergleichen_und_Loeschliste()
    {
        List<DateiInfo> basis = new List<DateiInfo> { D("a", tag), D("b", tag), D("c", tag) };
        List<DateiInfo> vergleich = new List<DateiInfo> { D("B", tag), D("d", tag) };
        // "B" in the comparison list matches "b", so names are compared ignoring case: b is
        // dropped from the missing ones and kept as the common one.
        Assert.Equal(new[] { "a", "c" }, Namen(SM_Libr.GibNichtVorhandene(basis, vergleich)));
        Assert.Equal(new[] { "b" }, Namen(SM_Libr.GibGemeinsame(basis, vergleich)));

        // c ist nicht mehr auf dem Server, e ist lokal geändert, f liegt nicht im Ordner
        List<DateiInfo> netz = new List<DateiInfo> { D("a", tag) };
        List<DateiInfo> versLokal = new List<DateiInfo> { D("a", tag), D("c", tag), D("e", tag), D("f", tag) };
        List<DateiInfo> ordner = new List<DateiInfo> { D("a", tag), D("c", tag), D("e", tag.AddDays(1)) };
        // Only c is returned: it is in the local version list and in the folder, absent from the
        // net list, and its folder date is unchanged. The date of e differs and f is absent from
        // the folder, so both are kept; a is still on the net list.
        Assert.Equal(new[] { "c" }, Namen(SM_Libr.GibLoeschFiles(netz, versLokal, ordner)));
    }

    [Fact]
    public void Adressen_und_Pfade()
    {
        List<DateiInfo> dateien = new List<DateiInfo> { D("bin\\b.dll", tag), D("a.txt", tag) };
        // URLs join FilesURL and the zip name with one slash, whether or not FilesURL ends in one.
        // A backslash in the name becomes an underscore, and .supd is appended.
        Assert.Equal(new[] { "http://127.0.0.1/upd/bin_b.dll.supd", "http://127.0.0.1/upd/a.txt.supd" },
            DateiInfo.GibUrls(new SettingsInfo("http://127.0.0.1/upd", null, null), dateien));
        Assert.Equal("http://127.0.0.1/upd/a.txt.supd", SM_Libr.GibFileURL(new SettingsInfo("http://127.0.0.1/upd/", null, null), "a.txt"));
        Assert.Equal("bin_b.dll.supd", SM_Libr.GibZipFileName(dateien[0]));

        Assert.Equal(dir + "\\bin\\b.dll", SM_Libr.GibFullFilePath(dir, dateien[0]));
        // A relative name that leads outside the base folder must throw ArgumentException instead
        // of returning a path.
        Assert.Throws<ArgumentException>(() => SM_Libr.GibFullFilePath(dir, "..\\..\\etc\\passwd"));

        CultureInfo vorher = Thread.CurrentThread.CurrentCulture;
        // The invariant culture fixes the decimal point in the size text. The previous culture is
        // restored in finally so later tests are not affected.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            // The sizes divide by 1024 with two decimals and no space: 999999 / 1024 ≈ 976.56 kB,
            // and 1500000 / 1048576 ≈ 1.43 MB.
            Assert.Equal("976.56kB", DateiInfo.GetFileSizeText(999999));
            Assert.Equal("1.43MB", DateiInfo.GetFileSizeText(1500000));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = vorher;
        }
    }

    [Fact]
    public void Herunterladen_von_file_Adresse_in_neuen_Ordner()
    {
        string quelle = Path.Combine(dir, "quelle.txt");
        File.WriteAllText(quelle, "Inhalt");
        string url = new Uri(quelle).AbsoluteUri;

        // The folders sync and async do not exist yet, so Herunterladen has to create them.
        string ziel = Path.Combine(dir, "sync", "a.txt");
        SM_Libr.Herunterladen(new WebClient(), url, ziel, false);
        Assert.Equal("Inhalt", File.ReadAllText(ziel));

        ziel = Path.Combine(dir, "async", "a.txt");
        WebClient wc = new WebClient();
        AsyncCompletedEventArgs ergebnis = null;
        ManualResetEvent fertig = new ManualResetEvent(false);
        wc.DownloadFileCompleted += (sender, e) => { ergebnis = e; fertig.Set(); };
        // With true the download runs asynchronously. The test waits up to ten seconds for
        // DownloadFileCompleted and expects the target path as UserState.
        SM_Libr.Herunterladen(wc, url, ziel, true);
        Assert.True(fertig.WaitOne(10000));
        Assert.Null(ergebnis.Error);
        Assert.Equal(ziel, ergebnis.UserState);
        Assert.Equal("Inhalt", File.ReadAllText(ziel));
    }

    [Fact]
    public void GibPassendeCultur_waehlt_die_beste_Sprache()
    {
        Sprachen[] liste =
        {
            new Sprachen("de", new CultureInfo("de-DE")), new Sprachen("fr", new CultureInfo("fr-FR")), new Sprachen("en", new CultureInfo("en")),
        };
        // Fallback order as traced: exact culture; then the parent (en-GB to en); then another
        // culture of the same language (fr-CA to fr-FR); otherwise the first entry. An empty array
        // gives null.
        Assert.Equal("fr", Sprachen.GibPassendeCultur(liste, new CultureInfo("fr-FR")).RefObject); // gleich
        Assert.Equal("en", Sprachen.GibPassendeCultur(liste, new CultureInfo("en-GB")).RefObject); // Eltern
        Assert.Equal("fr", Sprachen.GibPassendeCultur(liste, new CultureInfo("fr-CA")).RefObject); // Geschwister
        Assert.Equal("de", Sprachen.GibPassendeCultur(liste, new CultureInfo("ja-JP")).RefObject); // erste
        Assert.Null(Sprachen.GibPassendeCultur(new Sprachen[0], new CultureInfo("de-DE")));
    }

    [Fact]
    public void getOSString_meldet_ein_unbekanntes_System_mit_seiner_Version()
    {
        // The machine running the tests is expected to be unrecognised, and getOSString must then
        // equal Environment.OSVersion.VersionString.
        Assert.Equal(WinOS.WinOSVer.Unknown, WinOS.getOS());
        Assert.Equal(Environment.OSVersion.VersionString, WinOS.getOSString());
    }
}
