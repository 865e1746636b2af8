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
                    Assert.Equal(text1.Text, form6.F6textBox1.Text);

                    Harness.Get<TextBox>(form6, "F6textBoxFind").Text = "X10";
                    Harness.Get<TextBox>(form6, "F6textBoxReplace").Text = "X20";
                    Harness.Click(form6, "F6buttonReplaceAll_Click");
                    Assert.Equal("G01X20Y0\r\nG01X20Y10\r\n", text1.Text);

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
                    Assert.Equal(13, form6.F6textBox1.SelectionStart);

                    find.Text = "Z5";
                    Harness.Click(form6, "F6buttonFind_Click");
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
                    form3.Close();
                    Assert.False(form3.Visible);
                    Assert.False(form3.IsDisposed);

                    Harness.Click(form, "描画操作ToolStripMenuItem_Click");
                    Assert.Same(form3, Harness.Get<Form3>(form, "form3"));
                    Assert.True(form3.Visible);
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
            // 縦線 1 本 (X0 Y-90 → X0 Y90)
            string dxf = Path.Combine(Path.GetTempPath(), "WindowsTests_line.dxf");
            File.WriteAllText(dxf, "0\nSECTION\n2\nHEADER\n9\n$ACADVER\n1\nAC1015\n0\nENDSEC\n" +
                "0\nSECTION\n2\nENTITIES\n0\nLINE\n8\n0\n10\n0\n20\n-90\n30\n0\n11\n0\n21\n90\n31\n0\n0\nENDSEC\n0\nEOF\n");
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                var form3 = Harness.Get<Form3>(form, "form3");
                try
                {
                    int before = PinkColumn(form, dxf);
                    Harness.Click(form, "描画ToolStripMenuItem_Click");
                    Assert.Equal(0, form3.F3tabControl.SelectedIndex);
                    // The change redraws the main view through Graphic_OpenTK_DXF, which is
                    // still issue 6's placeholder on this branch.
                    try { Harness.Get<NumericUpDown>(form3, "F3numericDxfX").Value = 50; }
                    catch (NotImplementedException) { }
                    Assert.Equal(50f, Properties.Settings.Default.D_DxfX);

                    // X+50 は GL 座標で +0.5、画面の幅の 1/4 だけ右へ
                    int after = PinkColumn(form, dxf);
                    int width = Harness.Control<OpenTK.GLControl>(form, "glControl1").Width;
                    Assert.InRange(after - before, width / 4 - 2, width / 4 + 2);
                }
                finally { form3.Dispose(); form.Close(); }
            });
        }

        // DxfOpenPinkG17 で描いた線の、画面中央の行で最初にピンクの列
        static int PinkColumn(Form1 form, string dxf)
        {
            var gl = Harness.Control<OpenTK.GLControl>(form, "glControl1");
            gl.MakeCurrent();
            GL.Viewport(0, 0, gl.Width, gl.Height);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            GL.ClearColor(0f, 0f, 0f, 1f);
            GL.Clear(ClearBufferMask.ColorBufferBit);
            form.DxfOpenPinkG17(dxf);
            GL.Finish();
            var row = new byte[gl.Width * 4];
            GL.ReadPixels(0, gl.Height / 2, gl.Width, 1, PixelFormat.Rgba, PixelType.UnsignedByte, row);
            for (int x = 0; x < gl.Width; x++)
                if (row[4 * x] > 100) return x;
            return -1;
        }
    }
}
