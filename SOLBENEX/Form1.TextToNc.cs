/*
 * Turns typed text into outline line segments in a netDxf document and saves drawings; it also
 * validates numeric text boxes and restores every setting. The button4 handler picks TextOutlineR,
 * which places each character in a grid cell and turns it about its own centre, or TextOutline,
 * which fits the whole string to one width. Both rebuild the shared dxfAText document from GDI+
 * GraphicsPath points, and the handler then passes the document to Scanning1. button6 saves
 * dxfAText as it stands, and button3 exports LdxfOffset. Numeric boxes go through
 * EvaluateExpression, so they accept arithmetic, and their mouse handlers rewrite each entry in a
 * fixed format or flag it orange red.
 */
using netDxf.Entities;
using netDxf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using SOLBENEX.Properties;
namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Brings form3 to the front fully opaque and switches its tab control to index 4, so this
        /// menu item always opens on that tab.
        /// </summary>
        private void 描画操作ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            form3.Opacity = 1;
            form3.Show();
            form3.Activate();
            form3.F3tabControl.SelectedIndex = 4;
        }
        /// <summary>
        /// Lets the user pick a path, defaulting to DXFoffset.dxf with a DXF filter, keeps it in
        /// sSavefileName and hands LdxfOffset to ExportToDXF; cancelling the dialog writes nothing
        /// and leaves sSavefileName unchanged.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = "dxfファイル (*.dxf)|*.dxf|すべてのファイル (*.*)|*.*";
            saveFileDialog1.FileName = "DXFoffset.dxf"; // デフォルトのファイル名

            // ユーザーがファイルを選択し、「保存」をクリックした場合
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // 選択したファイルのパスを取得
                sSavefileName = saveFileDialog1.FileName;

                // テキストデータをファイルに書き込む
                ExportToDXF(LdxfOffset, sSavefileName);
            }
        }
        /// <summary>
        /// Saves dxfAText exactly as the last outline run left it, offering the desktop and
        /// FontOutline.dxf as the starting point.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            // DXFドキュメントに有効な図形が1つでも存在するかチェック
            bool hasGeometry = dxfAText.Entities.Lines.Count() > 0 ||
                               dxfAText.Entities.Arcs.Count() > 0 ||
                               dxfAText.Entities.Circles.Count() > 0;

            // With no lines, arcs or circles the click does nothing at all and shows no message;
            // the outline methods below only ever add Line entities, so for their output the line
            // count decides.
            if (hasGeometry)
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "DXFファイル (*.dxf)|*.dxf";
                    sfd.Title = "名前をつけてDXFファイルを保存";

                    // デスクトップを初期ディレクトリに設定
                    sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    sfd.FileName = "FontOutline.dxf"; // 初期ファイル名

                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            // 入力データ（dxfAText）をそのまま、指定パスに保存
                            dxfAText.Save(sfd.FileName);
                        }
                        catch (Exception ex)
                        {
                            // A failed save is reported with the exception text; dxfAText itself
                            // is left untouched, so the user can try again.
                            MessageBox.Show("保存中にエラーが発生しました: " + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Evaluates a text box entry as a DataTable expression, so arithmetic such as "10*2+1"
        /// yields 21 and "7.5/2" yields 3.75. Only double, float, decimal and int results are
        /// accepted; anything else, for example the bool from "1=1", throws
        /// InvalidOperationException, and malformed input throws from Compute itself. Callers catch
        /// both cases and colour the box orange red.
        /// </summary>
        private float EvaluateExpression(string expression)
        {
            DataTable dataTable = new DataTable();
            object result = dataTable.Compute(expression, string.Empty);
            if(result is double || result is float || result is decimal || result is int)
            {
                return (float)Convert.ToDouble(result);
            }
            else
            {
                throw new InvalidOperationException("Error");
            }
        }
        /// <summary>
        /// Validates the ellipse division, spline step and Bézier division boxes in turn, each in
        /// its own try block, so a bad entry in one box does not stop the others from being
        /// checked. A valid entry is rewritten in a fixed format and copied into Settings; an entry
        /// that cannot be evaluated keeps its text, is not stored and turns orange red.
        /// </summary>
        private void TxtLeave()
        {
            try
            {
                // The {0:0} format rounds to a whole number, so "36.6" becomes "37" and "360/4"
                // becomes "90".
                F1tELL.Text = string.Format("{0:0}", EvaluateExpression(F1tELL.Text));
                Properties.Settings.Default.D_F1tELL = F1tELL.Text;
                F1tELL.BackColor = SystemColors.Window;
                // A zero or negative division is replaced with 36, but the box stays orange red
                // after the message as a marker.
                if (float.Parse(F1tELL.Text) <= 0)
                {
                    MessageBox.Show("楕円の分割は、36 ～ 360 程度にして下さい。");
                    F1tELL.BackColor = Color.OrangeRed;
                    F1tELL.Text = "36";
                    Properties.Settings.Default.D_F1tELL = F1tELL.Text;
                }
            }
            catch (Exception)
            {
                F1tELL.BackColor = Color.OrangeRed;
            }
            try
            {
                // {0:0.0##} keeps one to three decimals: 1 becomes "1.0" and 0.12345 becomes
                // "0.123", while 0.0004 becomes "0.0", which the check below then replaces with 1.
                F1tSPL.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tSPL.Text));
                Properties.Settings.Default.D_F1tSPL = F1tSPL.Text;
                F1tSPL.BackColor = SystemColors.Window;
                if (float.Parse(F1tSPL.Text) <= 0)
                {
                    MessageBox.Show("スプラインの分割は、1 ～ 0.1 程度にして下さい。");
                    F1tSPL.BackColor = Color.OrangeRed;
                    F1tSPL.Text = "1";
                    Properties.Settings.Default.D_F1tSPL = F1tSPL.Text;
                }
            }
            catch (Exception)
            {
                F1tSPL.BackColor = Color.OrangeRed;
            }
            try
            {
                // Rounded to a whole number before int.Parse reads it back, so "2.6" becomes "3"
                // and int.Parse never sees a decimal point.
                textBoxBezierV.Text = string.Format("{0:0}", EvaluateExpression(textBoxBezierV.Text));
                Properties.Settings.Default.D_textBoxBezierV = textBoxBezierV.Text;
                textBoxBezierV.BackColor = SystemColors.Window;
                // Only zero and below are rejected here; a value of 1 passes, and TextOutline and
                // TextOutlineR replace it with 5 when they read it.
                if (int.Parse(textBoxBezierV.Text) <= 0)
                {
                    MessageBox.Show("ベジェ曲線の分割数は、2 ～ 10 程度にして下さい。");
                    textBoxBezierV.BackColor = Color.OrangeRed;
                    textBoxBezierV.Text = "5";
                    Properties.Settings.Default.D_textBoxBezierV = textBoxBezierV.Text;
                }
            }
            catch (Exception)
            {
                textBoxBezierV.BackColor = Color.OrangeRed;
            }
        }
        /// <summary>
        /// Leaving F1tSXY with the mouse runs the TxtLeave checks, which cover F1tELL, F1tSPL and
        /// textBoxBezierV.
        /// </summary>
        private void F1tSXY_MouseLeave(object sender, EventArgs e)
        {
            TxtLeave();
        }
        /// <summary>
        /// Hovering over button1 runs TxtLeave first, so those three fields are reformatted and
        /// stored when the pointer reaches the button.
        /// </summary>
        private void button1_MouseEnter(object sender, EventArgs e)
        {
            TxtLeave();
        }
        /// <summary>
        /// Validates the descent feed rate: the general {0} format keeps the evaluated value as it
        /// is, and the value is stored in D_DownF. A value of zero or less is kept, but it is
        /// flagged in label3 and coloured orange red rather than replaced.
        /// </summary>
        private void F1tMovF_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                F1tMovF.Text = string.Format("{0}", EvaluateExpression(F1tMovF.Text));
                Properties.Settings.Default.D_DownF = F1tMovF.Text;
                F1tMovF.BackColor = SystemColors.Window;
                label3.Text = "";
                if (float.Parse(F1tMovF.Text) <= 0)
                {
                    label3.Text = "ノズルの降下速度（送り）は 0 を超えてください。";
                    F1tMovF.BackColor = Color.OrangeRed;
                }
            }
            catch (Exception)
            {
                F1tMovF.BackColor = Color.OrangeRed;
            }
        }
        /// <summary>
        /// The X offset is reformatted with one to three decimals but is not stored in Settings
        /// here; negative values are accepted.
        /// </summary>
        private void F1tMovX_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                F1tMovX.Text = string.Format("{0:0.0##}", Convert.ToDouble(EvaluateExpression(F1tMovX.Text)));
                F1tMovX.BackColor = SystemColors.Window;
            }
            catch (Exception)
            {
                F1tMovX.BackColor = Color.OrangeRed;
            }
        }
        /// <summary>
        /// Same handling as F1tMovX_MouseLeave, applied to the Y offset.
        /// </summary>
        private void F1tMovY_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                F1tMovY.Text = string.Format("{0:0.0##}", Convert.ToDouble(EvaluateExpression(F1tMovY.Text)));
                F1tMovY.BackColor = SystemColors.Window;
            }
            catch (Exception)
            {
                F1tMovY.BackColor = Color.OrangeRed;
            }
        }
        /// <summary>
        /// Every Move event restarts F1FormMoveT, so its Tick fires only once the form has stayed
        /// still for a full timer interval; a drag therefore yields one run, not one per step.
        /// </summary>
        private void Form1_Move(object sender, EventArgs e)
        {
            F1FormMoveT.Stop();
            F1FormMoveT.Start();
        }
        private void F1FormMoveT_Tick(object sender, EventArgs e)
        {
            F1FormMoveT.Stop();
            // With text1Copy null or empty there is nothing to analyse, so the tick ends quietly.
            if (text1Copy == "" || text1Copy == null) return;
            // RunWorkerAsync throws if the worker is already running, so a busy worker is reported
            // in label3 and this run is skipped rather than queued.
            if (!backgroundWorker1.IsBusy)
            {
                label3.Text = "";
                backgroundWorker1.RunWorkerAsync();
            }
            else if (backgroundWorker1.IsBusy)
            {
                label3.Text = "処理：解析中（ビジー状態）";
            }
        }
        /// <summary>
        /// Per-character mode shows the alignment controls and labels the F1tTextA angle as a
        /// character angle; block mode hides them and labels the angle as applying to the whole
        /// block.
        /// </summary>
        private void checkBoxTR_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTR.Checked)
            {
                groupBoxTR.Visible = true;
                comboBoxAlign.Visible = true;
                labelAT.Text = "文字角度";
            }
            else
            {
                groupBoxTR.Visible = false;
                comboBoxAlign.Visible = false;
                labelAT.Text = "行列角度";
            }
        }
        /// <summary>
        /// Lays text out on a grid: every character gets a column of width textWidth plus the
        /// spacing F1tTextS, lines are stacked with gap F1tTextH and centred around y = 0, and each
        /// glyph is turned by F1tTextA about its own cell centre. A path of the whole text sets the
        /// common scale so the block spans F1tTextW. Each glyph is then converted separately into
        /// Line entities, either with curves subdivided or as straight polylines.
        /// </summary>
        public void TextOutlineR()
        {
            // 回転済み座標を扱う構造体（ローカル版）
            var beziPointR = default(GlyphPlacement);

            // The document is replaced before the empty-text check, so an empty entry still clears
            // the previous drawing.
            dxfAText = new DxfDocument();

            // ---- 設定値 ----
            var c1 = new TextTransform();
            string FNamec = F1comboBox1.Text; // フォント名
            string text1 = F1textAL.Text;     // テキスト（複数行可）

            // 空文字なら何もしない
            if (string.IsNullOrEmpty(text1))
                return;

            // 改行で分割
            string[] textLines = text1.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            // "\r\n" is listed before "\n", so a Windows line break counts once and no stray \r is
            // left in a line; an empty line still counts as a row and keeps its vertical slot.
            int rowCount = textLines.Length;

            // 横方向の文字数（一番長い行の長さ）を取得
            int[] lengthCount = new int[rowCount];
            // maxLineLength sets the column count used for alignment; for the lines "AB" and "CDE"
            // it is 3, so with F1tTextW = 20 each column is about 6.67 wide.
            int maxLineLength = 0;
            for (int i = 0; i < rowCount; i++)
            {
                lengthCount[i] = textLines[i].Length;
                if (lengthCount[i] > maxLineLength)
                    maxLineLength = lengthCount[i];
            }

            // 文字枠のサイズ指定
            float W_F1tTextW = float.Parse(F1tTextW.Text); // 文字の最大全幅
            float W_F1tTextHB = float.Parse(F1tTextHB.Text);
            // F1tTextHB is the em size in pixels for the glyph paths; a zero or negative entry
            // falls back to 20 and is written back to the box.
            if (W_F1tTextHB <= 0) { W_F1tTextHB = 20; F1tTextHB.Text = W_F1tTextHB.ToString(); }

            // ---- フォント・グリフのパス取得 ----
            FontFamily fontFamily = new FontFamily(FNamec);
            Font textFont = new Font(fontFamily, W_F1tTextHB, FontStyle.Regular, GraphicsUnit.Pixel);
            GraphicsPath textPath = new GraphicsPath();
            // The whole text, line breaks included, is turned into one path only to measure its
            // bounds; the glyphs themselves are built one at a time below.
            textPath.AddString(text1, textFont.FontFamily, 0, textFont.Size, new PointF(0, 0), StringFormat.GenericDefault);
            PointF[] gp1 = textPath.PathPoints;
            var boundsAll = CalculateBounds(gp1);
            textPath.Dispose();

            // 追加間隔・行間を読み取り
            float W_F1tTextS = float.Parse(F1tTextS.Text);  // 文字送り
            float W_F1tTextH = float.Parse(F1tTextH.Text);  // 行間

            // ---- スケール&間隔参考値の計算 ----
            float outH = Math.Abs(boundsAll.bottom - boundsAll.top);

            // scaleXY maps path units to drawing units so that the measured block width becomes
            // F1tTextW: a 200-unit-wide path with F1tTextW = 20 gives 0.1.
            c1.scaleXY = W_F1tTextW / Math.Abs((boundsAll.right - boundsAll.left));
            c1.rotateAngleDeg = float.Parse(F1tTextA.Text);

            // だいたいの文字幅（整形枠の幅／最大文字数）
            float textWidth = (maxLineLength > 0) ? (W_F1tTextW / maxLineLength) : 0f;
            // だいたいの文字高さ（行ごとの総高さ／行数）
            float textHeight = (rowCount > 0) ? (outH / rowCount) : 0f;
            textHeight *= c1.scaleXY;

            // 全体の高さ・半分
            float totalHeight = rowCount * textHeight + (rowCount - 1) * W_F1tTextH;
            // textHeight is outH, divided by the row count and scaled by scaleXY into drawing units.
            // With 2 rows, textHeight 30 and F1tTextH 5, totalHeight is 65 and halfTotalHeight is
            // 32.5, which centres the rows on y = 0.
            float halfTotalHeight = totalHeight / 2f;

            using (GraphicsPath g1 = new GraphicsPath())
            {
                // 各行を処理
                for (int yj = 0; yj < textLines.Length; yj++)
                {
                    string oneLine = textLines[yj];

                    // 行の文字数
                    int len = oneLine.Length;
                    // Width from the first column's left edge to the last column's right edge: 2
                    // characters with textWidth 5 and F1tTextS 1 give 11.
                    float lineWidth = len * textWidth + (len - 1) * W_F1tTextS;

                    // 行 yj の開始X座標（整列方向対応）
                    float startX = 0f;
                    // Centre alignment puts the line's middle at x = 0 (startX -5.5 for the line
                    // above), left starts it at -F1tTextW/2 (-10 for width 20), and right ends it
                    // at +F1tTextW/2 (startX -1); any other combo text leaves startX at 0.
                    switch (comboBoxAlign.Text)
                    {
                        case "中央揃え":
                            startX = -lineWidth / 2f;
                            break;
                        case "左揃え":
                            startX = -W_F1tTextW / 2f;
                            break;
                        case "右揃え":
                            startX = W_F1tTextW / 2f - lineWidth;
                            break;
                    }

                    // 行内の各文字を1文字ごとに処理
                    for (int xi = 0; xi < len; xi++)
                    {
                        char ch = oneLine[xi];

                        // 半角/全角スペースはスキップ
                        if (char.IsWhiteSpace(ch))
                            continue;

                        // 1文字ぶんのパスを生成
                        g1.Reset();
                        // Whitespace is skipped just above, but xi still advances, so a space
                        // leaves its column empty. Each character is laid out from the origin on
                        // its own, so its bounds and maxY describe that glyph alone.
                        g1.AddString(ch.ToString(), textFont.FontFamily, 0, textFont.Size, new PointF(0, 0), StringFormat.GenericDefault);
                        PointF[] gp7 = g1.PathPoints;
                        byte[] pt7 = g1.PathTypes;
                        // A character that produces no path points is skipped, leaving its column
                        // blank.
                        if (gp7.Length == 0) continue;

                        // このグリフ自身の境界
                        var bounds = CalculateBounds(gp7);
                        float InW = Math.Abs((bounds.right - bounds.left)); // グリフ幅
                        float InH = Math.Abs((bounds.bottom - bounds.top)); // グリフ高さ

                        // maxY is the glyph's largest GDI+ y, where y grows downwards; subtracting
                        // each y from it flips the glyph upright for DXF, where y grows upwards.
                        beziPointR.maxY = float.MinValue;
                        foreach (var point in gp7)
                            if (point.Y > beziPointR.maxY) beziPointR.maxY = point.Y;

                        // ---- この1文字のローカル座標系での平行移動量（ベジェ／折線の共通基準） ----
                        beziPointR.moveX = (textWidth - InW * c1.scaleXY) / 2f - (bounds.left + bounds.right) / 2f;
                        // moveX centres the glyph on its own path bounds and adds half of the room
                        // left over when its scaled width is narrower than the column; moveY
                        // shifts the glyph down by half its height.
                        beziPointR.moveY = -InH / 2f;

                        // ---- 文字ごとの「置き位置（回転中心）」をここで決定 ----
                        // 行方向：startX から列ごとに textWidth + TextS を足して置く
                        // 列方向：上から順に totalHeight/2 から textHeight + TextH をマイナスして置く
                        // 回転中心 (cx, cy) はグリフ幅高さの中心＝置く位置そのもの
                        beziPointR.cx = startX + xi * (textWidth + W_F1tTextS) + textWidth / 2f;
                        // cx, cy is the cell centre and also the rotation centre. With startX
                        // -5.5, textWidth 5 and F1tTextS 1, column 1 gives cx = -5.5 + 6 + 2.5 =
                        // 3. With halfTotalHeight 32.5 and textHeight 30, row 0 gives cy = 17.5,
                        // and row 1 with a gap of 5 gives cy = -17.5.
                        beziPointR.cy = halfTotalHeight - yj * (textHeight + W_F1tTextH) - textHeight / 2f;

                        // With checkBoxBezier checked, each curve segment is split into div
                        // straight pieces; otherwise every path point is simply joined to the
                        // previous one.
                        if (checkBoxBezier.Checked)
                        {
                            // -------- ベジェ／折線の描画 --------
                            int div;
                            try
                            {
                                div = int.Parse(textBoxBezierV.Text);
                                // A division count of 1 or less, or text that is not an integer,
                                // falls back to 5 and the box is corrected; only the first case
                                // shows a message.
                                if (div <= 1)
                                {
                                    MessageBox.Show("曲線を分割する数は　1　を超えて下さい");
                                    div = 5;
                                    textBoxBezierV.Text = "5";
                                }
                            }
                            catch
                            {
                                div = 5;
                                textBoxBezierV.Text = "5";
                            }

                            PointF beziStart = PointF.Empty;
                            PointF penPoint = PointF.Empty;

                            // Walks the GDI+ path type bytes: 0 starts a figure, 1 is a line
                            // point, 3 marks curve points and the 0x80 flag closes the figure.
                            // penPoint tracks the current pen position, and beziStart holds the
                            // figure's start for the closing line.
                            for (int i = 0; i < gp7.Length; i++)
                            {
                                // 線分開始点
                                if (i == 0 || pt7[i] == 0)
                                {
                                    // Passed through RotatePoint with both the shared scale and
                                    // angle in c1 and this glyph's placement, so every emitted
                                    // point is already in drawing coordinates.
                                    penPoint = RotatePoint(gp7[i], ref c1, ref beziPointR);
                                    beziStart = penPoint;
                                }

                                // === ベジェ曲線 ===
                                if ((pt7[i] & 3) == 3)
                                {
                                    if (i + 1 < gp7.Length)
                                    {
                                        PointF p0 = RotatePoint(gp7[i], ref c1, ref beziPointR);
                                        PointF p1 = RotatePoint(gp7[i + 1], ref c1, ref beziPointR);
                                        PointF p2 = RotatePoint(gp7[i + 2], ref c1, ref beziPointR);

                                        PointF cur = penPoint;
                                        PointF prev = cur;

                                        // Emits div chords, each from the previous sample to the
                                        // next; with div = 5 the samples lie at t = 0.2, 0.4, 0.6,
                                        // 0.8 and 1, and the last one lands exactly on p2.
                                        for (int r = 1; r <= div; r++)
                                        {
                                            float t = (float)r / div;
                                            float wt0 = 1 - t;

                                            // Cubic Bézier from penPoint through controls p0 and p1
                                            // to p2: at t = 0.5 the weights are 1/8, 3/8, 3/8 and 1/8.
                                            PointF next = new PointF(
                                                wt0 * wt0 * wt0 * cur.X + 3 * wt0 * wt0 * t * p0.X + 3 * wt0 * t * t * p1.X + t * t * t * p2.X,
                                                wt0 * wt0 * wt0 * cur.Y + 3 * wt0 * wt0 * t * p0.Y + 3 * wt0 * t * t * p1.Y + t * t * t * p2.Y
                                            );

                                            dxfAText.Entities.Add(new Line(
                                                new Vector2(prev.X, prev.Y),
                                                new Vector2(next.X, next.Y)
                                            ));

                                            prev = next;
                                        }

                                        penPoint = p2;
                                        // Skips the two points consumed by the curve, so the close
                                        // test below reads the type of the curve's end point,
                                        // which is where GDI+ puts the close flag of a figure that
                                        // ends in a curve.
                                        i += 2;
                                    }
                                }
                                // === 直線 ===
                                else if (i > 0 && (pt7[i] & 1) == 1)
                                {
                                    // A straight segment runs from the transformed previous path
                                    // point to this one; after a curve, the previous point is that
                                    // curve's end point.
                                    penPoint = RotatePoint(gp7[i], ref c1, ref beziPointR);
                                    var p0 = RotatePoint(gp7[i - 1], ref c1, ref beziPointR);

                                    var d0 = new Vector2(p0.X, p0.Y);
                                    var d5 = new Vector2(penPoint.X, penPoint.Y);
                                    var line1 = new Line(d0, d5);
                                    dxfAText.Entities.Add(line1);
                                }

                                // === 線を閉じる ===
                                if ((pt7[i] & 0x80) == 0x80)
                                {
                                    // The closing line is drawn only when the pen is not already
                                    // back at the figure's start, so no zero-length segment is
                                    // added.
                                    if (penPoint != beziStart)
                                    {
                                        var d2 = new Vector2(penPoint.X, penPoint.Y);
                                        var d3 = new Vector2(beziStart.X, beziStart.Y);
                                        var line2 = new Line(d2, d3);
                                        dxfAText.Entities.Add(line2);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // ★ここが大事：グリフ全体を先に「回転付きで絶対座標化」してから直線を張る ★

                            // 1) ローカル折線 → 絶対座標（回転含む）に変換した列を作る
                            List<PointF> rotatedPts = new List<PointF>(gp7.Length);
                            // Builds the glyph in drawing coordinates first: shift by moveX and
                            // scale, flip y against maxY, then move to the cell centre. Rotation
                            // comes afterwards, so it turns the glyph about that centre.
                            foreach (var pt in gp7)
                            {
                                // ローカル平行移動
                                float lx = (pt.X + beziPointR.moveX) * c1.scaleXY;
                                // With maxY 80 and moveY -40, a point at y = 80 maps to -40·scale
                                // and one at y = 0 maps to 40·scale before cy is added, which
                                // centres the glyph vertically on cy.
                                float ly = (beziPointR.maxY - pt.Y + beziPointR.moveY) * c1.scaleXY;

                                // ベース位置に移動（回転前に中心へ寄せる）
                                lx += beziPointR.cx;
                                ly += beziPointR.cy;

                                rotatedPts.Add(new PointF(lx, ly));
                            }

                            // 2) 絶対座標のまま回転（回転中心 cx, cy）
                            if (c1.rotateAngleDeg != 0)
                            {
                                // Skipped when the angle is 0. This is a standard rotation about
                                // (cx, cy), counter-clockwise for positive degrees: at 90 degrees,
                                // a point 1 unit right of the centre moves to 1 unit above it.
                                float rad = c1.rotateAngleDeg * (float)Math.PI / 180f;
                                float cos = (float)Math.Cos(rad);
                                float sin = (float)Math.Sin(rad);
                                for (int ri = 0; ri < rotatedPts.Count; ri++)
                                {
                                    float x = rotatedPts[ri].X - beziPointR.cx;
                                    float y = rotatedPts[ri].Y - beziPointR.cy;

                                    float rx = cos * x - sin * y;
                                    float ry = sin * x + cos * y;

                                    rotatedPts[ri] = new PointF(rx + beziPointR.cx, ry + beziPointR.cy);
                                }
                            }

                            // 3) 回転後の絶対座標で Line を張る
                            PointF firstPointR = PointF.Empty;
                            // Joins consecutive points with straight lines using only the type
                            // bytes; curve points (type 3) also pass the bit-1 test, so their
                            // control points become corners of the polyline.
                            for (int i = 0; i < rotatedPts.Count; i++)
                            {
                                PointF cur = rotatedPts[i];

                                // A figure start only records the closing target; a GDI+ path
                                // always begins with a start point, so the i - 1 read below never
                                // happens at index 0.
                                if (pt7[i] == 0)
                                {
                                    // “閉じ”のための始点を更新
                                    firstPointR = cur;
                                }
                                else if ((pt7[i] & 1) != 0)
                                {
                                    PointF prev = rotatedPts[i - 1];
                                    dxfAText.Entities.Add(new Line(
                                        new Vector2(prev.X, prev.Y),
                                        new Vector2(cur.X, cur.Y)));
                                }

                                // The closing line back to firstPointR is added whenever the flag
                                // is set, without comparing the two points.
                                if ((pt7[i] & 0x80) != 0)
                                {
                                    dxfAText.Entities.Add(new Line(
                                        new Vector2(cur.X, cur.Y),
                                        new Vector2(firstPointR.X, firstPointR.Y)));
                                }
                            }
                        }
                    }
                }
            }
            textFont.Dispose();
            fontFamily.Dispose();
        }
        /// <summary>
        /// Fits the whole text, all lines together, to the width in F1tTextW and converts the
        /// single GDI+ path into Line entities in dxfAText. It either subdivides cubic curves into
        /// div chords or joins every path point directly. The F1tTextA angle is stored in beziPoint
        /// for the point transforms; no per-character placement happens here.
        /// </summary>
        public void TextOutline()
        {
            dxfAText = new DxfDocument();

            OutlineTransform beziPoint = default;
            // フォント名・フォントスタイルの取得
            string FNamec = F1comboBox1.Text;
            string text1 = F1textAL.Text;
            // Here the value is the 100-pixel em size used to build the path; the target width
            // comes from F1tTextW as Framew.
            float W_F1tTextW = 100;
            PointF[] gp1;
            byte[] pt1;
            PointF origin, preGp;

            // ---- フォント＆GraphicsPath をスコープ化 ----
            GraphicsPath textPath = new GraphicsPath();
            // The font objects are disposed once AddString has run; the path keeps the outline
            // points it was given.
            using (var fontFamily = new FontFamily(FNamec))
            using (var font = new Font(fontFamily, W_F1tTextW, FontStyle.Regular, GraphicsUnit.Pixel))
            {
                textPath.AddString(
                    text1, font.FontFamily, 0, font.Size, new PointF(0, 0), StringFormat.GenericDefault
                );
            }

            // An empty entry, or text that yields no outline in the chosen font, produces no
            // points; the cleared document stays empty and the method stops after the message.
            if (textPath.PointCount == 0)
            {
                MessageBox.Show("アウトラインを作成されるデータがありませんでした。\r\nフォントが対応してない場合もあります。",
                                  "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textPath.Dispose();
                return;
            }

            gp1 = textPath.PathPoints;
            pt1 = textPath.PathTypes;
            textPath.Dispose();

            var bounds = CalculateBounds(gp1);
            float InW = Math.Abs((bounds.right - bounds.left));
            float InH = Math.Abs((bounds.bottom - bounds.top));
            float Framew = float.Parse(F1tTextW.Text);

            // Framew / InW makes the path span exactly Framew. Because InW·scaleXY equals Framew,
            // the first term of moveX is zero, and moveX reduces to minus the path's horizontal
            // centre: bounds from 10 to 210 give moveX = -110.
            beziPoint.scaleXY = Framew / InW;
            beziPoint.moveX = (Framew - InW * beziPoint.scaleXY) / 2f - (bounds.left + bounds.right) / 2f;
            // moveY shifts the path by half its height, and maxY, the largest GDI+ y, is the
            // reference for flipping y upwards.
            beziPoint.moveY = -1 * InH / 2f;
            beziPoint.maxY = float.MinValue;
            foreach (var point in gp1)
                if (point.Y > beziPoint.maxY) beziPoint.maxY = point.Y;

            preGp = PointF.Empty;
            origin = PointF.Empty;
            beziPoint.rotateAngleDeg = float.Parse(F1tTextA.Text);

            // The division count follows the same rule as in TextOutlineR: 1 or less, or
            // non-integer text, falls back to 5.
            if (checkBoxBezier.Checked)
            {
                int div;
                try
                {
                    div = int.Parse(textBoxBezierV.Text);
                    if (div <= 1)
                    {
                        MessageBox.Show("曲線を分割する数は　1　を超えて下さい");
                        div = 5; textBoxBezierV.Text = "5";
                    }
                }
                catch { div = 5; textBoxBezierV.Text = "5"; }

                for (int i = 0; i < gp1.Length; i++)
                {
                    // A figure start sets both the pen position preGp and the closing target
                    // origin.
                    if (i == 0 || pt1[i] == 0)
                    {
                        preGp = RotatePoint(gp1[i], ref beziPoint);
                        origin = preGp;
                    }

                    // In GDI+ a type-3 point is the first control point of a cubic Bézier,
                    // followed by the second control point and the end point; the curve is drawn
                    // only when both of the following points exist.
                    if ((pt1[i] & 3) == 3)
                    {
                        if (i + 2 < gp1.Length)
                        {
                            var gp2 = RotatePoint(gp1[i], ref beziPoint);
                            var gp3 = RotatePoint(gp1[i + 1], ref beziPoint);
                            var gp4 = RotatePoint(gp1[i + 2], ref beziPoint);

                            var cur = preGp; var prev = cur;
                            for (int n = 1; n <= div; n++)
                            {
                                // Cubic Bernstein weights run from preGp through controls gp2 and
                                // gp3 to gp4; at t = 0.5 they are 1/8, 3/8, 3/8 and 1/8, and at t
                                // = 1 the sample lands on gp4.
                                float t = (float)n / div; float wt = 1 - t;
                                var next = new PointF(
                                    wt * wt * wt * preGp.X + 3 * wt * wt * t * gp2.X + 3 * wt * t * t * gp3.X + t * t * t * gp4.X,
                                    wt * wt * wt * preGp.Y + 3 * wt * wt * t * gp2.Y + 3 * wt * t * t * gp3.Y + t * t * t * gp4.Y
                                );
                                dxfAText.Entities.Add(new Line(new Vector2(prev.X, prev.Y), new Vector2(next.X, next.Y)));
                                prev = next;
                            }
                            // The pen moves to the curve's end and i skips both trailing curve
                            // points, so the close test reads the end point's flag.
                            preGp = gp4; i += 2;
                        }
                    }
                    else if (i > 0 && (pt1[i] & 1) == 1)
                    {
                        // A line point draws from the transformed previous point; after a curve,
                        // that previous point is the curve's end point.
                        preGp = RotatePoint(gp1[i], ref beziPoint);
                        var prevPoint = RotatePoint(gp1[i - 1], ref beziPoint);
                        var d0 = new Vector2(prevPoint.X, prevPoint.Y);
                        var d5 = new Vector2(preGp.X, preGp.Y);
                        var line1 = new Line(d0, d5);
                        dxfAText.Entities.Add(line1);
                    }

                    // Closing is skipped when the pen already sits on the figure's start, so no
                    // zero-length line is written.
                    if ((pt1[i] & 0x80) == 0x80 && preGp != origin)
                    {
                        var d2 = new Vector2(preGp.X, preGp.Y);
                        var d3 = new Vector2(origin.X, origin.Y);
                        var line2 = new Line(d2, d3);
                        dxfAText.Entities.Add(line2);
                    }
                }
            }
            else
            {
                // Without subdivision, every point goes through TransformPoint rather than
                // RotatePoint, and consecutive points are joined directly; curve points also pass
                // the bit-1 test, so control points become corners of the polyline.
                for (int i = 0; i < gp1.Length; i++)
                {
                    preGp = TransformPoint(gp1[i], ref beziPoint);
                    if (i == 0 || pt1[i] == 0) origin = preGp;
                    if (i > 0 && (pt1[i] & 1) == 1)
                    {
                        var prevPoint = TransformPoint(gp1[i - 1], ref beziPoint);
                        var d0 = new Vector2(prevPoint.X, prevPoint.Y);
                        var d1 = new Vector2(preGp.X, preGp.Y);
                        var line1 = new Line(d0, d1);
                        dxfAText.Entities.Add(line1);
                    }
                    // Same closing rule as the curve branch: a line back to origin is added only
                    // when the figure does not already end on its start.
                    if ((pt1[i] & 0x80) == 0x80 && preGp != origin)
                    {
                        var d2 = new Vector2(preGp.X, preGp.Y);
                        var d3 = new Vector2(origin.X, origin.Y);
                        var line2 = new Line(d2, d3);
                        dxfAText.Entities.Add(line2);
                    }
                }
            }
        }
    }
}
