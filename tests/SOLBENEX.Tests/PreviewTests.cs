/*
 * Tests the preview side: typed program text is analysed in the background into the NcAnalyzer
 * path and Form1's static extents, and errors appear in label3. The OpenTK view is also checked by
 * reading pixels back from the GL back buffer. Type sets the text, waits up to 20 s for
 * backgroundWorker1, then pumps messages for 300 ms so the redraw is done before anything is read.
 * Path reads the analyser's move list, and Pixel samples a 5×5 block for its first non-black
 * colour, so sample points need only fall within 2 pixels of a drawn line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using Xunit;

namespace SOLBENEX.Tests
{
    public class PreviewTests
    {
        const string Program =
            "O0001\r\n(TEST)\r\nG90G17\r\nG00X10.Y0\r\n( PASS-2 )\r\nM03S1000\r\nG01X30.F500\r\n" +
            "G03X30.Y20.I0J10.\r\nG02X20.Y30.R10.\r\nG00X0Y0Z5.\r\nM05\r\nM30\r\n";

        // Types the program as a user does and waits for the background analysis and the redraw.
        static void Type(Form1 form, string text)
        {
            Harness.Control<TextBox>(form, "textBox1").Text = text;
            var worker = Harness.Get<BackgroundWorker>(form, "backgroundWorker1");
            // The wait ends on the 20 s timeout without failing, and the assertions that follow
            // report any unfinished analysis.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (worker.IsBusy && DateTime.Now < end) Application.DoEvents();
            Pump();
        }

        // Lets the window show and handle what was posted to it.
        static void Pump()
        {
            for (DateTime t = DateTime.Now.AddMilliseconds(300); DateTime.Now < t;) Application.DoEvents();
        }

        /// <summary>
        /// Reads the move list that the background analysis leaves on the NCpFanuc field.
        /// </summary>
        static List<NcMove> Path(Form1 form) => Harness.Get<NcAnalyzer>(form, "NCpFanuc").Path;

        [Fact]
        public void TypedProgramGivesToolPathAndExtents()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    Type(form, Program);
                    var p = Path(form);
                    // The types are the G numbers of the moves: two rapids (the second from the
                    // PASS comment), G01, G03, G02, then the closing rapid.
                    Assert.Equal(new[] { 0, 0, 1, 3, 2, 0 }, p.ConvertAll(m => m.type));
                    Assert.Equal(new[] { 4, 5, 7, 8, 9, 10 }, p.ConvertAll(m => m.line));
                    Assert.Equal(new OpenTK.Vector3(10, 0, -2), p[1].end);          // ( PASS-2 ) → G00Z-2.
                    Assert.Equal(new OpenTK.Vector3(30, 10, -2), p[3].centre);      // I J
                    // Both (30,30) and (20,20) are 10 from the start and the end; the clockwise
                    // move with a positive R picks (30,30).
                    Assert.Equal(30, p[4].centre.X, 3); Assert.Equal(30, p[4].centre.Y, 3);   // R, CW
                    Assert.Equal(new OpenTK.Vector3(0, 0, 5), p[5].end);
                    XYZ max = Form1.MaxV, min = Form1.MinV;
                    // Max X is 40 because the G03 about (30,10) passes (40,10), so extents cover
                    // an arc's extreme and not just its end points.
                    Assert.Equal(new[] { 40f, 30f, 5f, 0f, 0f, -2f }, new[] { max.x, max.y, max.z, min.x, min.y, min.z }, new Near());
                    // An empty label3 means nothing was reported.
                    Assert.Equal("", Harness.Control<Label>(form, "label3").Text);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void G92OffsetDwellIncrementalAndZxPlaneArc()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    Type(form, "G92X100.\r\nG01X110.\r\nG04X2.\r\nG91Y5.\r\nG90G18G03X110.Z10.I0K5.\r\n");
                    var p = Path(form);
                    Assert.Equal(new[] { 2, 4, 5 }, p.ConvertAll(m => m.line));
                    // With G92X100., X110. is read as 10, and G91Y5. adds 5 to Y.
                    Assert.Equal(new OpenTK.Vector3(10, 5, 0), p[1].end);
                    Assert.Equal(new OpenTK.Vector3(10, 5, 10), p[2].end);
                    // The centre is the start (10,5,0) plus I0 K5.
                    Assert.Equal(new OpenTK.Vector3(10, 5, 5), p[2].centre);
                    // CCW seen from +Y: from Z0 through X5 to Z10
                    Assert.Contains(p[2].Points(), v => Math.Abs(v.X - 5) < 1e-3 && Math.Abs(v.Z - 5) < 1e-3);
                    Assert.Equal(10f, Form1.MaxV.z, 3);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void AValueWithoutAPointIsInThousandthsOfAMillimetre()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    Type(form, "G01 X1500 Y20.\r\n");
                    // X1500 has no point and becomes 1.5, while Y20. has one and stays 20.
                    Assert.Equal(new[] { 1.5f, 20f }, new[] { Form1.MaxV.x, Form1.MaxV.y }, new Near());
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void WhatCannotBeReadShowsItsMessageAndStopsThere()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    var label3 = Harness.Control<Label>(form, "label3");
                    Type(form, "G01X10.\r\n(OPEN\r\nG01X50.\r\n");
                    Assert.Equal("構文エラー : ( ) [ ] の組み合わせ ？", label3.Text);
                    // Reading stops at the unclosed bracket, so only the first G01 is in the path
                    // and X50. never reaches the extents.
                    Assert.Single(Path(form));
                    Assert.Equal(10f, Form1.MaxV.x);

                    Type(form, "G01X20.\r\nM98P1000\r\nG01X50.\r\n");
                    Assert.Equal("LGrbl では M98 M99 対応してません　<(＿ ＿)>", label3.Text);
                    Assert.Single(Path(form));
                    Assert.Equal(20f, Form1.MaxV.x);

                    Type(form, "G02X10.Y10.I5.R5.\r\n");
                    Assert.Equal("G02、G03 の 指令に　I J K と R が混在している？", label3.Text);

                    // The setting is changed on the shared default settings before typing, so this
                    // analysis reads with it.
                    Properties.Settings.Default.D_OSP = true;   // OSP の表では まとめて 9971
                    Type(form, "G01X20.\r\nWHILE[#1LT3]DO1\r\n");
                    Assert.Equal("LGrbl では 対応してない指令があります　<(＿ ＿)>", label3.Text);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void ViewDrawsTheCutAndHighlightsThePlayedLine()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    Type(form, Program);
                    var gl = Harness.Control<OpenTK.GLControl>(form, "glControl1");
                    Harness.Set(form, "MouseButtan_select", 1);
                    Harness.Call(form, "GlControl1_DoubleClick", gl, EventArgs.Empty);   // 範囲に合わせる: zoom 10
                    Assert.Equal(ErrorCode.NoError, GL.GetError());
                    // G01 X10→X30 (Y0) lies at the middle column, an eighth of the height from the bottom.
                    Assert.Equal(new byte[] { 0, 255, 255 }, Pixel(gl, gl.Width / 2, gl.Height / 8));

                    // Setting the index to 6 and ticking once moves playback to 7, the G01 line in
                    // 1-based numbering.
                    Harness.Set(form, "index_Now", 6);
                    Harness.Call(form, "F1timer_Tick", form, EventArgs.Empty);               // 再生: 7 行目へ
                    Assert.Equal(7, Harness.Get<int>(form, "index_Now"));
                    byte[] hi = Pixel(gl, gl.Width / 2, gl.Height / 8);
                    // The same pixel now holds the playback colour: full red, no blue and green in
                    // a narrow band.
                    Assert.True(hi[0] == 255 && hi[2] == 0 && hi[1] > 60 && hi[1] < 90, string.Join(",", hi));
                    // The label's maxima match MaxV, formatted to three decimals.
                    Assert.StartsWith("Max X:40.000 Y:30.000 Z:5.000", Harness.Control<Label>(form, "F2labelMagentaXYZmax").Text);
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void DrawingOutlineAndOffsetPathShowInTheView()
        {
            Harness.Sta(() =>
            {
                // D_DxfY 50 is the shift that puts the pink copy 50 units above the file line.
                var form = Harness.Start(s => s.D_DxfY = 50);
                string file = System.IO.Path.GetTempFileName() + ".dxf";
                try
                {
                    var doc = new netDxf.DxfDocument();
                    doc.Entities.Add(new netDxf.Entities.Line(new netDxf.Vector2(0, 0), new netDxf.Vector2(100, 0)));
                    doc.Save(file);
                    // Pumping first lets the window show before the drawing is read back.
                    Pump();
                    Harness.Set(form, "sDXFfileName", file);
                    Harness.Set(form, "fileKind", 2);
                    Harness.Get<netDxf.DxfDocument>(form, "dxfAText").Entities.Add(new netDxf.Entities.Line(new netDxf.Vector2(0, -50), new netDxf.Vector2(100, -50)));
                    Harness.Get<List<DXFdata>>(form, "LdxfOffset").Add(new DXFdata(1, 0, -100, 100, -100, 0, 0, 0, 0, 0));
                    // With ±200 units over the height, h/8 is 50 units.
                    Harness.Call(form, "Graphic_OpenTK_DXF");   // zoom 1: ±200 in height
                    var gl = Harness.Control<OpenTK.GLControl>(form, "glControl1");
                    // The column sits a twentieth of the width right of centre, so it crosses the
                    // horizontal lines away from their end points.
                    int x = gl.Width / 2 + gl.Width / 20, h = gl.Height;
                    // h/2 is y 0, the file's own line.
                    Assert.Equal(new byte[] { 255, 255, 255 }, Pixel(gl, x, h / 2));                // DxfFileOpen
                    // Five eighths of the height is +50, the file line moved by D_DxfY.
                    Assert.Equal(new byte[] { 230, 128, 230 }, Pixel(gl, x, h * 5 / 8));            // DxfOpenPinkG17 + D_DxfY
                    // Three eighths is −50, the line added to dxfAText.
                    Assert.Equal(new byte[] { 230, 128, 230 }, Pixel(gl, x, h * 3 / 8));            // dxfAText
                    // A quarter is −100, the offset entry added to LdxfOffset.
                    Assert.Equal(new byte[] { 0, 204, 0 }, Pixel(gl, x, h / 4));                    // LdxfOffset cut line
                    Assert.Equal(ErrorCode.NoError, GL.GetError());
                }
                finally { form.Close(); System.IO.File.Delete(file); }
            });
        }

        [Fact]
        public void OpenOutlineEndingOnItsStartAndHalfCircleBulgeShowInEveryView()
        {
            // Open polylines: a square whose last vertex repeats the first, and a bulge 1 half circle on the
            // chord (60,40), whose radius in float is a hair under half the chord; a marker circle at (0,80);
            // the upper half of an ellipse about (-120,-10), 15 by 7.5, whose lower half is not drawn.
            string file = System.IO.Path.GetTempFileName() + ".dxf";
            System.IO.File.WriteAllLines(file, new[] { "0", "SECTION", "2", "HEADER", "9", "$ACADVER", "1", "AC1015", "0", "ENDSEC",
                "0", "SECTION", "2", "ENTITIES", "0", "CIRCLE", "8", "ORIGIN", "10", "0", "20", "80", "40", "5",
                "0", "LWPOLYLINE", "8", "0", "70", "0", "10", "20", "20", "-80", "10", "80", "20", "-80", "10", "80", "20", "-20",
                "10", "20", "20", "-20", "10", "20", "20", "-80",
                "0", "LWPOLYLINE", "8", "0", "70", "0", "10", "-80", "20", "-80", "42", "1", "10", "-20", "20", "-40",
                "0", "ELLIPSE", "8", "0", "10", "-120", "20", "-10", "30", "0", "11", "15", "21", "0", "31", "0", "40", "0.5", "41", "0", "42", "3.14159265",
                "0", "ENDSEC", "0", "EOF" });
            Harness.Sta(() =>
            {
                // The marker circle on layer ORIGIN at (0,80) moves the white copy down by 80, and
                // D_DxfY moves the pink copy up by 150.
                var form = Harness.Start(s => { s.D_DxfY = 150; s.D_F2OriginCheck = true; s.D_tOriginName = "ORIGIN"; });
                try
                {
                    Pump();
                    Harness.Set(form, "sDXFfileName", file);
                    Harness.Set(form, "fileKind", 2);
                    Harness.Call(form, "Graphic_OpenTK_DXF");   // zoom 1: ±200 in height
                    var gl = Harness.Control<OpenTK.GLControl>(form, "glControl1");
                    // Maps drawing units to pixels at height/400 per unit, with the origin at the
                    // centre of the control.
                    Func<int, int, byte[]> at = (x, y) => Pixel(gl, gl.Width / 2 + x * gl.Height / 400, gl.Height / 2 + y * gl.Height / 400);
                    byte[] pink = { 230, 128, 230 };
                    // The square's last edge at x 20 and the half circle's lowest point (-30,-90):
                    Assert.Equal(new byte[] { 178, 0, 0 }, at(20, -50));           // DxfFileOpen, red at the file's place
                    Assert.Equal(new byte[] { 178, 0, 0 }, at(-30, -90));
                    Assert.Equal(new byte[] { 255, 255, 255 }, at(20, -130));      // white, moved by the marker
                    Assert.Equal(new byte[] { 255, 255, 255 }, at(-30, -170));
                    // The ellipse's top, 7.5 above −10, is at −2.5; sampling at −3 keeps it inside
                    // the 5×5 window.
                    Assert.Equal(new byte[] { 178, 0, 0 }, at(-120, -3));
                    // The bottom would be at −17.5, and it must stay black.
                    Assert.Equal(new byte[3], at(-120, -17));
                    // The same check moved down 80 for the white copy: the top near −83 is drawn,
                    // and the bottom near −97 is not.
                    Assert.Equal(new byte[] { 255, 255, 255 }, at(-120, -83));
                    Assert.Equal(new byte[3], at(-120, -97));
                    // The same check moved up 150 for the pink copy.
                    Assert.Equal(pink, at(-120, 147));
                    Assert.Equal(new byte[3], at(-120, 133));
                    Assert.Equal(pink, at(20, 100));                                // DxfOpenPinkG17 + D_DxfY
                    Assert.Equal(pink, at(-30, 60));
                    Harness.Set(form, "ShfitButton", true);
                    // With Shift held, the double click switches to the G18 view, so (20,100)
                    // shows at (100,20).
                    Harness.Call(form, "GlControl1_DoubleClick", gl, EventArgs.Empty);   // DxfOpenPinkG18: Y across, X up
                    Assert.Equal(pink, at(100, 20));
                    Assert.Equal(pink, at(60, -30));
                    Assert.Equal(pink, at(147, -120));
                    Assert.Equal(new byte[3], at(133, -120));
                    Harness.Set(form, "ShfitButton", false);
                    Harness.Set(form, "ContrlButton", true);
                    // With Control held, the G19 view puts the pink points back at their G17
                    // positions.
                    Harness.Call(form, "GlControl1_DoubleClick", gl, EventArgs.Empty);   // DxfOpenPinkG19
                    Assert.Equal(pink, at(20, 100));
                    Assert.Equal(pink, at(-30, 60));
                    Assert.Equal(pink, at(-120, 147));
                    Assert.Equal(new byte[3], at(-120, 133));
                    Assert.Equal(ErrorCode.NoError, GL.GetError());
                }
                finally { form.Close(); System.IO.File.Delete(file); }
            });
        }

        // The first pixel that is not black around (x, y) from the bottom left, read back from the drawn frame.
        static byte[] Pixel(OpenTK.GLControl gl, int x, int y)
        {
            // Makes this control's context current, so the read comes from its frame.
            gl.MakeCurrent();
            GL.ReadBuffer(ReadBufferMode.Back);
            // An alignment of 1 keeps the 15-byte rows packed with no padding to 4 bytes.
            GL.PixelStore(PixelStoreParameter.PackAlignment, 1);
            var px = new byte[3 * 5 * 5];
            // Coordinates are counted from the bottom left and the block is centred on (x, y);
            // pixels are scanned row by row from its lower left corner.
            GL.ReadPixels(x - 2, y - 2, 5, 5, PixelFormat.Rgb, PixelType.UnsignedByte, px);
            for (int i = 0; i < px.Length; i += 3)
                if (px[i] + px[i + 1] + px[i + 2] > 0) return new[] { px[i], px[i + 1], px[i + 2] };
            // If the whole block is black the result is all zeros, which the tests use to mean
            // nothing was drawn there.
            return new byte[3];
        }

        /// <summary>
        /// Compares floats within 1e-3.
        /// </summary>
        class Near : IEqualityComparer<float>
        {
            public bool Equals(float a, float b) => Math.Abs(a - b) < 1e-3;
            /// <summary>
            /// Every value gets the same hash, so only Equals decides a match.
            /// </summary>
            public int GetHashCode(float a) => 0;
        }
    }
}
