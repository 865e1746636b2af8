/*
 * Tests the form's drawing-to-program conversion and its NC editing helpers from input to output.
 * Each test builds its input, either a DXF file written by WriteDxf or program text placed in
 * textBox1, and drives the form through Harness by setting private fields, clicking handlers or
 * calling private methods. It then reads the resulting program text, label or control state back.
 * Points turns program text into move end points, so the geometric checks can test whether each
 * point lies on the intended curve. Each test makes its own form and temp files inside
 * Harness.Sta, then closes and deletes them in finally, so no state carries from one test to the
 * next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace SOLBENEX.Tests
{
    public class HelperTests
    {
        /// <summary>A DXF with the given HEADER version and ENTITIES pairs, written to a temp file.</summary>
        static string WriteDxf(string version, params string[] entityPairs)
        {
            // A new GUID per call gives every test its own file, so tests never overwrite each
            // other's drawing.
            string path = Path.Combine(Path.GetTempPath(), "helper-" + Guid.NewGuid().ToString("N") + ".dxf");
            // The HEADER holds only $ACADVER (group 9, then group 1 with the version), which is
            // the one value the R12 test varies; the ENTITIES section is left open for the
            // caller's pairs.
            var lines = new List<string> { "0", "SECTION", "2", "HEADER", "9", "$ACADVER", "1", version, "0", "ENDSEC",
                                           "0", "SECTION", "2", "ENTITIES" };
            // The caller passes alternating group-code and value lines, so the array must have an
            // even length with each code before its value.
            lines.AddRange(entityPairs);
            lines.AddRange(new[] { "0", "ENDSEC", "0", "EOF" });
            // One item per line, which is the group-code/value layout DXF text uses.
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>The end point of every move line (X/Y modal: a missing word keeps its value).</summary>
        static List<double[]> Points(string program)
        {
            // Both coordinates start at 0, so a first line with only Y5. gives (0,5).
            var points = new List<double[]>();
            double x = 0, y = 0;
            // Splitting on both CRLF and LF lets this read the form's CRLF text as well as
            // single-line fragments.
            foreach (string line in program.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                // A word is matched anywhere on the line, inside a comment too, and "X1." parses
                // as 1 because the digit group also takes the dot.
                Match mx = Regex.Match(line, @"X(-?[0-9.]+)"), my = Regex.Match(line, @"Y(-?[0-9.]+)");
                // Lines with neither word, such as G90 or M05, add no point.
                if (!mx.Success && !my.Success) continue;
                if (mx.Success) x = double.Parse(mx.Groups[1].Value, CultureInfo.InvariantCulture);
                if (my.Success) y = double.Parse(my.Groups[1].Value, CultureInfo.InvariantCulture);
                // After (3,4), the line "G01X5." adds (5,4), because the missing Y keeps its last
                // value.
                points.Add(new[] { x, y });
            }
            return points;
        }

        [Fact]
        public void ConvertingADrawingFlattensTheEllipseAndTheSplineOntoTheirCurves()
        {
            // Ellipse: centre (100,100), semi-major 5 along (3,4), semi-minor 2.
            // Spline: quadratic, knots 0 0 0 1 2 2 2, two spans; x = 10t, y = 5t², so y = x²/20.
            string dxf = WriteDxf("AC1015",
                "0", "ELLIPSE", "8", "0", "10", "100", "20", "100", "30", "0", "11", "3", "21", "4", "31", "0", "40", "0.4", "41", "0", "42", "6.283185307",
                "0", "SPLINE", "8", "0", "70", "8", "71", "2", "72", "7", "73", "4",
                "40", "0", "40", "0", "40", "0", "40", "1", "40", "2", "40", "2", "40", "2",
                "10", "0", "20", "0", "30", "0", "10", "5", "20", "0", "30", "0", "10", "15", "20", "10", "30", "0", "10", "20", "20", "20", "30", "0");
            // Every form test runs its body through Harness.Sta, and cleanup happens inside that
            // same call.
            Harness.Sta(() =>
            {
                // The assertions below depend on these two settings: at least 12 ellipse points,
                // and spline points every 0.25 in t.
                var form = Harness.Start(s => { s.D_F1tELL = "12"; s.D_F1tSPL = "0.25"; });
                try
                {
                    Harness.Set(form, "sDXFfileName", dxf);
                    Harness.Click(form, "button1_Click");
                    string program = Harness.Control<TextBox>(form, "textBox1").Text;

                    // These are the unit direction of the major axis (3,4)/5.
                    double cos = 0.6, sin = 0.8;
                    int onEllipse = 0, onSpline = 0;
                    // Points at the origin are left out, so the moves to and from X0Y0 count
                    // against neither curve.
                    foreach (double[] p in Points(program).Where(p => p[0] != 0 || p[1] != 0))
                    {
                        double dx = p[0] - 100, dy = p[1] - 100;
                        // Rotating into the ellipse's axes and dividing by the semi-axes gives
                        // u²+v² = 1 on the curve. For example, (103,104) gives dx 3 and dy 4, so u
                        // = (1.8+3.2)/5 = 1 and v = (−2.4+2.4)/2 = 0.
                        double u = (dx * cos + dy * sin) / 5, v = (-dx * sin + dy * cos) / 2;
                        // The 3e-3 band allows for coordinates printed to three decimals.
                        if (Math.Abs(u * u + v * v - 1) < 3e-3) onEllipse++;
                        else
                        {
                            // A point that is off the ellipse must lie on the parabola. For
                            // example, (15, 11.25) gives 225/20 = 11.25.
                            Assert.True(Math.Abs(p[1] - p[0] * p[0] / 20) < 2e-3, $"({p[0]}, {p[1]}) lies on neither curve\n{program}");
                            onSpline++;
                        }
                    }
                    Assert.True(onEllipse >= 12, program);
                    Assert.True(onSpline >= 8, program);  // t = 0.25 … 2 in both spans
                    Assert.Contains("X12.5", program);     // t = 1.25: x 12.5, y 7.813 (second span)
                    Assert.Contains("Y7.813", program);
                    Assert.Empty(Harness.Messages);
                }
                finally { form.Close(); File.Delete(dxf); }
            });
        }

        [Fact]
        public void AnEllipticalArcIsCutFromItsStartToItsEndOnly()
        {
            // The upper half (parameters 0 to π) of an ellipse about (50,50), 20 by 10.
            string dxf = WriteDxf("AC1015",
                "0", "ELLIPSE", "8", "0", "10", "50", "20", "50", "30", "0", "11", "10", "21", "0", "31", "0", "40", "0.5", "41", "0", "42", "3.141592654");
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    Harness.Set(form, "sDXFfileName", dxf);
                    Harness.Click(form, "button1_Click");
                    string program = Harness.Control<TextBox>(form, "textBox1").Text;
                    // The origin is dropped, as in the test above, because the arc never reaches
                    // it.
                    List<double[]> points = Points(program).Where(p => p[0] != 0 || p[1] != 0).ToList();
                    // No point may fall below the centre line y = 50, so the lower half, with
                    // parameters π to 2π, is never cut.
                    Assert.All(points, p => Assert.True(p[1] >= 50 - 1e-3, program));
                    // Parameter π/2 is the top of the minor axis, 0.5 × 10 = 5 above the centre.
                    // This equality needs the output to read exactly X50. and Y55.
                    Assert.Contains(points, p => p[0] == 50 && p[1] == 55);
                }
                finally { form.Close(); File.Delete(dxf); }
            });
        }

        [Fact]
        public void AnR12DrawingIsReadThroughTheVersionFallback()
        {
            // The line is drawn from (30,40) to (1,2); the end nearest the origin is cut from.
            string dxf = WriteDxf("AC1009", "0", "LINE", "8", "0", "10", "30", "20", "40", "30", "0", "11", "1", "21", "2", "31", "0");
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    Harness.Set(form, "sDXFfileName", dxf);
                    Harness.Click(form, "button1_Click");
                    Assert.Empty(Harness.Messages);
                    List<double[]> points = Points(Harness.Control<TextBox>(form, "textBox1").Text);
                    // Finding (1,2) immediately followed by (30,40) shows the line was cut in
                    // reverse, starting from its end nearer the origin.
                    int from = points.FindIndex(p => p[0] == 1 && p[1] == 2), to = points.FindIndex(p => p[0] == 30 && p[1] == 40);
                    Assert.True(from >= 0 && to == from + 1);
                    // The file still holds its old version after conversion, so reading it did not
                    // rewrite it.
                    Assert.Contains("AC1009", File.ReadAllText(dxf)); // the drawing itself is left as it was
                }
                finally { form.Close(); File.Delete(dxf); }
            });
        }

        [Fact]
        public void AGeneratedProgramStatesOnlyTheCoordinatesThatChange()
        {
            // Only whole numbers are passed, so ToString gives no culture-dependent decimal
            // separator.
            Func<double, double, double, double, string[]> line = (x1, y1, x2, y2) => new[] { "0", "LINE", "8", "0",
                "10", x1.ToString(), "20", y1.ToString(), "30", "0", "11", x2.ToString(), "21", y2.ToString(), "31", "0" };
            // The four lines form a closed 10 by 10 square, drawn corner to corner.
            string dxf = WriteDxf("AC1015", line(0, 0, 10, 0).Concat(line(10, 0, 10, 10)).Concat(line(10, 10, 0, 10)).Concat(line(0, 10, 0, 0)).ToArray());
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    Harness.Set(form, "sDXFfileName", dxf);
                    Harness.Click(form, "button1_Click");
                    string program = Harness.Control<TextBox>(form, "textBox1").Text;
                    var corners = new[] { "0,0", "10,0", "10,10", "0,10" };
                    // The points are formatted the same way, so 10.0 becomes "10" and matches the
                    // corner strings.
                    Assert.All(corners, c => Assert.Contains(c, Points(program).Select(p => p[0] + "," + p[1])));

                    // The passes (the footer's return to X0Y0 is written after them) name only
                    // the coordinates that change, and no rapid is left that goes nowhere.
                    double? x = null, y = null;
                    // Text from the last M05 onward is cut off to exclude the footer, and only G00
                    // and G01 lines are kept. Splitting on CRLF alone fits the form's output.
                    foreach (string l in program.Substring(0, program.LastIndexOf("M05")).Split(new[] { "\r\n" }, StringSplitOptions.None).Where(l => Regex.IsMatch(l, "^G0[01]")))
                    {
                        Match mx = Regex.Match(l, @"X(-?[0-9.]+)"), my = Regex.Match(l, @"Y(-?[0-9.]+)");
                        // A bare G00 would be a rapid with no target.
                        Assert.True(l != "G00", program);
                        // x starts as null, so the first X always passes; after that, every X word
                        // must differ from the previous one.
                        if (mx.Success) { Assert.NotEqual(x, double.Parse(mx.Groups[1].Value, CultureInfo.InvariantCulture)); x = double.Parse(mx.Groups[1].Value, CultureInfo.InvariantCulture); }
                        if (my.Success) { Assert.NotEqual(y, double.Parse(my.Groups[1].Value, CultureInfo.InvariantCulture)); y = double.Parse(my.Groups[1].Value, CultureInfo.InvariantCulture); }
                    }
                }
                finally { form.Close(); File.Delete(dxf); }
            });
        }

        [Fact]
        public void ADroppedProgramIsShownAndAnotherFileIgnored()
        {
            // (A dropped .dxf asks whether to convert, so only a program and another file are dropped.)
            string nc = Path.Combine(Path.GetTempPath(), "helper-" + Guid.NewGuid().ToString("N") + ".nc");
            // It has the same name with another extension, so only the extension separates the two
            // drops.
            string other = Path.ChangeExtension(nc, ".png");
            File.WriteAllText(nc, "G90\r\nG01X1.Y1.F100\r\n");
            File.WriteAllText(other, "G01X9.Y9.\r\n");
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    TextBox text = Harness.Control<TextBox>(form, "textBox1");
                    // The handler is called directly with a FileDrop data object holding one path,
                    // as a real drop would deliver it.
                    Action<string> drop = file => Harness.Call(form, "textBox1_DragDrop", form,
                        new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

                    drop(nc);
                    // The program file's content appears unchanged, down to its trailing CRLF.
                    Assert.Equal("G90\r\nG01X1.Y1.F100\r\n", text.Text);

                    drop(other);
                    // After the .png is dropped, the box is empty and does not show that file's
                    // G-code.
                    Assert.Equal("", text.Text);
                }
                finally { form.Close(); File.Delete(nc); File.Delete(other); }
            });
        }

        [Fact]
        public void ArcToLinesPutsG01PointsOnTheArc()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    var text = Harness.Control<TextBox>(form, "textBox1");
                    // G03 from (50,0) with I0 J10 has its centre at (50,10) and radius 10, and
                    // ends at (60,10), a quarter turn away.
                    text.Text = "G90\r\nG01 X50. Y0. F100\r\nG03 X60. Y10. I0. J10.\r\n";
                    Harness.Click(form, "buttonAtoL_Click");
                    Assert.DoesNotMatch(@"(?m)^G03", text.Text);   // 円弧は (コメント) だけに残る
                    var points = Points(text.Text);
                    Assert.True(points.Count > 10);
                    // Every point, the G01 start (50,0) included, must be 10 from the centre to
                    // two decimals.
                    Assert.All(points, p => Assert.Equal(10, Math.Sqrt((p[0] - 50) * (p[0] - 50) + (p[1] - 10) * (p[1] - 10)), 2));   // 中心 (50,10)
                    // The last point is the arc's exact end word, not a rounded chord point.
                    Assert.EndsWith("X60.Y10.", text.Text.TrimEnd());
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void ArcToLinesKeepsTheLastLineAndFollowsRadiusArcs()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    var text = Harness.Control<TextBox>(form, "textBox1");
                    // Each call replaces the text, runs the conversion and returns the result.
                    Func<string, string> atoL = nc => { text.Text = nc; Harness.Click(form, "buttonAtoL_Click"); return text.Text; };
                    // Programs with no arcs come back as they were, whether or not the last line
                    // ends with a line break.
                    Assert.Equal("G90\r\nG01X1.Y1.F100", atoL("G90\r\nG01X1.Y1.F100"));   // 最終行に改行なし
                    Assert.Equal("G90\r\nG01X1.\r\n(END)", atoL("G90\r\nG01X1.\r\n(END)"));
                    Assert.Equal("G90\r\nG28X0.Y0.", atoL("G90\r\nG28X0.Y0."));
                    // One of the three trailing blank lines is dropped.
                    Assert.Equal("G90\r\nG01X1.\r\n\r\n", atoL("G90\r\nG01X1.\r\n\r\n\r\n"));
                    // With 101 lines before a blank line, the final G01X2. must still be present.
                    Assert.EndsWith("X2.", atoL(string.Concat(Enumerable.Repeat("G01X1.\r\n", 101)) + "\r\nG01X2.\r\n"));

                    // Half circles by R. (中心 (5,0)), and G03 with R- (中心 (3,-4), the long way round).
                    var points = Points(atoL("G90\r\nG01X0.Y0.F100\r\nG02X10.Y0.R5.\r\nG03X0.Y0.R5.\r\n"));
                    Assert.All(points, p => Assert.Equal(5, Math.Sqrt((p[0] - 5) * (p[0] - 5) + p[1] * p[1]), 2));
                    // The chord is 6, so the centre lies √(25−9) = 4 off the chord midpoint (3,0).
                    // The negative R picks the centre (3,−4).
                    points = Points(atoL("G90\r\nG01X0.Y0.F100\r\nG03X6.Y0.R-5.\r\n"));
                    Assert.True(points.Count > 10);
                    Assert.All(points, p => Assert.Equal(5, Math.Sqrt((p[0] - 3) * (p[0] - 3) + (p[1] + 4) * (p[1] + 4)), 2));
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void RotatingKeepsTheLastLineAndHalfCircleCentres()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start(s => s.D_F1tSA = "-90");   // 回転 0°
                try
                {
                    // NC_Affine is called directly on text, with no button or text box involved.
                    Func<string, string> affine = nc => (string)Harness.Call(form, "NC_Affine", nc);
                    // As in arc-to-lines, three trailing line breaks come back as two.
                    Assert.Equal("G01X1.\r\n\r\n", affine("G01X1.\r\n\r\n\r\n"));
                    Assert.Equal("G01X1.\r\n(END)", affine("G01X1.\r\n(END)"));
                    Assert.Equal("G01X1.\r\nG01X2.", affine("G01X1.\r\nG01X2."));
                    Assert.EndsWith("X2.", affine(string.Concat(Enumerable.Repeat("G01X1.\r\n", 101)) + "\r\nG01X2.\r\n"));
                    Assert.Equal("G01\r\nG02X10.I5.\r\nG03X0I-5.", affine("G01X0.Y0.\r\nG02X10.Y0.R5.\r\nG03X0.Y0.R5.\r\n"));
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void SFReplacesAFractionalSpeedWhole()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    Harness.Control<TextBox>(form, "textBox1").Text = "G01X1.S500.5F200";
                    Harness.Control<TextBox>(form, "textBoxSendS").Text = "800";
                    Harness.Control<TextBox>(form, "textBoxSendF").Text = "150";
                    Harness.Click(form, "buttonSF_Click");
                    // Both the whole S word and the whole F word are replaced, so no ".5" from
                    // S500.5 remains.
                    Assert.Equal("G01X1.S800F150", Harness.Control<TextBox>(form, "textBox1").Text);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void CommentAndUncommentTheSelectedLines()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    var text = Harness.Control<TextBox>(form, "textBox1");
                    text.Text = "G01X1.\r\nG01Y2.\r\nM30";
                    // Fourteen characters are "G01X1." (6), CRLF (2) and "G01Y2." (6), which
                    // covers the first two lines and leaves M30 unselected.
                    text.Select(0, 14);
                    Harness.Click(form, "コメントToolStripMenuItem_Click");
                    Assert.Equal("(G01X1.)\r\n(G01Y2.)\r\nM30", text.Text);
                    // Each bracketed line is 2 characters longer, so 8 + 2 + 8 = 18 covers the
                    // same two lines.
                    text.Select(0, 18);
                    Harness.Click(form, "コメントを解除ToolStripMenuItem_Click");
                    Assert.Equal("G01X1.\r\nG01Y2.\r\nM30", text.Text);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void TheTimeEstimateCountsCutsAndArcsButNotRapids()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    // G01 10 mm, G02 half circle r5 (5π), G03 full circle r5 (10π); rapids and the
                    // X in the comment are not cut.
                    Harness.Control<TextBox>(form, "textBox1").Text =
                        "G90\r\nG00X10.Y0.\r\nG01X20.F100 (X99.)\r\nG02X30.Y0.I5.\r\nG03I-5.\r\nG00X0.Y0.\r\n";
                    Harness.Control<TextBox>(form, "textBoxNcDistanceF").Text = "100";
                    Harness.Click(form, "buttonNcDistance_Click");
                    // The cut length is 10 + 5π + 10π ≈ 57.1 mm, which at 100 mm/min is about 0.6
                    // min. The G03I-5. with no end point is a full circle about (25,0).
                    double mm = 10 + 15 * Math.PI;
                    // The whole label is compared, so its format, including the one-decimal
                    // rounding, must match exactly.
                    Assert.Equal("加工時間：約 " + (mm / 100).ToString("0.0") + " [分] ( " + mm.ToString("0.0") + "[mm] / 100[mm/min] )",
                                 Harness.Control<Label>(form, "labelTotalD").Text);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void AnObtuseOutsideCornerIsSplitTangentToTheToolCircle()
        {
            Harness.Sta(() =>
            {
                // This setting turns on the corner handling whose "(SPLIT)" line is asserted
                // below.
                var form = Harness.Start(s => s.D_checkBoxE_Cr = true);
                try
                {
                    // G41 up the Y axis, then a 45° right turn at (0,10): the outside corner is cut
                    // by the two stretched offset segments and a link between them.
                    string result = (string)Harness.Call(form, "OffsetNCProgram",
                        "G01X0.Y0.\r\nG41G01X0.Y10.\r\nX10.Y20.\r\nG40X30.Y20.\r\n", 1f);
                    string[] lines = result.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                    int split = Array.FindIndex(lines, l => l.Contains("(SPLIT)"));
                    Assert.True(split > 0, result);
                    // These are the end points of the line before the split and of the split line
                    // itself.
                    double[] a = Points(lines[split - 1])[0], b = Points(lines[split])[0];
                    // Each stretch is tan(π/16) ≈ 0.199 (offset · tan((π − 135°)/4)), and the link
                    // touches the offset circle around the corner at its middle.
                    Assert.Equal(-1, a[0], 3);
                    // The turn from +Y to (1,1)/√2 is 45°, so the inner angle is 135° and the
                    // stretch is tan((π − 3π/4)/4) = tan(π/16).
                    Assert.Equal(10 + Math.Tan(Math.PI / 16), a[1], 3);
                    // The midpoint is taken relative to the corner (0,10), and its distance from
                    // the corner must equal the offset of 1.
                    double mx = (a[0] + b[0]) / 2, my = (a[1] + b[1]) / 2 - 10;
                    Assert.Equal(1, Math.Sqrt(mx * mx + my * my), 2);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void TheOffsetAndSharpCornerBoxesFollowTheirSettings()
        {
            Harness.Sta(() =>
            {
                // With the offset box on, its group must start enabled, and with the sharp-corner
                // box off, its twin must start unchecked.
                var form = Harness.Start(s => { s.D_checkBoxOffset = true; s.D_checkBoxE = false; });
                try
                {
                    Assert.True(Harness.Control<GroupBox>(form, "groupBoxOffset").Enabled);
                    Assert.False(Harness.Control<CheckBox>(form, "checkBoxEA").Checked);   // the 文字 page's twin
                    Harness.Control<CheckBox>(form, "checkBoxEA").Checked = true;
                    // Checking the twin also checks checkBoxE.
                    Assert.True(Harness.Control<CheckBox>(form, "checkBoxE").Checked);
                    Harness.Control<CheckBox>(form, "checkBoxOffset").Checked = false;
                    Assert.False(Harness.Control<GroupBox>(form, "groupBoxOffset").Enabled);

                    // The handler is called with thumb position 40, and the length box shows it
                    // with one decimal.
                    Harness.Call(form, "vScrollBar1_Scroll", form, new ScrollEventArgs(ScrollEventType.ThumbPosition, 40));
                    Assert.Equal("40.0", Harness.Control<TextBox>(form, "textBoxMoveLength").Text);

                    Harness.Control<TextBox>(form, "textBoxCAM_L").Text = "321";
                    // Switching to tabPage3 copies textBoxCAM_L into its twin there.
                    Harness.Get<TabControl>(form, "tabControl1").SelectedTab = Harness.Get<TabPage>(form, "tabPage3");
                    Assert.Equal("321", Harness.Control<TextBox>(form, "textBoxCAM_LA").Text);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void CompensationKeepsTheWordsOfBlocksWithoutAMoveAndReadsG04AsADwell()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start(s => s.D_checkBoxE_Cr = false);
                try
                {
                    // CRLF is turned into LF so the expected strings can use \n.
                    Func<string, string> offset = nc => ((string)Harness.Call(form, "OffsetNCProgram", nc, 1f)).Replace("\r\n", "\n");
                    // G40 on a block of its own: the waiting move keeps its F word and the queued M08,
                    // and ends 1 to its left, on the line as on the arc (radius 10 + 1).
                    Assert.EndsWith("\nX10.Y11.F200\nM08(G40)\n",
                        offset("G01X0.Y0.\r\nG41G01X0.Y10.\r\nX10.Y10.F200\r\nM08\r\nG40"));
                    // The offset arc has radius 11. Its start is where x = −1 meets that circle,
                    // at y = √(121−1) ≈ 10.954, so I1.J-10.954 points back to the centre (0,0) and
                    // the arc ends at (11,0).
                    Assert.EndsWith("\nG02X11.Y0I1.J-10.954F200\nM08(G40)\n",
                        offset("G01X0.Y0.\r\nG41G01X0.Y10.\r\nG02X10.Y0.I0.J-10.F200\r\nM08\r\nG40"));
                    // G41 with a D word on a block of its own: the word stays, ahead of the first move.
                    Assert.StartsWith("G01X0.Y0.\nD01\nG01X-1.Y11.F100(G41)\n",
                        offset("G01X0.Y0.\r\nG41D01\r\nG01X0.Y10.F100\r\nX10.Y10.\r\nG40X10.Y20."));
                    // A G04 dwell waits with the queued blocks: its X is a time, and G01 stays modal.
                    Assert.Equal("G01X0.Y0.\nG01X-1.Y11.(G41)\nG04X1.\nX9.Y11.\nX10.Y20.(G40)\n",
                        offset("G01X0.Y0.\r\nG41G01X0.Y10.\r\nG04X1.\r\nX10.Y10.\r\nG40X10.Y20."));
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void TheG41G42ButtonRefusesAnOffsetThatIsNotANumber()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    Harness.Control<TextBox>(form, "textBox1").Text = "G41G01X0.Y10.";
                    // An expression is not a number, so the button must show the
                    // incomplete-settings message.
                    Harness.Control<TextBox>(form, "F1tOfset").Text = "0.1*2";
                    Harness.Click(form, "buttonG4142_Click");
                    Assert.Contains("入力設定が不完全です。", Harness.Messages);
                    // The program text is left untouched after the refusal.
                    Assert.Equal("G41G01X0.Y10.", Harness.Control<TextBox>(form, "textBox1").Text);
                }
                finally { form.Close(); }
            });
        }
    }
}
