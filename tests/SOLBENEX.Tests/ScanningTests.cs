/*
 * Runs Form1's three scanning routines end to end and checks the NC program each one writes to
 * textBox1. Each test builds a drawing in one of two ways: netDxf entities saved by SaveDxf, or
 * raw group-code text loaded through Dxf and E. It then starts a form with fixed settings and runs
 * one routine. InOrder checks that chosen lines appear in the given order, so other lines may come
 * between them. Scanning1 gets the loaded document directly. Scanning2 and Scanning3 instead read
 * the file named in the private sDXFfileName field when their button handler runs, and Scanning2
 * also needs tabPage6 selected first. Each Run helper closes its form in finally, so a failed
 * assertion still closes the window.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;
using Xunit;

namespace SOLBENEX.Tests
{
    /// <summary>Scanning2 (tabPage6, start points at small circles) and Scanning3 (tabPage8, area fill)
    /// through button1_Click and button3_Click_1, on a DXF written to a temp file.</summary>
    public class ScanningTests
    {
        /// <summary>
        /// Builds a 2D line, so that Square and the tests can describe contours by coordinates
        /// alone.
        /// </summary>
        static Line L(double x1, double y1, double x2, double y2) => new Line(new Vector2(x1, y1), new Vector2(x2, y2));

        // 反時計回りの正方形 (左下から)
        static EntityObject[] Square(double x, double y, double s) =>
            new EntityObject[] { L(x, y, x + s, y), L(x + s, y, x + s, y + s), L(x + s, y + s, x, y + s), L(x, y + s, x, y) };

        /// <summary>
        /// Adds every entity to a new document and saves it under a GUID-named file in the temp
        /// folder, so separate calls get separate files. Returns the full path, ready for
        /// sDXFfileName.
        /// </summary>
        static string SaveDxf(params EntityObject[] entities)
        {
            var doc = new DxfDocument();
            foreach (var e in entities) doc.Entities.Add(e);
            string path = Path.Combine(Path.GetTempPath(), "scan-" + Guid.NewGuid() + ".dxf");
            doc.Save(path);
            return path;
        }

        // lines が program の行として、この順に現れる
        static void InOrder(string program, params string[] lines)
        {
            // Splits on CRLF only, so a program line matches only if the program uses CRLF line
            // ends.
            string[] all = program.Split(new[] { "\r\n" }, StringSplitOptions.None);
            int at = 0;
            foreach (string line in lines)
            {
                // Each search starts just after the previous match, so expected lines must come in
                // the given order but need not be adjacent. For program lines A, B, A, the call
                // InOrder(p, "A", "A") matches indexes 0 and 2. Every comparison is a whole-line,
                // exact, case-sensitive match.
                int i = Array.IndexOf(all, line, at);
                // The message includes the whole program, so a failure can be read without
                // rerunning.
                Assert.True(i >= 0, "'" + line + "' not found after line " + at + " in:\n" + program);
                at = i + 1;
            }
        }

        // ENTITIES だけの DXF を書いて読む (画層・ポリライン・スプラインを含められる)
        static DxfDocument Dxf(params string[] entities)
        {
            string path = Path.Combine(Path.GetTempPath(), "scan-" + Guid.NewGuid() + ".dxf");
            // Writes a minimal file: a HEADER with only $ACADVER, then an ENTITIES section with
            // the given entity texts, closed by ENDSEC and EOF. Each entity text must already end
            // in a newline, as E produces.
            File.WriteAllText(path, "0\nSECTION\n2\nHEADER\n9\n$ACADVER\n1\nAC1015\n0\nENDSEC\n0\nSECTION\n2\nENTITIES\n"
                + string.Concat(entities) + "0\nENDSEC\n0\nEOF\n");
            // Loading raw group codes through netDxf lets tests use layers, LWPOLYLINE bulges and
            // SPLINE knots without building the objects by hand.
            return DxfDocument.Load(path);
        }

        // 要素 1 つ: 種類と (グループコード, 値) の並び
        static string E(string type, params object[] codeValues) =>
            "0\n" + type + "\n" + string.Concat(codeValues.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture) + "\n"));

        // Scanning1 (tabPage5) に文書を直接渡す。setup はフォーム表示後の操作
        static string RunScanning1(DxfDocument dxf, Action<Form1> setup = null, Action<Properties.Settings> settings = null)
        {
            string program = null;
            Harness.Sta(() =>
            {
                // 分岐を選ぶ設定も既定どおりに置く (オフセットなし、原点に近い要素から)
                var form = Harness.Start(s =>
                {
                    // The 900 and 300 set here show up in the expected programs as S900 and F300.
                    // The other values are fixed so that results do not depend on settings left by
                    // earlier runs.
                    s.D_textBoxCAM_L = "900"; s.D_textBoxCAM_F = "300"; s.D_textBoxCAM_Ps = "1"; s.D_textBoxCAM_Dw = "0";
                    s.D_F1comboBoxIndexNum = 0; s.D_checkBoxOffset = false; s.D_radioButtonCAM_Cen = true; s.D_radioButtonCAM_Near = false; s.D_radioButtonCAM_Cir = false;
                    // Runs after the defaults, so a test can override any of them, as the offset
                    // test does with D_F1tOfset.
                    settings?.Invoke(s);
                });
                try
                {
                    // Runs on the started form before Scanning1, for control changes the settings
                    // do not cover, such as checkBox2.
                    setup?.Invoke(form);
                    form.Scanning1(dxf);
                    program = Harness.Control<TextBox>(form, "textBox1").Text;
                }
                finally { form.Close(); }
            });
            return program;
        }

        [Fact]
        public void Scanning1ShiftsEveryCircleByTheOriginCircleAndCutsEachOnce()
        {
            // 原点円 (5,5) より前の円 (10,0) も (-5,-5) 移動する
            string program = RunScanning1(Dxf(E("CIRCLE", 8, "0", 10, 10, 20, 0, 40, 1), E("CIRCLE", 8, "ORIGIN", 10, 5, 20, 5, 40, 0.5),
                E("LINE", 8, "0", 10, 5, 20, 5, 11, 15, 21, 5)), f => Harness.Control<CheckBox>(f, "checkBox2").Checked = true);
            InOrder(program, "G00X0.0Y0.0", "G01X10.0F300", "G00X4.0Y-5.0", "G03X6.0Y-5.0I1.0F300", "G03X4.0Y-5.0I-1.0F300", "M30");
            // 原点円が無ければ移動なし、円は 1 回だけ切る
            program = RunScanning1(Dxf(E("CIRCLE", 8, "0", 10, 10, 20, 0, 40, 1)), f => Harness.Control<CheckBox>(f, "checkBox2").Checked = true);
            // Without a circle on the ORIGIN layer, a message naming the layer is recorded and
            // coordinates stay as drawn, so the circle is cut starting from (9,0).
            Assert.Contains("原点レイヤ名： ORIGIN の円がありませんでした。", Harness.Messages);
            InOrder(program, "G00X9.0Y0.0", "G03X11.0Y0.0I1.0F300", "G03X9.0Y0.0I-1.0F300", "M05");
            // Exactly two arc lines means the single circle gives one pair of half arcs, so it is
            // not cut twice.
            Assert.Equal(2, program.Split(new[] { "\r\n" }, StringSplitOptions.None).Count(l => l.StartsWith("G02") || l.StartsWith("G03")));
        }

        [Fact]
        public void Scanning1CutsAReversedClockwiseBulgeCounterclockwise()
        {
            // 線 (1,0)-(10,0) の先に、(20,0) から (10,0) へ時計回りの半円 (下側)。逆向きにつなぐと G03
            string program = RunScanning1(Dxf(E("LINE", 10, 1, 20, 0, 11, 10, 21, 0), E("LWPOLYLINE", 90, 2, 70, 0, 10, 20, 20, 0, 42, -1, 10, 10, 20, 0)));
            // Bulge -1 from (20,0) to (10,0) is a clockwise half circle of radius 5 around (15,0).
            // Run backwards from the line's end at (10,0), it turns counterclockwise. That gives
            // G03, with I5.0 as the offset from (10,0) to the centre.
            InOrder(program, "G00X1.0Y0.0", "G01X10.0F300", "G03X20.0Y0.0I5.0F300", "M05");
        }

        [Fact]
        public void Scanning1OffsetCutsEachLoopsDeferredFirstArcAsAnArc()
        {
            // 正方形の後に長円 2 つ (最初の要素は円弧、閉じる要素は直線)。内側へ 0.5
            string Stadium(int x) => E("LWPOLYLINE", 90, 4, 70, 1, 10, x + 10, 20, 0, 42, 1, 10, x + 10, 20, 10, 10, x, 20, 10, 42, 1, 10, x, 20, 0);
            // Each stadium is a closed polyline: an arc from (x+10,0) to (x+10,10) around
            // (x+10,5), a line to (x,10), an arc down to (x,0), then the closing line. Each bulge
            // of 1 is a counterclockwise half circle of radius 5.
            var dxf = Dxf(Stadium(20), Stadium(40));
            foreach (var l in Square(0, 0, 10)) dxf.Entities.Add(l);
            // An inward offset of 0.5 shrinks each arc's radius from 5 to 4.5. That is where the J
            // values of ±4.5 and the Y values 0.5 and 9.5 come from.
            string program = RunScanning1(dxf, f => Harness.Control<CheckBox>(f, "checkBoxOffset").Checked = true, s => s.D_F1tOfset = "0.5");
            // 各長円は (x+10, 9.5) へ早送りし、残りを切ってから、後回しの最初の円弧を G03 で切る
            InOrder(program, "G01Y0.5", "M5", "G00X30.0Y9.5", "G01S900M3", "G01X20.0", "G03X20.0Y0.5J-4.5", "G01X30.0", "G03X30.0Y9.5J4.5",
                "M5", "G00X50.0", "G01S900M3", "G01X40.0", "G03X40.0Y0.5J-4.5", "G01X50.0", "G03X50.0Y9.5J4.5", "M05");
        }

        [Fact]
        public async Task Scanning1ReadsAZeroSplineStepAsOneAndAnEmptyMoveOffsetAsZero()
        {
            // 刻み 0 では終わらないので、待つ時間を限る
            var run = Task.Run(() => RunScanning1(Dxf(E("SPLINE", 71, 1, 40, 0, 40, 0, 40, 1, 40, 1, 10, 1, 20, 1, 10, 11, 20, 1)),
                f => Harness.Control<TextBox>(f, "F1tMovX").Text = "", s => s.D_F1tSPL = "0"));
            // Task.WhenAny returns whichever task finishes first, so the assertion fails after 60
            // seconds instead of the test hanging. The degree-1 spline with knots 0,0,1,1 is the
            // straight segment (1,1)-(11,1), so one cut along X is expected.
            Assert.True(await Task.WhenAny(run, Task.Delay(60000)) == run, "Scanning1 did not end");
            // Awaiting the finished task just returns its program. With the empty move offset read
            // as zero, the start stays at (1,1).
            InOrder(await run, "G00X1.0Y1.0", "G01S900M3", "G01X11.0F300", "M05");
        }

        /// <summary>
        /// Runs Scanning2 through button1_Click with 900 and 300 as speed and feed. Each name in
        /// check is looked up on the form: a CheckBox is cleared, and anything else is cast to
        /// RadioButton and selected, so any other control type throws.
        /// </summary>
        static string RunScanning2(string dxf, params string[] check)
        {
            string program = null;
            Harness.Sta(() =>
            {
                var form = Harness.Start(s => { s.D_textBoxCAM_L = "900"; s.D_textBoxCAM_F = "300"; s.D_textBoxCAM_Ps = "1"; s.D_textBoxCAM_Dw = "0"; });
                try
                {
                    // tabPage6, the Scanning2 page, is selected before the click that runs the
                    // routine.
                    Harness.Control<TabControl>(form, "tabControl2").SelectedTab = Harness.Get<TabPage>(form, "tabPage6");
                    // ラジオボタンは選び、チェックボックス (最後は開始点に戻る) は外す
                    foreach (string name in check)
                    {
                        var c = Harness.Get<Control>(form, name);
                        if (c is CheckBox box) box.Checked = false; else ((RadioButton)c).Checked = true;
                    }
                    // Writes the private field directly, so no file dialog is shown.
                    Harness.Set(form, "sDXFfileName", dxf);
                    Harness.Click(form, "button1_Click");
                    program = Harness.Control<TextBox>(form, "textBox1").Text;
                    // Every Scanning2 run also checks two side effects: the G4142 conversion
                    // button is enabled, and labelTotalD starts with the machining-time text.
                    Assert.True(Harness.Control<Button>(form, "buttonG4142").Enabled);
                    Assert.StartsWith("加工時間：約 ", Harness.Control<Label>(form, "labelTotalD").Text);
                }
                finally { form.Close(); }
            });
            return program;
        }

        // 正方形 (10,10)-(30,30) と、小円 (15,15) から角 (10,10) への引込み線
        static string LeadInSquare() =>
            SaveDxf(Square(10, 10, 20).Concat(new EntityObject[] { L(15, 15, 10, 10), new Circle(new Vector2(15, 15), 1) }).ToArray());

        [Fact]
        public void Scanning2CutsFromTheSmallCircleWithG41AndReturnsToIt()
        {
            // No names are passed, so the defaults apply: G41, the branch drawn first, and the
            // return to the start circle. The rapid to the circle centre (15,15) follows M5 and
            // precedes the spindle start G01S900M3.
            string program = RunScanning2(LeadInSquare());
            // 分岐 (10,10) では先に作図した辺、最後は引込み線を戻って G40
            InOrder(program, "G90F100", "G92X0Y0", "( PASS-1 )", "M5", "G00X15.0Y15.0", "G01S900M3",
                "G41G01X10.0Y10.0F300", "G01X30.0", "G01Y30.0", "G01X10.0", "G01Y10.0", "G01X15.0Y15.0", "G40", "M05", "G00X0Y0", "M30");
        }

        [Fact]
        public void Scanning2TakesTheLaterBranchWithG42AndStopsWithoutReturn()
        {
            string program = RunScanning2(LeadInSquare(), "radioButtonG42", "radioButtonSecond", "checkBoxReturn");
            // radioButtonSecond takes the edge drawn last that meets (10,10), which is
            // (10,30)-(10,10) run backwards. So the first move goes up to Y30 and the square is
            // traced the other way round.
            InOrder(program, "G00X15.0Y15.0", "G42G01X10.0Y10.0F300", "G01Y30.0", "G01X30.0", "G01Y10.0", "G01X10.0", "G40");
            // The last edge and G40 must be adjacent: with checkBoxReturn cleared, there is no
            // move back to (15,15).
            Assert.Contains("G01X10.0\r\nG40\r\n", program);
        }

        [Theory]
        [InlineData("radioButtonOri", "G00X20.0Y0.0", "G00X50.0")]
        [InlineData("radioButtonCSm", "G00X50.0Y0.0", "G00X20.0")]
        public void Scanning2OrdersTheStartCircles(string order, string first, string second)
        {
            // 原点に近い方の小円が大きい
            string program = RunScanning2(SaveDxf(Square(20, 0, 10).Concat(Square(50, 0, 10))
                .Concat(new EntityObject[] { new Circle(new Vector2(20, 0), 2), new Circle(new Vector2(50, 0), 1) }).ToArray()), order);
            // With radioButtonOri the square at (20,0) is cut first. With radioButtonCSm the first
            // is the square whose circle has radius 1, at (50,0).
            InOrder(program, first, second);
        }

        [Fact]
        public void G4142TurnsTheCompensatedCutIntoOffsetCoordinates()
        {
            // 長方形 (0,0)-(100,60)、開始点は原点の小円
            string dxf = SaveDxf(L(0, 0, 100, 0), L(100, 0, 100, 60), L(100, 60, 0, 60), L(0, 60, 0, 0), new Circle(new Vector2(0, 0), 1));
            Harness.Sta(() =>
            {
                var form = Harness.Start(s => s.D_F1tOfset = "0.5");
                try
                {
                    Harness.Control<TabControl>(form, "tabControl2").SelectedTab = Harness.Get<TabPage>(form, "tabPage6");
                    Harness.Set(form, "sDXFfileName", dxf);
                    Harness.Click(form, "button1_Click");
                    // buttonG4142_Click converts the program that button1_Click has just put in
                    // textBox1, so the two clicks must come in this order.
                    Harness.Click(form, "buttonG4142_Click");
                    string program = Harness.Control<TextBox>(form, "textBox1").Text;
                    Assert.Contains("G01X99.5Y0.5F100(G41)", program);   // 進行方向の左へ 0.5
                    Assert.Contains("G01X99.5Y59.5", program);
                    // The pattern matches G40, G41 or G42 not directly followed by a closing
                    // bracket. So only bracketed forms such as (G41) may remain.
                    Assert.DoesNotMatch(@"G4[012](?!\))", program);     // 径補正はコメントだけに残る
                    Assert.Contains("(G40)", program);
                }
                finally { form.Close(); }
            });
        }

        /// <summary>
        /// Runs Scanning3 through button3_Click_1 using the B-suffixed settings. Offset and pitch
        /// are written in the current culture's float format, and the tolerance for joining strokes
        /// is fixed at 1.0. Names in check are only ever selected, so each one must be a
        /// RadioButton.
        /// </summary>
        static string RunScanning3(string dxf, float offset, float pitch, params string[] check)
        {
            string program = null;
            Harness.Sta(() =>
            {
                var form = Harness.Start(s =>
                {
                    s.D_textBoxCAM_LB = "900"; s.D_textBoxCAM_FB = "300"; s.D_textBoxCAM_PsB = "1"; s.D_textBoxCAM_DwB = "0";
                    s.D_F1tOfsetB = offset.ToString(); s.D_F1tSXYB = pitch.ToString(); s.D_F1tNextToleranceB = "1.0";
                });
                try
                {
                    foreach (string name in check) Harness.Control<RadioButton>(form, name).Checked = true;
                    Harness.Set(form, "sDXFfileName", dxf);
                    Harness.Click(form, "button3_Click_1");
                    program = Harness.Control<TextBox>(form, "textBox1").Text;
                    Assert.StartsWith("加工時間：約 ", Harness.Control<Label>(form, "labelTotalD").Text);
                }
                finally { form.Close(); }
            });
            return program;
        }

        [Fact]
        public void Scanning3FillsASquareWithStrokesAtThePitchThenCutsItsOutline()
        {
            // With pitch 2 across the 10-high square, the strokes lie at Y 0, 2, 4, 6, 8 and 10,
            // each run left to right.
            string program = RunScanning3(SaveDxf(Square(0, 0, 10)), 0, 2, "F1radioB_Ps", "radioButtonY", "radioButtonOne", "radioButtonMIN");
            // 横線を下から 2 おきに、毎回 M5 で退避。最後に輪郭
            InOrder(program, "( PASS-1 )", "M5", "G00X0.0Y0.0", "G01S900M3", "G01X10.0F300",
                "M5", "G00X0.0Y2.0", "G01X10.0F300", "G00X0.0Y4.0", "G01X10.0F300", "G00X0.0Y6.0", "G01X10.0F300",
                "G00X0.0Y8.0", "G01X10.0F300", "G00X0.0Y10.0", "G01X10.0F300",
                "G00X0.0Y0.0", "G01X10.0F300", "G01Y10.0", "G01X0.0", "G01Y0.0", "M30");
            // Six strokes plus the outline give seven M5 retreats, one before each rapid.
            Assert.Equal(7, program.Split(new[] { "\r\n" }, StringSplitOptions.None).Count(l => l == "M5"));
        }

        [Fact]
        public void Scanning3OffsetsInwardAndZigzagsAlongXWithoutRetreat()
        {
            // Offset 1 moves the outline to 1..9, so vertical strokes fall at X 1, 3, 5, 7 and 9,
            // with alternating direction.
            string program = RunScanning3(SaveDxf(Square(0, 0, 10)), 1, 2, "F1radioB_Ps", "radioButtonX", "radioButtonTwo", "radioButtonMIN");
            // 輪郭は 1 内側 (1..9)、縦線を X 方向へ往復し、次の線まで 2 (= 間隔×1.0) なので M5 なしでつなぐ
            InOrder(program, "G00X1.0Y1.0", "G01S900M3", "G01Y9.0F300", "G01X3.0", "Y1.0", "G01X5.0", "Y9.0",
                "G01X7.0", "Y1.0", "G01X9.0", "Y9.0", "M5", "G00X1.0Y1.0", "G01X9.0F300", "G01Y9.0", "G01X1.0", "G01Y1.0");
            // Only two M5 remain: one before the first stroke and one before the outline. The step
            // of 2 between strokes is within pitch 2 × tolerance 1.0, so strokes are joined by
            // G01.
            Assert.Equal(2, program.Split(new[] { "\r\n" }, StringSplitOptions.None).Count(l => l == "M5"));
        }

        [Fact]
        public void Scanning3IslandLeavesTheInnerOutlineWidenedByTheOffset()
        {
            // 外形 0..10 の中に島 4..6。オフセット 1 で外形は 1..9、島は 3..7
            string program = RunScanning3(SaveDxf(Square(0, 0, 10).Concat(Square(4, 4, 2)).ToArray()), 1, 4, "F1radioB_Is", "radioButtonY", "radioButtonOne", "radioButtonMIN");
            // With pitch 4 the strokes lie at Y 1, 5 and 9. The stroke at Y5 crosses the widened
            // island 3..7, so it is split into 1..3 and 7..9 with a rapid between them.
            InOrder(program, "G00X1.0Y1.0", "G01X9.0F300", "G00X1.0Y5.0", "G01X3.0F300", "G00X7.0", "G01X9.0F300", "G00X1.0Y9.0", "G01X9.0F300");
        }
    }
}
