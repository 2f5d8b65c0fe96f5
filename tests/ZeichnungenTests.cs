/*
 * xUnit tests for the static drawing tables used by cl_draw and cl_dxf_out, plus their text
 * arrays. Each table row holds flag, type, coordinates, sizes, angles, dash style and pen. Zeile
 * fills one row, and Dunkel samples a 5x5 area of a rendered bitmap. Gruppen splits a DXF file
 * into code/value pairs, and Objekte collects the entities of one type. The tests check bounds,
 * drawing into a target area, DXF output, and that constructing cl_dxf_out clears its tables.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

public class ZeichnungenTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "zei_" + Guid.NewGuid().ToString("N"));

    public ZeichnungenTests()
    {
        Directory.CreateDirectory(dir);
        // draw_data is static and shared, so it is cleared before each test; rows left over would
        // change grenzen and the drawing.
        Array.Clear(cl_draw.draw_data, 0, cl_draw.draw_data.Length);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    private static void Zeile(int[,] tabelle, int i, params int[] werte)
    {
        // Only the given columns are set; any later columns keep their previous value.
        for (int k = 0; k < werte.Length; k++)
            tabelle[i, k] = werte[k];
    }

    // Ein Pixel im 5x5-Umfeld ist dunkel (Blau zählt mit).
    private static bool Dunkel(Bitmap bmp, int x, int y)
    {
        for (int i = x - 2; i <= x + 2; i++)
            for (int j = y - 2; j <= y + 2; j++)
            {
                Color c = bmp.GetPixel(i, j);
                // A sum below 400 counts as dark, so black and pure blue (255) count, but white
                // (765) does not.
                if (c.R + c.G + c.B < 400) return true;
            }
        return false;
    }

    [Fact]
    public void draw_malt_die_Tabelle_eingepasst()
    {
        //                        flag typ  x    y    l/xe h/ye aw  ew/zy dash/size pen
        Zeile(cl_draw.draw_data, 0, 1, 0, 10, 10, 100, 10, 0, 0, 0, 2);     // Linie
        Zeile(cl_draw.draw_data, 1, 1, 1, 10, 20, 30, 20, 0, 0, 0, 2);      // Rechteck
        Zeile(cl_draw.draw_data, 2, 1, 10, 50, 20, 20, 20, 0, 0, 0, 1);     // gefülltes Rechteck
        Zeile(cl_draw.draw_data, 3, 1, 2, 80, 20, 20, 20, 0, 0, 0, 2);      // Kreis
        Zeile(cl_draw.draw_data, 4, 1, 11, 10, 50, 0, 0, 0, 0, 10, 1);      // Text
        Zeile(cl_draw.draw_data, 5, 1, 12, 50, 50, 100, 100, 0, 100, 0, 1); // Polygon
        Zeile(cl_draw.draw_data, 6, 0, 10, 20, 75, 10, 40, 0, 0, 0, 1);     // Flag 0
        cl_draw.draw_txt[4] = "WW";

        // grenzen(1) to (4) give min x, max x, min y and max y over the flag-1 rows: 10, 100, 10,
        // 100. The flag-0 row at y 75 with height 40 would otherwise raise max y to 115.
        Assert.Equal(new[] { 10, 100, 10, 100 }, new[] { cl_draw.grenzen(1), cl_draw.grenzen(2), cl_draw.grenzen(3), cl_draw.grenzen(4) });

        using (Bitmap bmp = new Bitmap(220, 220))
        using (Graphics g = Graphics.FromImage(bmp))
        {
            g.Clear(Color.White);
            // l = h = 200 über 90 Einheiten: Faktor 200 / 90 * 0.9 = 2
            cl_draw.draw(g, 0, 0, 200, 200, 0, 0, 1, 1);

            // Each check point is twice the table value. The line at y 10 is sought on row 20, at
            // its middle x 55 on column 110. The circle from x 80 to 100 spans columns 160 to 200,
            // so 161 is its edge and 180 its hollow centre.
            Assert.True(Dunkel(bmp, 110, 20));   // Linie
            Assert.True(Dunkel(bmp, 20, 60));    // Rechteck, linke Kante
            Assert.False(Dunkel(bmp, 50, 60));   // Rechteck, innen
            Assert.True(Dunkel(bmp, 120, 60));   // gefülltes Rechteck
            Assert.True(Dunkel(bmp, 161, 60));   // Kreis, linker Rand
            Assert.False(Dunkel(bmp, 180, 60));  // Kreis, Mitte
            // The text at 10, 50 is searched over a range of columns, because only some pixels of
            // the letters are dark.
            Assert.Contains(Enumerable.Range(20, 40), x => Dunkel(bmp, x, 112)); // Text
            Assert.True(Dunkel(bmp, 150, 150));  // Polygon
            Assert.False(Dunkel(bmp, 50, 170));  // Zeile mit Flag 0
            Assert.False(Dunkel(bmp, 210, 210));
        }
    }

    [Fact]
    public void grenzen_zaehlt_nur_Zeilen_mit_Flag_1()
    {
        // The backward line reaches x −20 (10 + −20), and the rectangle reaches x 35 (5 + 30) and
        // y 110 (50 + 60). The flag-2 and flag-0 rows are ignored despite their large extents, and
        // selector 5 returns 0.
        Zeile(cl_draw.draw_data, 0, 1, 0, 10, 40, -20, 30, 0, 0, 0, 1);  // Linie rückwärts
        Zeile(cl_draw.draw_data, 1, 1, 1, 5, 50, 30, 60, 0, 0, 0, 1);    // Rechteck bis 35, 110
        Zeile(cl_draw.draw_data, 2, 1, 12, 0, 0, 10, 10, 0, -15, 0, 1);  // Polygon, Spalte 7 erweitert y
        Zeile(cl_draw.draw_data, 3, 2, 0, -500, -500, 900, 900, 0, 0, 0, 1);
        Zeile(cl_draw.draw_data, 4, 0, 0, -500, -500, 900, 900, 0, 0, 0, 1);

        Assert.Equal(-20, cl_draw.grenzen(1));
        Assert.Equal(35, cl_draw.grenzen(2));
        Assert.Equal(-15, cl_draw.grenzen(3));
        Assert.Equal(110, cl_draw.grenzen(4));
        Assert.Equal(0, cl_draw.grenzen(5));
    }

    private static List<KeyValuePair<string, string>> Gruppen(string datei)
    {
        string[] zeilen = File.ReadAllLines(datei);
        List<KeyValuePair<string, string>> gruppen = new List<KeyValuePair<string, string>>();
        // Lines are paired as group code and value. The code is trimmed because DXF codes may
        // carry padding spaces, and an odd last line is dropped.
        for (int i = 0; i + 1 < zeilen.Length; i += 2)
            gruppen.Add(new KeyValuePair<string, string>(zeilen[i].Trim(), zeilen[i + 1]));
        return gruppen;
    }

    // Die Werte der Gruppen nach jedem Objekt "typ" (bis zum nächsten Objekt).
    private static List<Dictionary<string, string>> Objekte(List<KeyValuePair<string, string>> gruppen, string typ)
    {
        List<Dictionary<string, string>> objekte = new List<Dictionary<string, string>>();
        for (int i = 0; i < gruppen.Count; i++)
            if (gruppen[i].Key == "0" && gruppen[i].Value == typ)
            {
                Dictionary<string, string> o = new Dictionary<string, string>();
                // Codes are collected until the next code-0 group; a repeated code keeps its last
                // value.
                for (int k = i + 1; k < gruppen.Count && gruppen[k].Key != "0"; k++)
                    o[gruppen[k].Key] = gruppen[k].Value;
                objekte.Add(o);
            }
        return objekte;
    }

    [Fact]
    public void write_dxf_schreibt_die_Tabelle_als_DXF()
    {
        CultureInfo vorher = Thread.CurrentThread.CurrentCulture;
        // German culture uses a decimal comma, so the expected "2.5" shows that numbers are
        // written with a point regardless of culture.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // The constructor clears the static tables, so it must run before the rows are filled.
            cl_dxf_out dxf = new cl_dxf_out();
            for (int strich = 0; strich <= 4; strich++)
                Zeile(cl_dxf_out.zei_data, strich, 1, 0, 10, 20, 30, 40, 0, 0, strich, 1); // Linien
            Zeile(cl_dxf_out.zei_data, 5, 1, 1, 0, 0, 8, 4, 0, 0, 0, 1);     // Rechteck
            Zeile(cl_dxf_out.zei_data, 6, 1, 2, 0, 0, 20, 20, 0, 0, 0, 1);   // Kreis
            Zeile(cl_dxf_out.zei_data, 7, 1, 3, 0, 0, 20, 20, 30, 90, 0, 1); // Bogen
            Zeile(cl_dxf_out.zei_data, 8, 1, 10, 4, 4, 8, 4, 0, 0, 0, 1);    // gefülltes Rechteck
            Zeile(cl_dxf_out.zei_data, 9, 1, 11, 10, 20, 0, 0, 0, 0, 0, 1);  // Text
            Zeile(cl_dxf_out.zei_data, 10, 0, 0, 1, 1, 2, 2, 0, 0, 0, 1);    // Flag 0
            cl_dxf_out.zei_txt[9] = "Position 1";
            cl_dxf_out.legende[0] = "1";
            cl_dxf_out.legende[3] = "Legende";

            string datei = Path.Combine(dir, "zeichnung.dxf");
            // Values are divided by the factor 4 and y is negated: the first line from 10, 20 to
            // 30, 40 becomes 2.5, −5 to 7.5, −10. The arc with 30 and 90 is mirrored to 360 − 120
            // = 240 and 360 − 30 = 330.
            dxf.write_dxf(datei, 4.0);

            List<KeyValuePair<string, string>> g = Gruppen(datei);
            Assert.Equal(new[] { "SECTION", "HEADER" }, new[] { g[0].Value, g[1].Value });
            Assert.Contains(new KeyValuePair<string, string>("1", "AC1009"), g);
            Assert.Contains(new KeyValuePair<string, string>("2", "TABLES"), g);
            Assert.Contains(new KeyValuePair<string, string>("2", "ENTITIES"), g);
            Assert.Equal(new KeyValuePair<string, string>("0", "EOF"), g[g.Count - 1]);

            // 5 Linien, 4 für das Rechteck, 4 für das gefüllte Rechteck
            List<Dictionary<string, string>> linien = Objekte(g, "LINE");
            Assert.Equal(13, linien.Count);
            // Dash value 0 writes no linetype group 6, and values 1 to 4 select the four named
            // linetypes in that order.
            Assert.False(linien[0].ContainsKey("6"));
            Assert.Equal(new[] { "2.5", "-5", "7.5", "-10" }, new[] { linien[0]["10"], linien[0]["20"], linien[0]["11"], linien[0]["21"] });
            Assert.Equal(new[] { "GESTRICHELT", "RAND2", "MITTE", "GESTRICHELT2" }, linien.Skip(1).Take(4).Select(l => l["6"]));
            Assert.Equal(new[] { "0", "0", "2", "0" }, new[] { linien[5]["10"], linien[5]["20"], linien[5]["11"], linien[5]["21"] });
            Assert.Equal(new[] { "1", "-1", "3", "-1" }, new[] { linien[9]["10"], linien[9]["20"], linien[9]["11"], linien[9]["21"] });

            Dictionary<string, string> kreis = Objekte(g, "CIRCLE").Single();
            Assert.Equal(new[] { "2.5", "-2.5", "2.5" }, new[] { kreis["10"], kreis["20"], kreis["40"] });

            Dictionary<string, string> bogen = Objekte(g, "ARC").Single();
            Assert.Equal(new[] { "240", "330" }, new[] { bogen["50"], bogen["51"] });

            List<Dictionary<string, string>> texte = Objekte(g, "TEXT");
            // The 28 text entities are the one table text plus 27 more; the first of the others
            // carries legende[3].
            Assert.Equal(1 + 27, texte.Count);
            Assert.Equal(new[] { "Position 1", "4.5", "-7.7" }, new[] { texte[0]["1"], texte[0]["10"], texte[0]["20"] });
            Assert.Equal("Legende", texte[1]["1"]);
            Assert.Equal("-20.55", texte[1]["20"]);
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = vorher;
        }
    }

    [Fact]
    public void cl_dxf_out_leert_die_Tabellen_und_meldet_Schreibfehler()
    {
        // Values are planted first, so that the constructor's clearing can be seen.
        cl_dxf_out.zei_data[5, 0] = 1;
        cl_dxf_out.zei_txt[5] = "x";
        cl_dxf_out.legende[0] = "1";

        cl_dxf_out dxf = new cl_dxf_out();

        Assert.All(cl_dxf_out.zei_data.Cast<int>(), wert => Assert.Equal(0, wert));
        Assert.All(cl_dxf_out.zei_txt, txt => Assert.Equal("", txt));
        Assert.All(cl_dxf_out.legende, txt => Assert.Equal("", txt));

        // Writing into a missing folder throws DirectoryNotFoundException, and the folder is not
        // created.
        Assert.Throws<DirectoryNotFoundException>(() => dxf.write_dxf(Path.Combine(dir, "fehlt", "zeichnung.dxf"), 1.0));
        Assert.False(Directory.Exists(Path.Combine(dir, "fehlt")));
    }
}
