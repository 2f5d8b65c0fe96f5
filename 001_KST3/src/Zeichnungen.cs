/*
 * Two independent classes each work from a fixed table of 750 rows of ten integers plus one text
 * slot per row, which callers fill before use. Column 0 marks a row as active, column 1 picks the
 * shape type, columns 2 to 7 hold positions, sizes or angles, column 8 a line style and column 9 a
 * pen width. cl_draw paints the draw_data rows onto a GDI+ Graphics, scaled either by given
 * factors or to fit a target area using the bounding box that grenzen computes. cl_dxf_out writes
 * its own zei_data rows as DXF entities, flipping the y axis and dividing by a scale factor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using VelvaVel;

/// <summary>
/// Renders the shared static draw_data and draw_txt tables; all state is static, so every caller
/// paints the same rows.
/// </summary>
public class cl_draw
{
    /// <summary>
    /// Row layout read by draw: [0] active flag, [1] shape type 0 to 15, [2],[3] x and y, [4],[5]
    /// width and height or line end point, [6],[7] start and sweep angle (for type 11, [7] &gt; 0
    /// selects vertical text), [8] dash style and also font size, [9] pen width.
    /// </summary>
    public static int[,] draw_data = new int[750, 10];
    public static string[] draw_txt = new string[750];
    public cl_draw()
    {
    }

    /// <summary>
    /// Vertex lists in unscaled drawing units that a type 15 row fills as two hatched polygons; the
    /// row's own coordinates are not used for them.
    /// </summary>
    public static List<PointF> FuellPoly1 = new List<PointF>();
    public static List<PointF> FuellPoly2 = new List<PointF>();

    /// <summary>
    /// When l and h are both 0, the given fakx and faky are used unchanged; otherwise they are
    /// replaced by scale factors that fit the drawing into l by h pixels. offx and offy are added
    /// after scaling; x and y are not read.
    /// </summary>
    public static void draw(Graphics g, int x, int y, int l, int h, int offx, int offy, double fakx, double faky)
    {
        int i, j, hh, p, q, r, s, t, u;
        int siz = 10;
        int von = 0;
        int bis = 750;

        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

        // Fit to 90% of the width: for an x extent of 1000 and l = 900, fakx = faky = 900 / 1000 *
        // 0.9 = 0.81. Each grenzen call rescans all 750 rows.
        if (l > 0)
        {
            j = grenzen(2) - grenzen(1);
            fakx = Convert.ToDouble(l) / Convert.ToDouble(j) * 0.9;
            faky = fakx;
        }
        // Runs after the width block, so when only h is positive the height fit wins and both axes
        // share one factor.
        if (h > 0)
        {
            hh = grenzen(4) - grenzen(3);
            fakx = Convert.ToDouble(h) / Convert.ToDouble(hh) * 0.9;
            faky = fakx;
        }
        // With both sizes given, the axes are scaled separately, so the drawing is stretched to
        // fill both directions.
        if (l > 0 && h > 0)
        {
            j = grenzen(2) - grenzen(1);
            hh = grenzen(4) - grenzen(3);
            fakx = Convert.ToDouble(l) / Convert.ToDouble(j) * 0.9;
            faky = Convert.ToDouble(h) / Convert.ToDouble(hh) * 0.9;
        }

        for (i = von; i < bis; i++)
        {
            // Any nonzero flag counts here, while grenzen only counts rows whose flag is exactly
            // 1.
            if (draw_data[i, 0] != 0)
            {
                Pen pen = new Pen(Color.Black);
                // Style codes 0 to 4 map to Solid, Dash, DashDot, DashDotDot and Dot; any other
                // code leaves the pen solid.
                switch (draw_data[i, 8])
                {
                    case 0: pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid; break;
                    case 1: pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash; break;
                    case 2: pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot; break;
                    case 3: pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot; break;
                    case 4: pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot; break;
                }

                pen.Width = draw_data[i, 9];
                p = (int)(offx + draw_data[i, 2] * fakx);
                q = (int)(offy + draw_data[i, 3] * faky);
                r = (int)(draw_data[i, 4] * fakx);
                s = (int)(draw_data[i, 5] * faky);
                t = draw_data[i, 6];
                u = draw_data[i, 7];
                // Column 8 is read a second time as a font size, so a text row with size 12 gets a
                // height of 12 * faky points, at least 1.
                siz = (int)(draw_data[i, 8] * faky);
                // Scaled positions and sizes are raised to at least 1, so a negative or zero value
                // draws at the edge or as a one-pixel shape instead of being passed to GDI+.
                if (p < 1) p = 1;
                if (q < 1) q = 1;
                if (r < 1) r = 1;
                if (s < 1) s = 1;
                if (siz < 1) siz = 1;
                switch (draw_data[i, 1])
                {
                    case 0:
                        // Columns 4 and 5 are an end point here, so offx and offy are added back
                        // to the scaled value, which has already been raised to at least 1.
                        g.DrawLine(pen, p, q, offx + r, offy + s);
                        break;
                    case 1:
                        g.DrawRectangle(pen, p, q, r, s);
                        break;
                    case 2:
                        g.DrawEllipse(pen, p, q, r, s);
                        break;
                    case 3:
                        // GDI+ angles are in degrees, measured clockwise from the x axis because
                        // screen y points down; u is the sweep, not the end angle.
                        g.DrawArc(pen, p, q, r, s, t, u);
                        break;

                    case 4:
                        // Types 4 to 6 fill with a light gray diagonal hatch and no outline; each
                        // brush is disposed at the end of its using statement.
                        using (System.Drawing.Brush hatch = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, Color.LightGray, Color.White))
                            g.FillRectangle(hatch, p, q, r, s);
                        break;
                    case 5:
                        using (System.Drawing.Brush hatch = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, Color.LightGray, Color.White))
                            g.FillEllipse(hatch, p, q, r, s);
                        break;
                    case 6:
                        using (System.Drawing.Brush hatch = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, Color.LightGray, Color.White))
                            g.FillPie(hatch, p, q, r, s, t, u);
                        break;

                    case 7:
                        g.FillRectangle(Brushes.WhiteSmoke, p, q, r, s);
                        break;
                    case 8:
                        g.FillEllipse(Brushes.Black, p, q, r, s);
                        break;
                    case 9:
                        g.FillPie(Brushes.WhiteSmoke, p, q, r, s, t, u);
                        break;

                    case 10:
                        g.FillRectangle(Brushes.Blue, p, q, r, s);
                        break;

                    case 11:
                        // The font is built per row from the scaled size; a missing draw_txt entry
                        // reaches DrawString as is.
                        Font ArialFont = new Font("Arial", siz);
                        if (u <= 0)
                            g.DrawString(draw_txt[i], ArialFont, Brushes.Black, p, q);
                        else
                            using (StringFormat format = new StringFormat(StringFormatFlags.DirectionVertical))
                                g.DrawString(draw_txt[i], ArialFont, Brushes.Black, p, q, format);
                        ArialFont.Dispose();
                        break;

                    case 12:
                        // Closed quadrilateral with a horizontal top edge from (x2, y3) to (x4,
                        // y3); the right side drops to y7 and the left side to y5. These points
                        // are scaled from the raw columns without the minimum of 1.
                        Point[] points = new Point[5];
                        points[0].X = (int)(offx + draw_data[i, 2] * fakx);
                        points[0].Y = (int)(offy + draw_data[i, 3] * faky);
                        points[1].X = (int)(offx + draw_data[i, 4] * fakx);
                        points[1].Y = (int)(offy + draw_data[i, 3] * faky);
                        points[2].X = (int)(offx + draw_data[i, 4] * fakx);
                        points[2].Y = (int)(offy + draw_data[i, 7] * faky);
                        points[3].X = (int)(offx + draw_data[i, 2] * fakx);
                        points[3].Y = (int)(offy + draw_data[i, 5] * faky);
                        points[4].X = (int)(offx + draw_data[i, 2] * fakx);
                        points[4].Y = (int)(offy + draw_data[i, 3] * faky);
                        Pen pen1 = new System.Drawing.Pen(Color.Black, draw_data[i, 9]);
                        System.Drawing.Brush Brush1 = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.LightVertical, Color.Black, Color.LightGray);
                        g.FillPolygon(Brush1, points);
                        g.DrawPolygon(pen1, points);
                        pen1.Dispose();
                        Brush1.Dispose();
                        break;

                    case 13:
                        g.FillEllipse(Brushes.White, p, q, r, s);
                        break;

                    case 14:
                        g.FillEllipse(Brushes.LightGray, p, q, r, s);
                        break;

                    case 15:
                        // points, pen1 and Brush1 were declared in the case 12 section; C# switch
                        // sections share one scope, so this case reuses those names and must
                        // assign them first.
                        pen1 = new System.Drawing.Pen(Color.Black, draw_data[i, 9]);
                        Brush1 = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, Color.Black, Color.LightGray);
                        // Both lists are mapped with the same scale and offset as the rows.
                        points = new Point[FuellPoly1.Count];

                        for (int k = 0; k < FuellPoly1.Count; k++)
                        {
                            points[k].X = (int)(offx + FuellPoly1[k].X * fakx);
                            points[k].Y = (int)(offy + FuellPoly1[k].Y * faky);
                        }

                        g.FillPolygon(Brush1, points);
                        g.DrawPolygon(pen1, points);

                        points = new Point[FuellPoly2.Count];

                        for (int k = 0; k < FuellPoly2.Count; k++)
                        {
                            points[k].X = (int)(offx + FuellPoly2[k].X * fakx);
                            points[k].Y = (int)(offy + FuellPoly2[k].Y * faky);
                        }

                        g.FillPolygon(Brush1, points);
                        g.DrawPolygon(pen1, points);
                        pen1.Dispose();
                        Brush1.Dispose();
                        break;
                }
                pen.Dispose();
            }
        }
    }

    /// <summary>
    /// Returns the bounding box of all rows whose flag is 1: was = 1 gives min x, 2 max x, 3 min y,
    /// 4 max y, and any other value gives 0. With no such row the results stay 50000 and -50000.
    /// </summary>
    public static int grenzen(int was)
    {
        int xmin = 0;
        int xmin_ges = 50000;
        int x1max = 0;
        int xmax_ges = -50000;
        int ymin = 0;
        int ymin_ges = 50000;
        int y1max = 0;
        int ymax_ges = -50000;

        for (int i = 0; i < 750; i++)
        {
            if (draw_data[i, 0] == 1)
            {
                // Types 13 to 15 match no case, so the row adds whatever bounds are still held
                // from the last matched row, or 0 if none has matched yet.
                switch (draw_data[i, 1])
                {
                    case 0: // line							xs, ys	xe, ye	pen  typ
                        xmin = Math.Min(draw_data[i, 2], draw_data[i, 4]);
                        x1max = Math.Max(draw_data[i, 2], draw_data[i, 4]);
                        ymin = Math.Min(draw_data[i, 3], draw_data[i, 5]);
                        y1max = Math.Max(draw_data[i, 3], draw_data[i, 5]);
                        break;

                    case 1: //rec								x, y		l, h	pen  typ
                    case 2:	//ell								x, y		l, h	pen  typ
                    case 3: //arc								x, y		l, h	pen  typ	aw, ew
                    case 4:	//rec only hatch			x, y		l, h		typ
                    case 5:	//ell only hatch			x, y		l, h		typ
                    case 6:	//Pie to hatch				x, y		l, h		typ	aw, ew
                    case 7:	//rec only					x, y		l, h		typ
                    case 8:	//ell only					x, y		l, h		typ
                    case 9:	//Pie only					x, y		l, h		typ	aw, ew
                    case 10: //fill rec only			x, y		l, h		typ
                        xmin = draw_data[i, 2];
                        x1max = draw_data[i, 2] + draw_data[i, 4];
                        ymin = draw_data[i, 3];
                        y1max = draw_data[i, 3] + draw_data[i, 5];
                        break;

                    case 11: // string							x, y							tex
                        xmin = draw_data[i, 2];
                        x1max = draw_data[i, 2];
                        ymin = draw_data[i, 3];
                        y1max = draw_data[i, 3];
                        break;

                    case 12: // polygon						xs, ys	xe, ye	pen  typ					+zy
                        xmin = Math.Min(draw_data[i, 2], draw_data[i, 4]);
                        x1max = Math.Max(draw_data[i, 2], draw_data[i, 4]);
                        ymin = Math.Min(draw_data[i, 3], draw_data[i, 5]);
                        y1max = Math.Max(draw_data[i, 3], draw_data[i, 5]);
                        ymin = Math.Min(draw_data[i, 7], ymin);
                        y1max = Math.Max(draw_data[i, 7], y1max);
                        break;
                }
                // xmin_ges and ymin_ges hold the running minima, xmax_ges and ymax_ges the running
                // maxima. They start at 50000 and -50000, so row bounds beyond those limits are
                // clamped.
                xmin_ges = Math.Min(xmin_ges, xmin);
                xmax_ges = Math.Max(xmax_ges, x1max);
                ymin_ges = Math.Min(ymin_ges, ymin);
                ymax_ges = Math.Max(ymax_ges, y1max);
            }
        }
        switch (was)
        {
            case 1:
                return xmin_ges;
            case 2:
                return xmax_ges;
            case 3:
                return ymin_ges;
            case 4:
                return ymax_ges;
        }
        return 0;
    }
}

/// <summary>
/// Writes the zei_data table, plus an optional legend, as an AC1009 DXF text file. Every entity
/// goes on the IXLAVIO layer.
/// </summary>
public class cl_dxf_out
{
    /// <summary>
    /// Same column layout as draw_data, but a separate table. legende[0] == "1" switches the legend
    /// on, and entries 3 to 29 are its lines.
    /// </summary>
    public static int[,] zei_data = new int[750, 10];
    public static string[] zei_txt = new string[750];
    public static string[] legende = new string[30];

    /// <summary>
    /// The tables are static, so creating any instance clears the rows and legend that every other
    /// user of this class sees.
    /// </summary>
    public cl_dxf_out()
    {
        for (int j = 0; j < 750; j++)
        {
            for (int i = 0; i < 10; i++)
                zei_data[j, i] = 0;

            zei_txt[j] = "";
        }

        for (int i = 0; i < 30; i++)
            legende[i] = "";
    }

    /// <summary>
    /// ToString follows the current culture, so a decimal comma such as "12,5" becomes "12.5", the
    /// separator DXF readers expect.
    /// </summary>
    private string out_fl(double zahl)
    {
        return zahl.ToString().Replace(",", ".");
    }

    /// <summary>
    /// Writes the header with version AC1009 and a global line type scale of 100. It then writes
    /// the line type table and opens the ENTITIES section that the entity writers append to and
    /// end_dxf closes.
    /// </summary>
    private void start_dxf(StreamWriter file)
    {
        file.WriteLine("  0");
        file.WriteLine("SECTION");
        file.WriteLine("  2");
        file.WriteLine("HEADER");
        file.WriteLine("  9");
        file.WriteLine("$ACADVER");
        file.WriteLine("  1");
        file.WriteLine("AC1009");
        file.WriteLine("  9");
        file.WriteLine("$LTSCALE");
        file.WriteLine(" 40");
        file.WriteLine("100.0");
        file.WriteLine("  0");
        file.WriteLine("ENDSEC");
        file.WriteLine("  0");
        file.WriteLine("SECTION"); // Tables
        file.WriteLine("  2");
        file.WriteLine("TABLES");

        // In each LTYPE entry, group 73 is the number of dash elements, 40 the total pattern
        // length and each 49 one element, with negative values for gaps.
        file.WriteLine("  0");
        file.WriteLine("TABLE");
        file.WriteLine("  2");
        file.WriteLine("LTYPE");
        file.WriteLine(" 70");
        file.WriteLine("    25");
        file.WriteLine("  0");
        file.WriteLine("LTYPE");
        file.WriteLine("  2");
        file.WriteLine("CONTINUOUS");
        file.WriteLine(" 70");
        file.WriteLine("    64");
        file.WriteLine("  3");
        file.WriteLine("Ausgezogene Linie");
        file.WriteLine(" 72");
        file.WriteLine("    65");
        file.WriteLine(" 73");
        file.WriteLine("     0");
        file.WriteLine(" 40");
        file.WriteLine("0.0");

        // Pattern check: 0.25 + 0.125 + 0.25 + 0.125 + 0 + 0.125 = 0.875, the length given in
        // group 40; a 0.0 element is a dot.
        file.WriteLine("  0");
        file.WriteLine("LTYPE");
        file.WriteLine("  2");
        file.WriteLine("RAND2");
        file.WriteLine(" 70");
        file.WriteLine("    64");
        file.WriteLine("  3");
        file.WriteLine("__.__.__.__.__.__.__.__.__.__.__.__.__.__.__.__");
        file.WriteLine(" 72");
        file.WriteLine("    65");
        file.WriteLine(" 73");
        file.WriteLine("     6");
        file.WriteLine(" 40");
        file.WriteLine("0.875");
        file.WriteLine(" 49");
        file.WriteLine("0.25");
        file.WriteLine(" 49");
        file.WriteLine("-0.125");
        file.WriteLine(" 49");
        file.WriteLine("0.25");
        file.WriteLine(" 49");
        file.WriteLine("-0.125");
        file.WriteLine(" 49");
        file.WriteLine("0.0");
        file.WriteLine(" 49");
        file.WriteLine("-0.125");

        file.WriteLine("  0");
        file.WriteLine("LTYPE");
        file.WriteLine("  2");
        file.WriteLine("MITTE");
        file.WriteLine(" 70");
        file.WriteLine("    64");
        file.WriteLine("  3");
        file.WriteLine("____ _ ____ _ ____ _ ____ _ ____ _ ____ _ ____ ");
        file.WriteLine(" 72");
        file.WriteLine("    65");
        file.WriteLine(" 73");
        file.WriteLine("     4");
        file.WriteLine(" 40");
        file.WriteLine("2.0");
        file.WriteLine(" 49");
        file.WriteLine("1.25");
        file.WriteLine(" 49");
        file.WriteLine("-0.25");
        file.WriteLine(" 49");
        file.WriteLine("0.25");
        file.WriteLine(" 49");
        file.WriteLine("-0.25");

        // STRICHPUNKT is defined, but no style code in write_dxf refers to it.
        file.WriteLine("  0");
        file.WriteLine("LTYPE");
        file.WriteLine("  2");
        file.WriteLine("STRICHPUNKT");
        file.WriteLine(" 70");
        file.WriteLine("    64");
        file.WriteLine("  3");
        file.WriteLine("__ . __ . __ . __ . __ . __ . __ . __ . __ . __");
        file.WriteLine(" 72");
        file.WriteLine("    65");
        file.WriteLine(" 73");
        file.WriteLine("     4");
        file.WriteLine(" 40");
        file.WriteLine("1.0");
        file.WriteLine(" 49");
        file.WriteLine("0.5");
        file.WriteLine(" 49");
        file.WriteLine("-0.25");
        file.WriteLine(" 49");
        file.WriteLine("0.0");
        file.WriteLine(" 49");
        file.WriteLine("-0.25");

        file.WriteLine("  0");
        file.WriteLine("LTYPE");
        file.WriteLine("  2");
        file.WriteLine("GESTRICHELT");
        file.WriteLine(" 70");
        file.WriteLine("    64");
        file.WriteLine("  3");
        file.WriteLine("__ __ __ __ __ __ __ __ __ __ __ __ __ __ __ __");
        file.WriteLine(" 72");
        file.WriteLine("    65");
        file.WriteLine(" 73");
        file.WriteLine("     2");
        file.WriteLine(" 40");
        file.WriteLine("0.75");
        file.WriteLine(" 49");
        file.WriteLine("0.5");
        file.WriteLine(" 49");
        file.WriteLine("-0.25");

        file.WriteLine("  0");
        file.WriteLine("LTYPE");
        file.WriteLine("  2");
        file.WriteLine("GESTRICHELT2");
        file.WriteLine(" 70");
        file.WriteLine("    64");
        file.WriteLine("  3");
        file.WriteLine("_ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _");
        file.WriteLine(" 72");
        file.WriteLine("    65");
        file.WriteLine(" 73");
        file.WriteLine("     2");
        file.WriteLine(" 40");
        file.WriteLine("0.375");
        file.WriteLine(" 49");
        file.WriteLine("0.25");
        file.WriteLine(" 49");
        file.WriteLine("-0.125");

        file.WriteLine("  0");
        file.WriteLine("ENDTAB");

        file.WriteLine("  0");
        file.WriteLine("ENDSEC"); // Tablesend

        // The bare 0 and 2 are group codes like the padded "  0" lines above, since DXF reads
        // group codes as integers.
        file.WriteLine(0);// Entities
        file.WriteLine("SECTION");
        file.WriteLine(2);
        file.WriteLine("ENTITIES");
    }

    /// <summary>
    /// Must come last: it closes the ENTITIES section that start_dxf opened and marks the end of
    /// the file.
    /// </summary>
    private void end_dxf(StreamWriter file)
    {
        file.WriteLine(0);
        file.WriteLine("ENDSEC");
        file.WriteLine(0);
        file.WriteLine("EOF");
    }

    /// <summary>
    /// Group 8 names the layer, 10/20/30 the start point and 11/21/31 the end point. No group 6 is
    /// written, so the entity gets the default line type.
    /// </summary>
    private void line_dxf(StreamWriter file, double xs, double ys, double zs, double xe, double ye, double ze)
    {
        file.WriteLine(0);
        file.WriteLine("LINE");
        file.WriteLine(8);
        file.WriteLine("IXLAVIO");
        file.WriteLine(10);
        file.WriteLine(out_fl(xs));
        file.WriteLine(20);
        file.WriteLine(out_fl(ys));
        file.WriteLine(30);
        file.WriteLine(out_fl(zs));
        file.WriteLine(11);
        file.WriteLine(out_fl(xe));
        file.WriteLine(21);
        file.WriteLine(out_fl(ye));
        file.WriteLine(31);
        file.WriteLine(out_fl(ze));
    }

    /// <summary>
    /// By this point y is already flipped upward, so (xs, ys) is the top left corner and the box is
    /// traced right, down, left and back up by subtracting y.
    /// </summary>
    private void rec_dxf(StreamWriter file, double xs, double ys, double x, double y)
    {
        line_dxf(file, xs, ys, 0.0, xs + x, ys, 0.0);
        line_dxf(file, xs + x, ys, 0.0, xs + x, ys - y, 0.0);
        line_dxf(file, xs + x, ys - y, 0.0, xs, ys - y, 0.0);
        line_dxf(file, xs, ys - y, 0.0, xs, ys, 0.0);
    }

    private void circle_dxf(StreamWriter file, double xm, double ym, double zm, double radius)
    {
        file.WriteLine(0);
        file.WriteLine("CIRCLE");
        file.WriteLine(8);
        file.WriteLine("IXLAVIO");
        file.WriteLine(10);
        file.WriteLine(out_fl(xm));
        file.WriteLine(20);
        file.WriteLine(out_fl(ym));
        file.WriteLine(30);
        file.WriteLine(out_fl(zm));
        file.WriteLine(40);
        file.WriteLine(out_fl(radius));
    }

    /// <summary>
    /// DXF arcs run counter-clockwise from angle 50 to angle 51, in degrees.
    /// </summary>
    private void arc_dxf(StreamWriter file, double xm, double ym, double zm, double radius, double aw, double ew)
    {
        file.WriteLine(0);
        file.WriteLine("ARC");
        file.WriteLine(8);
        file.WriteLine("IXLAVIO");
        file.WriteLine(10);
        file.WriteLine(out_fl(xm));
        file.WriteLine(20);
        file.WriteLine(out_fl(ym));
        file.WriteLine(30);
        file.WriteLine(out_fl(zm));
        file.WriteLine(40);
        file.WriteLine(out_fl(radius));
        file.WriteLine(50);
        file.WriteLine(out_fl(aw));
        file.WriteLine(51);
        file.WriteLine(out_fl(ew));
    }

    /// <summary>
    /// The insertion point is shifted right by one text height and down by 1.35 heights from the
    /// screen anchor; with th = 2, (10, -5) becomes (12, -7.7).
    /// </summary>
    private void text_dxf(StreamWriter file, double xs, double ys, double zs, double th, string t)
    {
        file.WriteLine(0);
        file.WriteLine("TEXT");
        file.WriteLine(8);
        file.WriteLine("IXLAVIO");
        file.WriteLine(10);
        file.WriteLine(out_fl(xs + th));
        file.WriteLine(20);
        file.WriteLine(out_fl(ys - th * 1.35));
        file.WriteLine(30);
        file.WriteLine(out_fl(zs));
        file.WriteLine(40);
        file.WriteLine(out_fl(th));
        file.WriteLine(1);
        file.WriteLine(t);
    }

    /// <summary>
    /// Same as line_dxf but adds group 6, which must name a line type defined in start_dxf.
    /// </summary>
    private void schraff_linie_dxf(StreamWriter file, String ltype, double xs, double ys, double zs, double xe, double ye, double ze)
    {
        file.WriteLine(0);
        file.WriteLine("LINE");
        file.WriteLine(8);
        file.WriteLine("IXLAVIO");
        file.WriteLine(6);
        file.WriteLine(ltype);
        file.WriteLine(10);
        file.WriteLine(out_fl(xs));
        file.WriteLine(20);
        file.WriteLine(out_fl(ys));
        file.WriteLine(30);
        file.WriteLine(out_fl(zs));
        file.WriteLine(11);
        file.WriteLine(out_fl(xe));
        file.WriteLine(21);
        file.WriteLine(out_fl(ye));
        file.WriteLine(31);
        file.WriteLine(out_fl(ze));
    }

    /// <summary>
    /// Screen units are divided by fak, and y is negated to turn the downward screen axis into the
    /// upward DXF axis. An error while writing closes the file, which may then be left partly
    /// written, and is passed on to the caller.
    /// </summary>
    public void write_dxf(string fileName, double fak)
    {
        int i = 0;
        StreamWriter file = null;

        try
        {
            file = new StreamWriter(fileName);

            start_dxf(file);

            // Only rows with flag 1 are exported. Types 4 to 9 and 12 to 15 have no case and are
            // left out.
            for (i = 0; i < 750; i++)
            {
                if (zei_data[i, 0] == 1)
                {
                    switch (zei_data[i, 1])
                    {
                        case 0: // line
									// Style codes 1 to 4 pick the line types that match draw's
									// Dash, DashDot, DashDotDot and Dot. Code 0 writes a plain
									// line, and any other code writes nothing for the row.
									switch (zei_data[i, 8])
                            {
                                case 0: line_dxf(file, (zei_data[i, 2]) / fak, (-zei_data[i, 3]) / fak, 0.0, (zei_data[i, 4]) / fak, (-zei_data[i, 5]) / fak, 0.0); break;
                                case 1: schraff_linie_dxf(file, "GESTRICHELT", (zei_data[i, 2]) / fak, (-zei_data[i, 3]) / fak, 0.0, (zei_data[i, 4]) / fak, (-zei_data[i, 5]) / fak, 0.0); break;
                                case 2: schraff_linie_dxf(file, "RAND2", (zei_data[i, 2]) / fak, (-zei_data[i, 3]) / fak, 0.0, (zei_data[i, 4]) / fak, (-zei_data[i, 5]) / fak, 0.0); break;
                                case 3: schraff_linie_dxf(file, "MITTE", (zei_data[i, 2]) / fak, (-zei_data[i, 3]) / fak, 0.0, (zei_data[i, 4]) / fak, (-zei_data[i, 5]) / fak, 0.0); break;
                                case 4: schraff_linie_dxf(file, "GESTRICHELT2", (zei_data[i, 2]) / fak, (-zei_data[i, 3]) / fak, 0.0, (zei_data[i, 4]) / fak, (-zei_data[i, 5]) / fak, 0.0); break;
                            }
                            break;

                        case 1: //rec
                            rec_dxf(file, (zei_data[i, 2]) / fak, (-zei_data[i, 3]) / fak, (zei_data[i, 4]) / fak, (zei_data[i, 5]) / fak);
                            break;

                        case 2: //ell
                            // Exported as a circle centred in the bounding box, with radius width
                            // / 2; the height only shifts the centre, so ellipses lose their
                            // shape.
                            circle_dxf(file, (zei_data[i, 2]) / fak + (zei_data[i, 4]) / fak / 2.0, (-zei_data[i, 3]) / fak - (zei_data[i, 5]) / fak / 2.0, 0.0, (zei_data[i, 4]) / fak / 2.0);
                            break;

                        case 3: //arc
                            double aw, ew;
                            double xm = (zei_data[i, 2]) / fak + (zei_data[i, 4]) / fak / 2.0;
                            double ym = (-zei_data[i, 3]) / fak - (zei_data[i, 5]) / fak / 2.0;

                            // Flipping y turns a clockwise screen angle a into 360 - a, so a sweep
                            // of u from t becomes a counter-clockwise arc from 360 - t - u to 360
                            // - t. Example: t = 0, u = 90 gives 270 to 360.
                            aw = 360 - zei_data[i, 6] - zei_data[i, 7];
                            ew = 360 - zei_data[i, 6];
                            arc_dxf(file, xm, ym, 0.0, (zei_data[i, 4]) / fak / 2.0, aw, ew);
                            break;

                        case 10: // fill rec only
                            // Filled rectangles are exported as the same four outline lines as
                            // type 1.
                            goto case 1;

                        case 11: // string
                            // Text height is fixed at 8 screen units; column 8 is not used here.
                            text_dxf(file, (zei_data[i, 2]) / fak, (-zei_data[i, 3]) / fak, 0.0, (8.0) / fak, zei_txt[i]);
                            break;
                    }
                }
            }

            if (legende[0] == "1")
                for (i = 3; i < 30; i++)
                {
                    text_dxf(file, (-300.0) / fak, (0 - i * 22) / fak, 0.0, (12.0) / fak, legende[i]);
                }

            end_dxf(file);

            file.Close();
        }
        catch
        {
            // file is still null when the StreamWriter constructor itself fails, so only an opened
            // writer is closed before the exception is rethrown.
            if (file != null) file.Close();
            throw;
        }

    }
}
