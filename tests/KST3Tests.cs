/*
 * xUnit tests for the KST3 start window and its notice dialog frm_splash. Each test's constructor
 * points frm_main's static paths at a fresh temporary folder and resets language and units to 1.
 * Helpers create empty .slang files, write kst3.ini lines and fetch child controls by name. The
 * tests check when the start shows the notice, which languages the combo box offers, how ini lines
 * set the controls and statics, the texts per language, and what the button writes back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using KST3;
using Xunit;

// Die Formulare teilen sich die statischen Felder von frm_main.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class KST3Tests : IDisposable
{
    /// <summary>
    /// A GUID in the folder name gives every test instance its own folder, and Dispose deletes it
    /// recursively.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "kst3_" + Guid.NewGuid().ToString("N"));

    public KST3Tests()
    {
        Directory.CreateDirectory(dir);
        frm_main.appPath = dir;
        frm_main.iniPath = dir;
        frm_main.sprache = 1;
        frm_main.dim_E = 1;
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    private void Sprachen(params string[] namen)
    {
        foreach (string name in namen)
            File.WriteAllText(Path.Combine(dir, name + ".slang"), "");
    }

    private void Ini(params string[] zeilen)
    {
        File.WriteAllLines(Path.Combine(dir, "kst3.ini"), zeilen);
    }

    private static T Control<T>(Form form, string name) where T : Control
    {
        // A control of another type makes the cast throw; a missing name gives null, which fails
        // the test on first use.
        return (T)form.Controls[name];
    }

    // Zeigt frm_splash nicht modal, damit sein Load läuft.
    private static frm_splash Geladen()
    {
        frm_splash splash = new frm_splash();
        // Show returns at once and still raises Load, so the controls can be inspected. Callers
        // dispose the form with using.
        splash.Show();
        return splash;
    }

    /// <summary>
    /// Startet frm_main wie Main und meldet, ob dabei frm_splash gezeigt wurde.
    /// </summary>
    private static bool StartZeigtHinweis()
    {
        bool gezeigt = false;
        frm_main main = new frm_main();
        // The timer ticks every 300 ms on the UI thread inside Application.Run. Each tick that
        // finds a frm_splash closes it, which ends the ShowDialog inside frm_main's Load. The
        // first tick that finds none stops the timer and closes main, ending the message loop.
        Timer timer = new Timer { Interval = 300 };
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms)
                if (form is frm_splash) { gezeigt = true; form.Close(); return; }
            timer.Stop();
            main.Close();
        };
        timer.Start();
        // Application.Run blocks until the timer closes main, so gezeigt is final when it is
        // returned.
        Application.Run(main);
        return gezeigt;
    }

    [Fact]
    public void Start_zeigt_den_Hinweis_ausser_bei_Zeile_3_gleich_00()
    {
        Sprachen("sp01_de");
        Assert.True(StartZeigtHinweis());

        // Only a third line of exactly "00" suppresses the notice; "01" shows it again.
        Ini("01", "01", "00", "-/-", "-/-", "-/-", "1", "1");
        Assert.False(StartZeigtHinweis());

        Ini("01", "01", "01", "-/-", "-/-", "-/-", "1", "1");
        Assert.True(StartZeigtHinweis());
    }

    [Fact]
    public void Hinweis_bietet_nur_die_Sprachen_der_vorhandenen_Dateien_an()
    {
        Sprachen("sp19_da", "sp11_nl", "sp02_uk");
        using (frm_splash splash = Geladen())
        {
            ComboBox combo = Control<ComboBox>(splash, "comboBox1");
            // The expected order uk, nl, da follows the numbers in the file names (02, 11, 19),
            // not the order in which the files were created.
            Assert.Equal(new object[] { "uk", "nl", "da" }, combo.Items.Cast<object>());
        }
    }

    [Fact]
    public void Hinweis_liest_die_kst3_ini()
    {
        Sprachen("sp01_de", "sp11_nl");

        // 8 Zeilen: Sprache aus Zeile 2, Häkchen aus Zeile 3, Einheiten aus Zeile 8
        Ini("01", "11", "00", "a", "b", "c", "1", "3");
        using (frm_splash splash = Geladen())
        {
            Assert.Equal("nl", Control<ComboBox>(splash, "comboBox1").SelectedItem);
            Assert.False(Control<CheckBox>(splash, "checkBox1").Checked);
            Assert.Equal(11, frm_main.sprache);
            Assert.Equal(3, frm_main.dim_E);
        }

        // 6 Zeilen: die Zeilen 7 und 8 werden "1"
        Ini("01", "11", "01", "a", "b", "c");
        // dim_E is set to 4 first, so the assertion proves that the six-line file resets it to 1
        // rather than leaving it unchanged.
        frm_main.dim_E = 4;
        using (frm_splash splash = Geladen())
        {
            Assert.Equal(1, frm_main.dim_E);
        }

        // keine Datei: Voreinstellungen, Deutsch mit Häkchen
        File.Delete(Path.Combine(dir, "kst3.ini"));
        // Values other than the defaults are set before loading, to show that a missing file
        // resets both statics to 1.
        frm_main.sprache = 11;
        frm_main.dim_E = 4;
        using (frm_splash splash = Geladen())
        {
            Assert.Equal("de", Control<ComboBox>(splash, "comboBox1").SelectedItem);
            Assert.True(Control<CheckBox>(splash, "checkBox1").Checked);
            Assert.Equal(1, frm_main.sprache);
            Assert.Equal(1, frm_main.dim_E);
        }
    }

    [Fact]
    public void Hinweis_zeigt_den_Text_der_gewaehlten_Sprache()
    {
        Sprachen("sp01_de", "sp02_uk", "sp17_be");
        using (frm_splash splash = Geladen())
        {
            ComboBox combo = Control<ComboBox>(splash, "comboBox1");
            Label hinweis = Control<Label>(splash, "Hinweis");
            CheckBox check = Control<CheckBox>(splash, "checkBox1");
            Assert.StartsWith("Wir weisen darauf hin", hinweis.Text);
            Assert.Equal("Hinweis beim Start anzeigen.", check.Text);

            combo.SelectedItem = "be";
            Assert.StartsWith("De Garmelix Software", hinweis.Text);
            Assert.Equal("Toon deze waarschuwing bij het starten van de software.", check.Text);

            combo.SelectedItem = "uk";
            Assert.StartsWith("The Garmelix-Software", hinweis.Text);
            Assert.Equal("Show this on start.", check.Text);
        }
    }

    [Fact]
    public void Start_schreibt_die_8_Zeilen_zurueck()
    {
        Sprachen("sp01_de", "sp03_fr");
        Ini("x", "01", "01", "a", "b", "c", "7", "2");
        using (frm_splash splash = Geladen())
        {
            Control<ComboBox>(splash, "comboBox1").SelectedItem = "fr";
            Control<CheckBox>(splash, "checkBox1").Checked = false;
            // The click must write the ini, update both statics and hide the dialog.
            Control<Button>(splash, "button1").PerformClick();

            Assert.False(splash.Visible);
        }
        Assert.Equal(new[] { "x", "03", "00", "a", "b", "c", "7", "2" }, File.ReadAllLines(Path.Combine(dir, "kst3.ini")));
        Assert.Equal(3, frm_main.sprache);
        Assert.Equal(2, frm_main.dim_E);
    }
}
