/*
 * Checks Form1's text outlining into dxfAText and NC, the S and F word replacement, the gear
 * fields, and settings that must survive a restart. Restart differs from Harness.Start: it reloads
 * Properties.Settings from disk without resetting them. So the restart tests change values through
 * controls or handlers, close the form, then check what a fresh Form1 shows. The text tests
 * measure only the Line entities in dxfAText, using their extents, offsets and total lengths.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SOLBENEX.Tests
{
    public class SecondPartTests
    {
        // 設定を Reset せずにディスクから読み直して起動する (前回終了時の保存値が Load で戻る)
        static Form1 Restart()
        {
            // Reload discards the in-memory values and reads the stored ones, so anything the
            // previous form did not persist is lost here.
            Properties.Settings.Default.Reload();
            var form = new Form1();
            // Showing the form raises Load, which copies the settings into the controls. The
            // caller must close the returned form.
            form.Show();
            return form;
        }

        [Fact]
        public void TextOutlineGivesEntitiesAndNc()
        {
            Harness.Sta(() =>
            {
                // With checkBoxTR off the whole string is outlined at once. Width 20 and angle 0
                // fix the expected extent.
                var form = Harness.Start(s => { s.D_checkBoxTR = false; s.D_F1tTextW = "20"; s.D_F1tTextA = "0"; });
                try
                {
                    Harness.Control<TextBox>(form, "F1textAL").Text = "L";
                    Harness.Control<ComboBox>(form, "F1comboBox1").Text = "DejaVu Sans";
                    Harness.Click(form, "button4_Click");
                    var dxf = Harness.Get<netDxf.DxfDocument>(form, "dxfAText");
                    var lines = dxf.Entities.Lines.ToList();
                    Assert.NotEmpty(lines);
                    // 文字列の幅は F1tTextW (20) に、中心は原点に来る
                    var xs = lines.SelectMany(l => new[] { l.StartPoint.X, l.EndPoint.X }).ToList();
                    // Precision 1 rounds both values to one decimal before comparing, so a span of
                    // 19.96 passes as 20.0.
                    Assert.Equal(20.0, xs.Max() - xs.Min(), 1);
                    Assert.Equal(0.0, (xs.Max() + xs.Min()) / 2, 1);
                    // アウトラインが NC になって textBox1 に入る
                    string nc = Harness.Control<TextBox>(form, "textBox1").Text;
                    Assert.Contains("M3", nc);
                    // The leftmost X is formatted with up to three decimals, matching the expected
                    // NC text. A G01 to that coordinate must therefore appear in the program.
                    Assert.Contains("G01X" + xs.Min().ToString("0.0##"), nc);
                }
                finally { form.Close(); }
            });
        }

        // 文字をアウトライン化して dxfAText の線分を返す
        static System.Collections.Generic.List<netDxf.Entities.Line> Outline(Form1 form, string text, bool perGlyph, bool bezier)
        {
            // Each call sets all four inputs before clicking, so later calls on the same form do
            // not inherit earlier text or mode. Only Line entities are returned.
            Harness.Control<CheckBox>(form, "checkBoxTR").Checked = perGlyph;
            Harness.Control<CheckBox>(form, "checkBoxBezier").Checked = bezier;
            Harness.Control<TextBox>(form, "F1textAL").Text = text;
            Harness.Control<ComboBox>(form, "F1comboBox1").Text = "DejaVu Sans";
            Harness.Click(form, "button4_Click");
            return Harness.Get<netDxf.DxfDocument>(form, "dxfAText").Entities.Lines.ToList();
        }

        [Fact]
        public void TextOutlineTurnsByTheAngleField()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start(s => { s.D_F1tTextW = "20"; s.D_F1tTextA = "90"; });
                try
                {
                    // Width 20 turned by 90 degrees should appear as a Y span of 20 centred on 0.
                    var lines = Outline(form, "L", false, false);
                    var ys = lines.SelectMany(l => new[] { l.StartPoint.Y, l.EndPoint.Y }).ToList();
                    // 90° 回すと幅 20 が縦になる
                    Assert.Equal(20.0, ys.Max() - ys.Min(), 1);
                    Assert.Equal(0.0, (ys.Max() + ys.Min()) / 2, 1);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void TextOutlinePerGlyphPlacesColumnsBySpacing()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start(s => { s.D_F1tTextW = "20"; s.D_F1tTextA = "0"; s.D_F1tTextS = "2"; });
                try
                {
                    var lines = Outline(form, "LL", true, true);
                    Assert.NotEmpty(lines);
                    // Halving the list assumes both identical glyphs give the same number of
                    // lines, with the first half belonging to the left one.
                    int half = lines.Count / 2;
                    Func<System.Collections.Generic.IEnumerable<netDxf.Entities.Line>, double> minX = ls => ls.Min(l => Math.Min(l.StartPoint.X, l.EndPoint.X));
                    // 列幅 20/2 = 10 に文字送り 2 を足した分だけ 2 文字目がずれる
                    Assert.Equal(12.0, minX(lines.Skip(half)) - minX(lines.Take(half)), 2);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void TextOutlinePerGlyphKeepsRowsAndCurves()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start(s => { s.D_F1tTextW = "20"; s.D_F1tTextA = "0"; s.D_F1tTextH = "0"; s.D_F1tTextHB = "100"; });
                try
                {
                    // 2 行の "L": 行の間隔は文字の高さと同じ単位 (重ならず、離れすぎない)
                    var lines = Outline(form, "L\nL", true, false);
                    int half = lines.Count / 2;
                    Func<System.Collections.Generic.IEnumerable<netDxf.Entities.Line>, double> minY = ls => ls.Min(l => Math.Min(l.StartPoint.Y, l.EndPoint.Y));
                    Func<System.Collections.Generic.IEnumerable<netDxf.Entities.Line>, double> maxY = ls => ls.Max(l => Math.Max(l.StartPoint.Y, l.EndPoint.Y));
                    // h is the first row's height. The first row lies above the second, so pitch
                    // is its bottom minus the second row's bottom, and it must lie between h and
                    // 1.5 h.
                    double h = maxY(lines.Take(half)) - minY(lines.Take(half));
                    double pitch = minY(lines.Take(half)) - minY(lines.Skip(half));
                    Assert.InRange(pitch, h, 1.5 * h);
                    // 曲線を分割した "O" は 1 文字でも全体モードと同じ形 (3 次ベジェ)
                    Func<System.Collections.Generic.List<netDxf.Entities.Line>, double> length = ls => ls.Sum(l => Math.Sqrt(Math.Pow(l.EndPoint.X - l.StartPoint.X, 2) + Math.Pow(l.EndPoint.Y - l.StartPoint.Y, 2)));
                    // The same letter in whole-string and per-glyph mode, both with curve
                    // splitting on, must give the same total outline length to two decimals.
                    Assert.Equal(length(Outline(form, "O", false, true)), length(Outline(form, "O", true, true)), 2);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void SFReplaceLeavesTheTouchLineFeed()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    // The first line is a G38.2 touch move with F100. Only S500 and F200.5 on the
                    // second line are expected to change.
                    Harness.Control<TextBox>(form, "textBox1").Text = "G91G38.2Z-10.F100\r\nG01X1.S500F200.5";
                    Harness.Control<TextBox>(form, "textBoxSendS").Text = "800";
                    Harness.Control<TextBox>(form, "textBoxSendF").Text = "150";
                    Harness.Click(form, "buttonSF_Click");
                    // F200.5 is replaced as a whole word, fraction included, while the touch line
                    // keeps its F100.
                    Assert.Equal("G91G38.2Z-10.F100\r\nG01X1.S800F150", Harness.Control<TextBox>(form, "textBox1").Text);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void ZDownSurvivesARestart()
        {
            Harness.Sta(() =>
            {
                // D_UpZ is preset so the test can confirm that storing Z down leaves Z up alone.
                var form = Harness.Start(s => s.D_UpZ = "3.0");
                try
                {
                    Harness.Control<TextBox>(form, "F1tMovZdown").Text = "-7.5";
                    // Calling the field's MouseLeave handler is what stores its text into D_DownZ
                    // here.
                    Harness.Call(form, "F1tMovZdown_MouseLeave", form, EventArgs.Empty);
                    Assert.Equal("-7.5", Properties.Settings.Default.D_DownZ);
                    Assert.Equal("3.0", Properties.Settings.Default.D_UpZ);
                }
                finally { form.Close(); }
                // Reload reads from disk, so both values must already be persisted once the first
                // form has closed.
                form = Restart();
                try
                {
                    Assert.Equal("-7.5", Harness.Control<TextBox>(form, "F1tMovZdown").Text);
                    Assert.Equal("3.0", Harness.Control<TextBox>(form, "F1tMovZup").Text);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void GearFieldsSurviveARestartAndMakeAGear()
        {
            Harness.Sta(() =>
            {
                // 新しいユーザーとして起動 (保存済みの user.config を消す)、歯車タブに触れずに終了
                var data = Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                // Deletes user.config in every LocalApplicationData subfolder whose name starts
                // with SOLBENEX.Tests, so the next start sees default values. CreateDirectory
                // returns the folder's DirectoryInfo whether or not the folder existed.
                foreach (var dir in data.GetDirectories().SelectMany(d => d.GetDirectories("SOLBENEX.Tests*")))
                    File.Delete(Path.Combine(dir.FullName, "user.config"));
                // One start and close with the gear tab untouched, then a second start, so the
                // default module must survive that round trip.
                Restart().Close();
                var form = Restart();
                try
                {
                    Assert.Equal("2.0", Harness.Control<TextBox>(form, "textBoxGm").Text);
                    // MouseLeave on the module field is what recomputes the pitch-circle label.
                    Harness.Call(form, "textBoxGm_MouseLeave", form, EventArgs.Empty);
                    Assert.Equal("ピッチ円： 40.0", Harness.Control<Label>(form, "labelGPD").Text);   // m2 × z20
                    Harness.Click(form, "buttonMakeGear_Click");
                    // Making a gear writes its outline into dxfAText, the same document the text
                    // tests read.
                    Assert.NotEmpty(Harness.Get<netDxf.DxfDocument>(form, "dxfAText").Entities.Lines);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void DrawingOffsetSurvivesARestart()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                var form3 = Harness.Get<Form3>(form, "form3");
                // Values are set only on Form3's controls. Disposing Form3 and closing Form1 must
                // persist them without any further click.
                Harness.Get<NumericUpDown>(form3, "F3numericDxfX").Value = 12.5m;
                Harness.Get<NumericUpDown>(form3, "F3numericDxfY").Value = -7;
                Harness.Get<NumericUpDown>(form3, "F3numericDxfZ").Value = 3;
                form3.Dispose(); form.Close();
                form = Restart();
                form3 = Harness.Get<Form3>(form, "form3");
                try
                {
                    // All three offsets must come back, in X, Y, Z order, after Reload.
                    Assert.Equal(new[] { 12.5m, -7m, 3m }, new[] { "X", "Y", "Z" }.Select(a => Harness.Get<NumericUpDown>(form3, "F3numericDxf" + a).Value));
                }
                finally { form3.Dispose(); form.Close(); }
            });
        }

        [Fact]
        public void LoadRestoresValuesOfBothParts()
        {
            Harness.Sta(() =>
            {
                // The setting names and control names differ. For example, D_textBoxCAM_AppF shows
                // up in textBoxCAM_AppFA, D_RetractX in F1tMovRX, and D_checkBoxNTouch in
                // checkBoxNTouchA.
                var form = Harness.Start(s => { s.D_textBoxCAM_L = "555"; s.D_textBoxCAM_AppF = "44"; s.D_RetractX = "12.5"; s.D_checkBoxNTouch = true; });
                try
                {
                    Assert.Equal("555", Harness.Control<TextBox>(form, "textBoxCAM_L").Text);
                    Assert.Equal("44", Harness.Control<TextBox>(form, "textBoxCAM_AppFA").Text);
                    Assert.Equal("12.5", Harness.Control<TextBox>(form, "F1tMovRX").Text);
                    Assert.True(Harness.Control<CheckBox>(form, "checkBoxNTouchA").Checked);
                }
                finally { form.Close(); }
            });
        }
    }
}
