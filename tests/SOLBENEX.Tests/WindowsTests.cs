/*
 * Drives Form6 (replace) and Form3 (drawing settings) from Form1's menus and checks their effect
 * on Form1. The replace tests open Form6, fill its find and replace boxes and click its buttons.
 * They then assert on Form1's textBox1, which Form6 changes directly. The drawing tests reuse the
 * form3 instance held by Form1. One of them reads pixels back from the OpenGL control to see where
 * a DXF line is drawn after the X offset changes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using Xunit;

namespace SOLBENEX.Tests
{
    /// <summary>The other windows: replace (Form6) and drawing settings (Form3).</summary>
    public class WindowsTests
    {
        [Fact]
        public void ReplaceWindowReplacesAWordInTheMainProgramAndUndoes()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    var text1 = Harness.Control<TextBox>(form, "textBox1");
                    text1.Text = "G01X10Y0\r\nG01X10Y10\r\n";
                    Harness.Click(form, "置換ToolStripMenuItem_Click_1");
                    var form6 = Harness.Get<Form6>(form, "form6");
                    // Form6 opens showing the same text as textBox1.
                    Assert.Equal(text1.Text, form6.F6textBox1.Text);

                    Harness.Get<TextBox>(form6, "F6textBoxFind").Text = "X10";
                    Harness.Get<TextBox>(form6, "F6textBoxReplace").Text = "X20";
                    // Replace all changes every X10 in textBox1 itself.
                    Harness.Click(form6, "F6buttonReplaceAll_Click");
                    Assert.Equal("G01X20Y0\r\nG01X20Y10\r\n", text1.Text);

                    // A single undo restores the text as it was before the whole replace-all.
                    Harness.Click(form6, "F6buttonUndo_Click");
                    Assert.Equal("G01X10Y0\r\nG01X10Y10\r\n", text1.Text);
                    form6.Dispose();
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void ReplaceOneByOneReplacesOnlyTheFoundWordAndTellsAMissingOne()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    var text1 = Harness.Control<TextBox>(form, "textBox1");
                    text1.Text = "G01X10Y0\r\nG01X10Y10\r\n";
                    Harness.Click(form, "置換ToolStripMenuItem_Click_1");
                    var form6 = Harness.Get<Form6>(form, "form6");
                    var find = Harness.Get<TextBox>(form6, "F6textBoxFind");
                    find.Text = "X10";
                    Harness.Get<TextBox>(form6, "F6textBoxReplace").Text = "X20";

                    // 1 回目は検索だけ、2 回目で最初の X10 を置換
                    Harness.Click(form6, "F6buttonReplace_Click");
                    Assert.Equal("G01X10Y0\r\nG01X10Y10\r\n", text1.Text);
                    Harness.Click(form6, "F6buttonReplace_Click");
                    Assert.Equal("G01X20Y0\r\nG01X10Y10\r\n", text1.Text);
                    // After the replacement, "G01X20Y0" plus CRLF is 10 characters, and "G01"
                    // brings the position to 13. That is the start of the next X10, now selected.
                    Assert.Equal(13, form6.F6textBox1.SelectionStart);

                    find.Text = "Z5";
                    Harness.Click(form6, "F6buttonFind_Click");
                    // The list holds only this message, so nothing else was reported during the
                    // test.
                    Assert.Equal(new[] { "「Z5」は見つかりません。" }, Harness.Messages);
                    form6.Dispose();
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void DrawingSettingsWindowHidesOnCloseAndOpensAgainOnTheCallersPage()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                var form3 = Harness.Get<Form3>(form, "form3");
                try
                {
                    Harness.Click(form, "描画ToolStripMenuItem_Click");
                    Assert.True(form3.Visible);
                    // Closing only hides Form3; the object stays usable.
                    form3.Close();
                    Assert.False(form3.Visible);
                    Assert.False(form3.IsDisposed);

                    Harness.Click(form, "描画操作ToolStripMenuItem_Click");
                    Assert.Same(form3, Harness.Get<Form3>(form, "form3"));
                    Assert.True(form3.Visible);
                    // Opened from this menu, Form3 shows the tab at index 4. Clicking the offset
                    // label then switches it to index 2.
                    Assert.Equal(4, form3.F3tabControl.SelectedIndex);
                    Harness.Click(form, "F2labelOFFSET_Click");
                    Assert.Equal(2, form3.F3tabControl.SelectedIndex);
                }
                finally { form3.Dispose(); form.Close(); }
            });
        }

        [Fact]
        public void DxfOffsetSetInTheDrawingSettingsMovesTheDrawing()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                var form3 = Harness.Get<Form3>(form, "form3");
                // Save writes to the temp name with .dxf appended.
                string file = Path.GetTempFileName() + ".dxf";
                try
                {
                    // 縦線 1 本 (X0 Y-90 → X0 Y90) を読み込んだ状態
                    var doc = new netDxf.DxfDocument();
                    doc.Entities.Add(new netDxf.Entities.Line(new netDxf.Vector2(0, -90), new netDxf.Vector2(0, 90)));
                    doc.Save(file);
                    Harness.Set(form, "sDXFfileName", file);
                    Harness.Set(form, "fileKind", 2);
                    var gl = Harness.Control<OpenTK.GLControl>(form, "glControl1");
                    // zoom 1: 高さ ±200、X+50 は高さの 1/8 だけ右
                    int x = gl.Width / 2 + gl.Height / 8, y = gl.Height / 2 + gl.Height / 10;

                    Harness.Click(form, "描画ToolStripMenuItem_Click");
                    Assert.Equal(0, form3.F3tabControl.SelectedIndex);
                    Harness.Get<NumericUpDown>(form3, "F3numericDxfX").Value = 10;
                    // With the offset at 10 the line is far from the sampled point, so only black
                    // is read there.
                    Assert.Equal(new byte[3], Pixel(gl, x, y));

                    Harness.Get<NumericUpDown>(form3, "F3numericDxfX").Value = 50;
                    Assert.Equal(50f, Properties.Settings.Default.D_DxfX);
                    Assert.Equal(new byte[] { 230, 128, 230 }, Pixel(gl, x, y));   // DxfOpenPinkG17 + D_DxfX
                }
                finally { form3.Dispose(); form.Close(); File.Delete(file); }
            });
        }

        // (x, y) の周り 5x5 で最初の黒でない色 (描画後のバッファから)
        static byte[] Pixel(OpenTK.GLControl gl, int x, int y)
        {
            // The control's GL context must be current before any GL call.
            gl.MakeCurrent();
            GL.ReadBuffer(ReadBufferMode.Back);
            // With alignment 1, each 5-pixel row of 15 bytes is packed without padding. The
            // default alignment of 4 would pad rows to 16 bytes and overrun the 75-byte array.
            GL.PixelStore(PixelStoreParameter.PackAlignment, 1);
            var px = new byte[3 * 5 * 5];
            // Reads a 5×5 block centred on (x, y), in window coordinates that start at the bottom
            // left.
            GL.ReadPixels(x - 2, y - 2, 5, 5, PixelFormat.Rgb, PixelType.UnsignedByte, px);
            for (int i = 0; i < px.Length; i += 3)
                if (px[i] + px[i + 1] + px[i + 2] > 0) return new[] { px[i], px[i + 1], px[i + 2] };
            // If the whole block is black, returns three zeros, which the test compares with new
            // byte[3].
            return new byte[3];
        }
    }
}
