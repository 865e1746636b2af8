/*
 * Builds tool-path offsets from either the loaded drawing or the generated geometry, and rewrites
 * NC programs with cutter radius compensation applied. The G41/G42 button reads the offset and
 * passes the program text to OffsetNCProgram. That method splits each block into G/X/Y/I/J/R words
 * and other words, tracks the modal motion type, the side and the last three end points, and
 * writes each compensated move one block late, once the next move fixes its corner. The corner
 * points come from the helpers below: offset normals, line intersections, arc centers from R, and
 * line–circle and arc–arc intersections. A timer steps a highlight through the program text and
 * redraws the view on every tick, and key handlers filter numeric input and track modifier keys.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;
using System.Numerics;
using Microsoft.VisualBasic;
using System.IO.Ports;
using System.Runtime.CompilerServices;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        #region 簡易オフセット作成 関連
        //-----------


        private void button1_Click(object sender, EventArgs e)
        {
            // 入力チェック
            if (F1tOfset.BackColor == Color.OrangeRed || F1tELL.BackColor == Color.OrangeRed || F1tSPL.BackColor == Color.OrangeRed)
            {
                // Fields painted OrangeRed hold invalid input. The offset, ELL and SPL fields must
                // all be valid before any offset is built; otherwise the click ends after the
                // message.
                MessageBox.Show("入力設定が不完全です。");
                return;
            }

            // Records that this button has been pressed and restores the normal colours and a
            // regular font on the button, the offset field and label2.
            bottan1ON = true;
            button1.ForeColor = Color.Black;
            F1tOfset.ForeColor = Color.Black;
            label2.ForeColor = Color.Green;
            button1.Font = new Font(button1.Font.FontFamily, button1.Font.Size, FontStyle.Regular);

            // Chooses the drawing source: true means the loaded file named by sDXFfileName, false
            // means the lines, arcs and circles in dxfAText. When both exist the user picks, when
            // only one exists it is used, and when neither exists the value stays true.
            bool DXFfileB = true;
            if (!string.IsNullOrEmpty(sDXFfileName) && (dxfAText.Entities.Lines.Count() != 0 || dxfAText.Entities.Arcs.Count() != 0 || dxfAText.Entities.Circles.Count() != 0))
            {
                DialogResult sourceReply = MessageBox.Show("「読み込んだファイル」と「作成した歯車 or 文字」のデータが選択可能\n[はい] → 読み込んだファイル\n[いいえ] → 作成した歯車 or 文字", "DXFデータの選択", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // A YesNo box returns only Yes or No, so exactly one of the two assignments runs.
                if (sourceReply == DialogResult.Yes)
                {
                    DXFfileB = true;
                }
                if (sourceReply == DialogResult.No)
                {
                    DXFfileB = false;
                }
            }

            else if (!string.IsNullOrEmpty(sDXFfileName))
            {
                DXFfileB = true;
            }
            else if (dxfAText.Entities.Lines.Count() != 0 || dxfAText.Entities.Arcs.Count() != 0 || dxfAText.Entities.Circles.Count() != 0)
            {
                DXFfileB = false;
            }

            //オフセット作成
            if (DXFfileB)
            {
                // The selected page of tabControl2 picks Scanning1 or Scanning2. Passing dxfAText
                // makes them work on the generated geometry instead of the loaded file. With any
                // other page selected nothing is scanned.
                if (tabControl2.SelectedTab == tabPage5) Scanning1();
                else if (tabControl2.SelectedTab == tabPage6) Scanning2();
            }
            else
            {
                if (tabControl2.SelectedTab == tabPage5) Scanning1(dxfAText);
                else if (tabControl2.SelectedTab == tabPage6) Scanning2(dxfAText);
            }


            // The G41/G42 button and checkBoxE_Cr are offered only when
            // ContainsG41G42OutsideComments reports true; otherwise both are disabled and hidden.
            // The checkbox later chooses between a single corner point and the split corner in
            // OffsetNCProgram.
            if (ContainsG41G42OutsideComments())
            {
                //メインタブのボタン有効
                buttonG4142.Enabled = true;
                buttonG4142.BackColor = Color.GreenYellow;

                checkBoxE_Cr.Visible = true;
                checkBoxE_Cr.Enabled = true;
            }
            else
            {
                buttonG4142.Enabled = false;
                buttonG4142.BackColor = Color.Transparent;
                checkBoxE_Cr.Visible = false;
                checkBoxE_Cr.Enabled = false;
            }


            //plotCanvasの右クリックメニューOffset a/b の有効化
            if (LdxfOffset != null)
            {
                // A non-null LdxfOffset means an offset result exists, so the two Offset buttons
                // are shown. This handler only shows them and never hides them.
                buttonOLsD.Visible = true;
                buttonOLeD.Visible = true;
            }
        }

        //------テキストボックスの入力を数値のみに制限   ------
        private void TextBoxNumberKeyChecker(object sender, KeyPressEventArgs e)
        {
            // Ctrlキーとの組み合わせはそのまま通す
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                // Any key pressed while Ctrl is held skips the filter, so clipboard shortcuts keep
                // working.
                return;
            }

            // Accepted characters are digits, backspace (0x08) and . + - * /. Every other
            // character, letters included, is swallowed by setting Handled. Example: typing 'a' or
            // a space is ignored, while '-' is kept.
            if (char.IsLetter(e.KeyChar) || !(char.IsDigit(e.KeyChar) || e.KeyChar == 0x08 || e.KeyChar == '.' || e.KeyChar == '+' || e.KeyChar == '-' || e.KeyChar == '*' || e.KeyChar == '/'))//0x08 BackSpaceの入力
            {
                e.Handled = true; // キー入力を取り消す
            }
        }


        //=========　ここから　============　普段使わないメタキー検出　========================
        private void GlControl1_KeyDown(object sender, KeyEventArgs e)
        {
            // Each flag is set only when its modifier is part of the pressed key combination.
            if (e.Shift) ShfitButton = true;
            if (e.Control) ContrlButton = true;
            if (e.Alt) AltButton = true;
        }

        private void GlControl1_KeyUp(object sender, KeyEventArgs e)
        {
            // Any key release clears all three flags together, even if another modifier is still
            // held down.
            ShfitButton = false;
            ContrlButton = false;
            AltButton = false;
        }
        //=========　ここまで　============　普段使わないメタキー検出　========================


        private void F1timer_Tick(object sender, EventArgs e)
        {
            // An empty program leaves the highlight and the view unchanged.
            if (textBox1.Text == "")
                return;

            // The interval is re-read from the settings on every tick, so a changed speed takes
            // effect from the next step.
            F1timer.Interval = Properties.Settings.Default.D_F3hScrollBarV;

            try
            {
                // index_Now is the highlighted line counted from 1, and animationCont is the
                // character offset of that line's start; the two must move together. While lines
                // remain, the single pass of the loop finds the next CRLF after the current
                // position and steps 2 past it. Example: with "G0X0\r\nG1X5\r\n" and offset 0,
                // IndexOf finds 4, so the next line starts at 6.
                if (index_Now < textBox1.Lines.Length - 1)
                {
                    for (int i = 1; i <= 0 + 1; i++)
                    {
                        animationCont = textBox1.Text.IndexOf("\r\n", animationCont + 1) + 2;
                    }

                    index_Now = index_Now + 1;
                }
                else
                {
                    // At the last line the highlight wraps back to the first line: character
                    // offset 0 and line number 1.
                    animationCont = 0;
                    index_Now = 1;
                }
            }
            catch { }

            // Selecting two characters at the line start marks the current block, and Focus plus
            // ScrollToCaret keep it in view.
            textBox1.Select(animationCont, 2);
            textBox1.Focus();
            textBox1.ScrollToCaret();

            // The displayed total is one less than Lines.Length. The view is redrawn on every tick
            // so it follows the highlighted block.
            label1.Text = index_Now.ToString() + " 行目 / " + (textBox1.Lines.Length - 1).ToString() + " 行";
            Graphic_OpenTK_DXF();
        }


        //-----　NCデータサーベイランス　設定　-----
        private void button2_Click(object sender, EventArgs e)
        {
            // Form2 is created once and reused; a new window is made only when none exists or the
            // previous one has been disposed, so repeated clicks bring the same window to the
            // front.
            if (form2 == null || form2.IsDisposed)
            {
                form2 = new Form2();
                form2.MaximizeBox = false;
            }

            form2.Show();
            form2.Activate();
            // Form1Instance is set to this form every time the window is shown.
            Form1Instance = this;
        }


        private void buttonG4142_Click(object sender, EventArgs e)
        {
            string str = textBox1.Text;
            // A non-number ends the click after a message. An offset of exactly zero takes the
            // branch that only moves the compensation codes into comments.
            if (!float.TryParse(F1tOfset.Text, out float fOffset))
            {
                MessageBox.Show("入力設定が不完全です。");
                return;
            }
            if (fOffset != 0)
                this.textBox1.Text = OffsetNCProgram(str, fOffset);
            else
            {
                // Zero-offset path: on each line the first of G41, G42 or G40 found is removed and
                // re-added as a trailing comment, so the control no longer acts on it. Example:
                // "G41G01X10.Y5." becomes "G01X10.Y5.(G41)".
                string[] linesA = textBox1.Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                for (int i = 0; i < linesA.Length; i++)
                {
                    string line = linesA[i];
                    if (line.Contains("G41"))
                        line = line.Replace("G41", "").TrimEnd() + "(G41)";
                    else if (line.Contains("G42"))
                        line = line.Replace("G42", "").TrimEnd() + "(G42)";
                    else if (line.Contains("G40"))
                        line = line.Replace("G40", "").TrimEnd() + "(G40)";
                    linesA[i] = line;
                }

                // Lines are rejoined with Environment.NewLine, so input that used lone LF comes
                // back with CRLF.
                this.textBox1.Text = string.Join(Environment.NewLine, linesA);
            }

            ShowAllLines();
        }


        /// <summary>
        /// 完全なNCプログラムを解析し、工具オフセットを適用した新しいプログラムを生成します。
        /// </summary>
        /// <param name="ncText">NCプログラム</param>
        /// <param name="offset">オフセット量</param>
        /// <returns>オフセット適用後のNCプログラム</returns>

        private string OffsetNCProgram(string ncText, float offset)
        {
            // A compensated end point depends on the following move, so output runs one move
            // behind. A motion block is written while the next motion block is processed, using
            // the prevGCodes and pendingTail saved from it. beforelast, last and now are the last
            // three programmed end points; center/prevCenter and r/prevRadius are the current
            // and previous arc geometry.
            var lines = ncText.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            var output = new System.Text.StringBuilder();

            // offsetActive follows G41/G42/G40. offsetStarted becomes true on the first compensated
            // block and false when the G40 block is written, and it tells whether a deferred move
            // is waiting.
            bool offsetActive = false;                // G41 or G42 の有効フラグ
            bool offsetStarted = false;                  // オフセット開始済みフラグ

            // The direction is 1 for G41 and -1 for G42. Offset normals are multiplied by it, so 1
            // selects the left normal (-y, x) of the travel direction and -1 the right one.
            int nowOffsetDirection = 0;        // オフセット方向: 1 = G41, -1 = G42
            int prevOffsetDirection = 0;   // 前行のオフセット方向

            // nowMoveType is modal: it keeps the last G0–G3 seen, so a block with only X or Y
            // continues the previous motion type.
            int prevMoveType = 0;          // 0 = 直線, 2 = CW, 3 = CCW
            int nowMoveType = 0;               // 直線(0, 1)、円弧(2, 3)

            float prevRadius = 0;      // 前回の円弧半径
            float r = 0;                   // 今回の円弧半径

            PointF beforelast = new PointF(0, 0);          // 2つ前の最終座標
            PointF last = new PointF(0, 0);                // 1つ前の最終座標
            PointF now = new PointF(0, 0);                 // 今回の最終座標
            PointF prevCenter = new PointF(0, 0);          // 前回の円弧中心
            PointF center = new PointF(0, 0);              // 円弧中心
            PointF fixedPoint = new PointF(0, 0);          // オフセット後の交点
            PointF lastOffsetpoint = new PointF(0, 0);     // 前回のオフセット後の交点

            string pendingTail = null;     // 前行の出力に付加する文字列
            string prevGCodes = "";        // 前行のG値


            for (int j = 0; j < lines.Length; j++)
            {
                bool advanceHistory = true;
                string nowGCodes = ""; // 今回のG値
                // Parsing works on an upper-cased copy. line keeps the original text, and that
                // text is echoed for pass-through and queued blocks.
                string line = lines[j].Trim();
                string upperLine = line.ToUpper();

                // () のコメントを抽出
                MatchCollection matches = Regex.Matches(upperLine, @"\([^\)]+\)");
                // Comments are parenthesised groups of at least one character. They are pulled out
                // before tokenising so that letters inside them are not read as addresses.
                List<string> comments = matches.Cast<Match>().Select(m => m.Value).ToList();

                // コメント削除後の文字列
                string commentsDeletLine = Regex.Replace(upperLine, @"\([^\)]+\)", "").Trim();

                // コメント削除後のキー : 値　保持
                IEnumerable<string> KV = Regex.Matches(commentsDeletLine, @"[A-Z][-0-9.+]*").Cast<Match>().Select(m => m.Value);
                // A word is a letter followed by any digits, signs and dots. Example:
                // "N10G01X5.Y-2.F200" gives N10, G01, X5., Y-2. and F200, so hozonKV becomes
                // "G01X5.Y-2." and otherKV becomes "N10F200".
                List<string> KVL = KV.ToList();
                string hozonKV;

                // G X Y R I J のKVのみ保持
                hozonKV = string.Join("", KVL.Where(code => "GXYIJR".Contains(code[0])));

                // それ以外のKVを保持
                string otherKV = string.Join("", KVL.Where(code => !"GXYIJR".Contains(code[0])));

                // コメントを行に戻す
                string commentText = string.Join(" ", comments);


                //keyVlaue（補間値）がある場合、またはオフセット有効中

                if (hozonKV != "" || offsetActive)
                {
                    // Gコードを数値部分で判別
                    MatchCollection match = Regex.Matches(hozonKV, @"G\d+");
                    // G words update the state in the order they appear. G40/G41/G42 set the side
                    // and are stripped from line. Any other G number is rewritten into
                    // nowGCodes, with numbers below 10 given a "G0" prefix, so G1
                    // becomes G01.
                    foreach (Match ma in match)
                    {
                        string equal = ma.Value;
                        if (equal == "G40")
                        {
                            offsetActive = false;
                            nowOffsetDirection = 0;
                            line = line.Replace("G40", "");
                        }
                        else if (equal == "G41")
                        {
                            offsetActive = true;
                            nowOffsetDirection = 1;
                            line = line.Replace("G41", "");
                        }
                        else if (equal == "G42")
                        {
                            offsetActive = true;
                            nowOffsetDirection = -1;
                            line = line.Replace("G42", "");
                        }
                        else
                        {
                            // Gコードの数値を取得
                            if (Regex.IsMatch(equal, @"^G0?[0-3]$"))
                            {
                                nowMoveType = int.Parse(equal.Substring(1)); // G00～G03 を取得
                            }
                            if (int.Parse(equal.Substring(1)) < 10)
                                nowGCodes += "G0" + int.Parse(equal.Substring(1)).ToString();
                            else
                                nowGCodes += "G" + int.Parse(equal.Substring(1)).ToString();
                        }
                    }

                    // A missing X or Y keeps the previous end point's value, so coordinates are
                    // absolute and modal. Example: after X10.Y5., a block "Y8." gives now = (10,
                    // 8).
                    now = new PointF(ExtractValue(hozonKV, 'X', last.X), ExtractValue(hozonKV, 'Y', last.Y));
                    if (nowGCodes.Contains("G04")) now = last; // G04 の X は休止時間

                    if (nowMoveType == 2 || nowMoveType == 3)
                    {
                        // Arc words are read only while the modal motion type is G02 or G03.
                        // Values follow ExtractValue's units, so I5 without a point is read as
                        // 0.005.
                        r = ExtractValue(hozonKV, 'R', 0);
                        float i = ExtractValue(hozonKV, 'I', 0);
                        float jj = ExtractValue(hozonKV, 'J', 0);
                        if (hozonKV.Contains("R"))
                        {
                            center = CalculateArcCenterFromRadius(last, now, r, nowMoveType == 2);
                        }
                        else
                        {
                            center = new PointF(last.X + i, last.Y + jj);
                            r = (float)Math.Sqrt(i * i + jj * jj);
                        }
                    }

                    // オフセット無効時の処理
                    if (nowOffsetDirection == 0 && !offsetActive)
                    {
                        // No compensation is pending, so the block is written as read, minus any
                        // G40 text.
                        if (!offsetStarted)
                        {
                            output.AppendLine(line);
                        }
                        else//G40 によるオフセット終了
                        {
                            // offsetStarted still being set here means this block carries G40 while a
                            // compensated move is waiting. nowOffsetDirection is already 0, so
                            // prevOffsetDirection supplies the side for closing the waiting move.
                            if (last != now)
                            {
                                // Line followed by a straight cancel move: the waiting move gets
                                // its corner by the same line-to-line rule as in the active
                                // branch.
                                if (prevMoveType <= 1 && nowMoveType <= 1)//移動コードG0 G1で、直線の場合
                                {
                                    Vector2 d1 = new Vector2(last.X - beforelast.X, last.Y - beforelast.Y); // 前直線方向ベクトル
                                    Vector2 d2 = new Vector2(now.X - last.X, now.Y - last.Y); // 今回の直線方向ベクトル

                                    Vector2 d1Norm = Vector2.Normalize(d1);
                                    Vector2 d2Norm = Vector2.Normalize(d2);

                                    float dot = Vector2.Dot(d1Norm, d2Norm);
                                    dot = Math.Max(-1f, Math.Min(1f, dot));
                                    double alpha = Math.Acos(dot); // 0～π
                                                                   // 反時計回りか時計回りを判定（外積で符号判定）
                                    float cross = d1Norm.X * d2Norm.Y - d1Norm.Y * d2Norm.X;
                                    if (cross < 0) alpha = Math.PI - alpha; // 内角としてαを計算

                                    Vector2 vA = new Vector2(last.X - beforelast.X, last.Y - beforelast.Y);
                                    Vector2 offA = Vector2.Normalize(new Vector2(-vA.Y, vA.X)) * offset * prevOffsetDirection;
                                    PointF offA1 = new PointF(beforelast.X + offA.X, beforelast.Y + offA.Y);
                                    PointF offA2 = new PointF(last.X + offA.X, last.Y + offA.Y);

                                    Vector2 vB = new Vector2(now.X - last.X, now.Y - last.Y);
                                    Vector2 offB = Vector2.Normalize(new Vector2(-vB.Y, vB.X)) * offset * prevOffsetDirection;
                                    PointF offB1 = new PointF(last.X + offB.X, last.Y + offB.Y);
                                    PointF offB2 = new PointF(now.X + offB.X, now.Y + offB.Y);
                                    bool crossB = AreSegmentsIntersecting(offA1, offA2, offB1, offB2);


                                    if (alpha < (Math.PI / 2) | (crossB) | (!checkBoxE_Cr.Checked))
                                    {
                                        IntersectOffsetLines(beforelast, last, now, offset, prevOffsetDirection, out fixedPoint);
                                        output.AppendLine(prevGCodes + "X" + FormatCustom(fixedPoint.X)
                                                                        + "Y" + FormatCustom(fixedPoint.Y) + pendingTail);
                                    }
                                    else//　鋭角のVの字ジグザグ
                                    {
                                        OffsetLine(beforelast.X, beforelast.Y, last.X, last.Y, offset * prevOffsetDirection, out float oSt1aX, out float oSt1aY, out float oEn1aX, out float oEn1aY);
                                        OffsetLine(last.X, last.Y, now.X, now.Y, offset * prevOffsetDirection, out float oSt1aX2, out float oSt1aY2, out float oEn1aX2, out float oEn1aY2);

                                        // 現在の直線と次の直線の間のジグザグの角度計算
                                        float acuteAngle = GetAcuteAngle(
                                            oSt1aX, oSt1aY, oEn1aX, oEn1aY,
                                            oSt1aX2, oSt1aY2, oEn1aX2, oEn1aY2);

                                        if (!float.IsNaN(acuteAngle))
                                        {
                                            float extendLength = offset * (float)Math.Tan(0.25 * (Math.PI - acuteAngle));

                                            this.ExtendLineEndPoint(oSt1aX, oSt1aY, oEn1aX, oEn1aY, extendLength, out float extendedEndX, out float extendedEndY);
                                            this.ExtendLineStartPoint(oSt1aX2, oSt1aY2, oEn1aX2, oEn1aY2, extendLength, out float extendedStartX, out float extendedStartY);


                                            fixedPoint = new PointF(extendedStartX, extendedStartY);
                                            output.AppendLine(prevGCodes +
                                                "X" + FormatCustom(extendedEndX) +
                                                "Y" + FormatCustom(extendedEndY) + pendingTail);
                                            output.AppendLine("X" + FormatCustom(extendedStartX) + "Y" +
                                                FormatCustom(extendedStartY) + "(SPLIT)");
                                        }
                                        else
                                        {
                                            output.AppendLine("( OFFSET CALCULATION FAILED )");
                                        }
                                    }
                                }


                                else if (prevMoveType <= 3 && nowMoveType <= 1)
                                {
                                    // Arc followed by a straight cancel move: the waiting arc ends
                                    // where it meets the shifted cancel line, as in the active
                                    // branch.
                                    bool arcCW = prevMoveType == 2;
                                    float offsetRadius;
                                    if (ArcOuterSideCheck(prevMoveType, prevOffsetDirection))
                                        offsetRadius = prevRadius + offset;
                                    else
                                        offsetRadius = prevRadius - offset;

                                    Vector2 normalNext = GetNormal(last, now, offset, prevOffsetDirection);

                                    PointF a1 = new PointF(last.X + normalNext.X, last.Y + normalNext.Y);
                                    PointF a2 = new PointF(now.X + normalNext.X, now.Y + normalNext.Y);

                                    if (IntersectLineAndArc(a1, a2, prevCenter, offsetRadius, arcCW, out fixedPoint, false))
                                        output.AppendLine(prevGCodes + "X" + FormatCustom(fixedPoint.X)
                                                                        + "Y" + FormatCustom(fixedPoint.Y)
                                                                        + (Math.Abs(prevCenter.X - lastOffsetpoint.X) > 1e-6 ? "I" + FormatCustom(prevCenter.X - lastOffsetpoint.X) : "")
                                                                        + (Math.Abs(prevCenter.Y - lastOffsetpoint.Y) > 1e-6 ? "J" + FormatCustom(prevCenter.Y - lastOffsetpoint.Y) : "")
                                                                        + pendingTail);
                                }

                                // The cancel block itself goes to its programmed, uncompensated
                                // point with its own G codes, other words and comments, tagged
                                // (G40).
                                output.AppendLine(nowGCodes + "X" + FormatCustom(now.X)
                                                                + "Y" + FormatCustom(now.Y)
                                                                + otherKV + commentText + "(G40)");
                                // Clearing offsetStarted returns the following blocks to plain
                                // pass-through.
                                offsetStarted = false;
                            }

                            else
                            {
                                // The G40 block has no XY movement. The waiting move is closed at
                                // its end on the offset side; its tail, this block's words and
                                // comments are attached to it.
                                if (prevMoveType <= 1)
                                {
                                    Vector2 normalNext = GetNormal(beforelast, last, offset, prevOffsetDirection);

                                    PointF endPoint = new PointF(last.X + normalNext.X, last.Y + normalNext.Y);

                                    output.AppendLine(prevGCodes + "X" + FormatCustom(endPoint.X)
                                        + "Y" + FormatCustom(endPoint.Y)
                                        + pendingTail
                                        + otherKV + commentText + "(G40)");
                                }
                                else
                                {
                                    // 円弧の終点は中心から半径方向にオフセット
                                    float sign = ArcOuterSideCheck(prevMoveType, prevOffsetDirection) ? offset : -offset;
                                    Vector2 normalNext = Vector2.Normalize(new Vector2(last.X - prevCenter.X, last.Y - prevCenter.Y)) * sign;

                                    PointF a3 = new PointF(last.X + normalNext.X, last.Y + normalNext.Y);
                                    output.AppendLine(prevGCodes + "X" + FormatCustom(a3.X)
                                    + "Y" + FormatCustom(a3.Y)
                                    + (Math.Abs(prevCenter.X - lastOffsetpoint.X) > 1e-6 ? "I" + FormatCustom(prevCenter.X - lastOffsetpoint.X) : "")
                                    + (Math.Abs(prevCenter.Y - lastOffsetpoint.Y) > 1e-6 ? "J" + FormatCustom(prevCenter.Y - lastOffsetpoint.Y) : "")
                                    + pendingTail
                                    + otherKV + commentText + "(G40)");
                                }

                                offsetStarted = false;
                            }
                        }
                    }


                    else if (offsetActive && last == now && !hozonKV.Contains("I") && !hozonKV.Contains("J"))//XY移動のない行は前行の出力に付加
                    {
                        // While compensation is on, blocks with no XY change and no I/J are queued
                        // behind the waiting move on their own lines, for example a block holding
                        // only F, M or Z words. They leave the point history untouched.
                        // Before the first compensated move they are written at once.
                        if (!offsetStarted)
                            output.AppendLine(line);
                        else
                            pendingTail = pendingTail + "\r\n" + line;
                        advanceHistory = false;
                    }

                    else if (offsetActive && offsetStarted)//オフセット適用
                    {
                        //for a cube（直線-直線） ---------------------------------
                        if (prevMoveType <= 1 && nowMoveType <= 1)
                        {
                            // Line-to-line corner at last. alpha starts as the angle between the
                            // two directions: 0 for straight on, π for a full reversal. For a
                            // right turn (negative cross product) alpha is replaced by π - alpha.
                            // Example: beforelast (0,0), last (10,0), now (10,-10) gives dot 0 and
                            // alpha π/2, and π - π/2 leaves it at π/2.
                            Vector2 d1 = new Vector2(last.X - beforelast.X, last.Y - beforelast.Y); // 前直線方向ベクトル
                            Vector2 d2 = new Vector2(now.X - last.X, now.Y - last.Y); // 今回の直線方向ベクトル

                            Vector2 d1Norm = Vector2.Normalize(d1);
                            Vector2 d2Norm = Vector2.Normalize(d2);

                            float dot = Vector2.Dot(d1Norm, d2Norm);
                            dot = Math.Max(-1f, Math.Min(1f, dot));
                            double alpha = Math.Acos(dot); // 0～π

                            // 反時計回りか時計回りを判定（外積で符号判定）
                            float cross = d1Norm.X * d2Norm.Y - d1Norm.Y * d2Norm.X;
                            if (cross < 0) alpha = Math.PI - alpha; // 内角としてαを計算

                            // offA and offB are the two programmed segments shifted by offset to
                            // the compensation side. With offset 1 and G41 on (0,0)→(10,0)→(10,10)
                            // they are (0,1)-(10,1) and (9,0)-(9,10).
                            Vector2 vA = new Vector2(last.X - beforelast.X, last.Y - beforelast.Y);
                            Vector2 offA = Vector2.Normalize(new Vector2(-vA.Y, vA.X)) * offset * prevOffsetDirection;
                            PointF offA1 = new PointF(beforelast.X + offA.X, beforelast.Y + offA.Y);
                            PointF offA2 = new PointF(last.X + offA.X, last.Y + offA.Y);

                            Vector2 vB = new Vector2(now.X - last.X, now.Y - last.Y);
                            Vector2 offB = Vector2.Normalize(new Vector2(-vB.Y, vB.X)) * offset * prevOffsetDirection;
                            PointF offB1 = new PointF(last.X + offB.X, last.Y + offB.Y);
                            PointF offB2 = new PointF(now.X + offB.X, now.Y + offB.Y);

                            // 交差判定
                            bool crossB = AreSegmentsIntersecting(offA1, offA2, offB1, offB2);


                            // A single corner point is used when alpha is under π/2, when the
                            // shifted segments cross, or when checkBoxE_Cr is unchecked. Otherwise
                            // the corner is split into two points. Example: with G41 on
                            // (0,0)→(10,0)→(10,-10) the shifted segments (0,1)-(10,1) and
                            // (11,0)-(11,-10) do not cross, so the box decides.
                            if (alpha < (Math.PI / 2) | (crossB) | (!checkBoxE_Cr.Checked))
                            {
                                // IntersectOffsetLines intersects the shifted lines, giving (9,1)
                                // for the inside example. That point is written as the end of the
                                // waiting move, followed by its queued tail.
                                IntersectOffsetLines(beforelast, last, now, offset, prevOffsetDirection, out fixedPoint);
                                output.AppendLine(prevGCodes + "X" + FormatCustom(fixedPoint.X)
                                                                + "Y" + FormatCustom(fixedPoint.Y)
                                                                + pendingTail);
                            }
                            else//　鋭角のVの字ジグザグ
                            {
                                // Split corner: both shifted segments are stretched towards the
                                // corner. The waiting move ends at the stretched end of the first
                                // segment, and a new (SPLIT) block goes to the stretched start of
                                // the second, which becomes fixedPoint for the next joint.
                                OffsetLine(beforelast.X, beforelast.Y, last.X, last.Y, offset * prevOffsetDirection, out float oSt1aX, out float oSt1aY, out float oEn1aX, out float oEn1aY);
                                OffsetLine(last.X, last.Y, now.X, now.Y, offset * prevOffsetDirection, out float oSt1aX2, out float oSt1aY2, out float oEn1aX2, out float oEn1aY2);

                                // 現在の直線と次の直線の間のジグザグの角度計算
                                float acuteAngle = GetAcuteAngle(
                                    oSt1aX, oSt1aY, oEn1aX, oEn1aY,
                                    oSt1aX2, oSt1aY2, oEn1aX2, oEn1aY2);

                                if (!float.IsNaN(acuteAngle))
                                {
                                    // The extension is offset × tan((π − angle)/4), with the angle
                                    // taken from GetAcuteAngle. Example: an angle of π/2 gives
                                    // tan(π/8) ≈ 0.414, so with offset 1 each segment is stretched
                                    // by about 0.414.
                                    float extendLength = offset * (float)Math.Tan(0.25 * (Math.PI - acuteAngle));

                                    this.ExtendLineEndPoint(oSt1aX, oSt1aY, oEn1aX, oEn1aY, extendLength, out float extendedEndX, out float extendedEndY);
                                    this.ExtendLineStartPoint(oSt1aX2, oSt1aY2, oEn1aX2, oEn1aY2, extendLength, out float extendedStartX, out float extendedStartY);


                                    fixedPoint = new PointF(extendedStartX, extendedStartY);
                                    output.AppendLine(prevGCodes +
                                        "X" + FormatCustom(extendedEndX) +
                                        "Y" + FormatCustom(extendedEndY) +
                                        pendingTail);
                                    output.AppendLine("X" + FormatCustom(extendedStartX) + "Y" +
                                        FormatCustom(extendedStartY) + "(SPLIT)");
                                }
                                else
                                {
                                    // A NaN angle writes only a comment block in place of the
                                    // corner.
                                    output.AppendLine("( OFFSET CALCULATION FAILED )");
                                }
                            }
                        }
                        //end for a cube（直線-直線） ---------------------------------

                        //for fan（直線-円 : 0cube 1fan / 2fan 3cube） ---------------------------------
                        else if (prevMoveType <= 1 && nowMoveType <= 3)
                        {
                            // GetNormalを使用して法線ベクトルを取得
                            Vector2 normal1 = GetNormal(beforelast, last, offset, prevOffsetDirection);

                            // オフセット後の始点と終点を計算
                            PointF a1 = new PointF(beforelast.X + normal1.X, beforelast.Y + normal1.Y);
                            // Line into arc: the previous line is shifted by its normal. The arc
                            // radius grows by offset when the tool runs on the outer side and
                            // shrinks otherwise. Example: with offset 1, a G02 arc of radius 5
                            // under G41 gives 6, and a G03 arc under G41 gives 4.
                            PointF a2 = new PointF(last.X + normal1.X, last.Y + normal1.Y);

                            bool arcCW = nowMoveType == 2;

                            float offsetRadius;
                            if (ArcOuterSideCheck(nowMoveType, nowOffsetDirection))
                                offsetRadius = r + offset;
                            else
                                offsetRadius = r - offset;

                            // オフセットされた線分と円弧の交点を計算
                            if (IntersectLineAndArc(a1, a2, center, offsetRadius, arcCW, out fixedPoint, true))
                            {
                                // With lineToArc set, the intersection nearest the shifted line's
                                // end is taken. It ends the waiting line and is kept as
                                // lastOffsetpoint, the compensated start of this arc.
                                output.AppendLine(prevGCodes + "X" + FormatCustom(fixedPoint.X)
                                                                + "Y" + FormatCustom(fixedPoint.Y)
                                                                + pendingTail);
                            }
                        }
                        //end for fan（直線-円 : 0cube 1fan / 2fan 3cube） ---------------------------------

                        //for fan（円-直線 : 0cube 1fan / 2fan 3cube） ---------------------------------
                        else if (prevMoveType <= 3 && nowMoveType <= 1)
                        {
                            bool arcCW = prevMoveType == 2;

                            float offsetRadius;
                            if (ArcOuterSideCheck(prevMoveType, prevOffsetDirection))
                                offsetRadius = prevRadius + offset;
                            else
                                offsetRadius = prevRadius - offset;

                            Vector2 normalNext = GetNormal(last, now, offset, prevOffsetDirection);

                            PointF a1 = new PointF(last.X + normalNext.X, last.Y + normalNext.Y);
                            PointF a2 = new PointF(now.X + normalNext.X, now.Y + normalNext.Y);

                            // オフセットされた線分と円弧の交点を計算
                            if (IntersectLineAndArc(a1, a2, prevCenter, offsetRadius, arcCW, out fixedPoint, false))
                                output.AppendLine(prevGCodes + "X" + FormatCustom(fixedPoint.X)
                                                                + "Y" + FormatCustom(fixedPoint.Y)
                                                                + (Math.Abs(prevCenter.X - lastOffsetpoint.X) > 1e-6 ? "I" + FormatCustom(prevCenter.X - lastOffsetpoint.X) : "")
                                                                + (Math.Abs(prevCenter.Y - lastOffsetpoint.Y) > 1e-6 ? "J" + FormatCustom(prevCenter.Y - lastOffsetpoint.Y) : "")
                                                                + pendingTail);
                        }
                        //end for fan（円-直線 : 0cube 1fan / 2fan 3cube） ---------------------------------

                        //for  circle（円-円 : 0cube 1fan / 2fan 3cube）
                        else
                        {
                            // Arc into arc: each arc gets its own offset radius from its own
                            // motion direction and side.
                            bool arcCW1 = prevMoveType == 2;
                            bool arcCW2 = nowMoveType == 2;

                            float offsetRadius1;
                            if (ArcOuterSideCheck(prevMoveType, prevOffsetDirection))
                                offsetRadius1 = prevRadius + offset;
                            else
                                offsetRadius1 = prevRadius - offset;

                            float offsetRadius2;
                            if (ArcOuterSideCheck(nowMoveType, nowOffsetDirection))
                                offsetRadius2 = r + offset;
                            else
                                offsetRadius2 = r - offset;

                            // 同心円判定（中心とオフセット後の半径が一致する場合）
                            if (
                                Math.Abs(prevCenter.X - center.X) < 1e-5 &&
                                Math.Abs(prevCenter.Y - center.Y) < 1e-5 &&
                                Math.Abs(offsetRadius1 - offsetRadius2) < 0.0001
                                )
                            {
                                // 中心から接続点へのベクトル取得
                                float dx = last.X - prevCenter.X;
                                // Concentric arcs with equal offset radii have no single
                                // intersection. The joint is instead last moved along the radius
                                // from prevCenter by offset, outward when the tool runs outside.
                                // Example: prevCenter (0,0), last (5,0), outer side and offset 1
                                // give (6,0).
                                float dy = last.Y - prevCenter.Y;
                                float length = (float)Math.Sqrt(dx * dx + dy * dy);

                                if (length > 1e-6)
                                {
                                    float dirX = dx / length;
                                    float dirY = dy / length;

                                    // オフセット方向に基づいてディレクション決定
                                    float sign = ArcOuterSideCheck(prevMoveType, prevOffsetDirection) ? offset : -offset;
                                    fixedPoint = new PointF(last.X + dirX * sign, last.Y + dirY * sign);
                                    output.AppendLine(prevGCodes + "X" + FormatCustom(fixedPoint.X)
                                                                    + "Y" + FormatCustom(fixedPoint.Y)
                                                                    + (Math.Abs(prevCenter.X - lastOffsetpoint.X) > 1e-6 ? "I" + FormatCustom(prevCenter.X - lastOffsetpoint.X) : "")
                                                                    + (Math.Abs(prevCenter.Y - lastOffsetpoint.Y) > 1e-6 ? "J" + FormatCustom(prevCenter.Y - lastOffsetpoint.Y) : "")
                                                                    + pendingTail);
                                }
                                else
                                {
                                    // A joint lying on the center has no radial direction, so only
                                    // an error comment block is written.
                                    output.AppendLine("( ERROR - START POINT MATCHES CENTER )");
                                }
                            }
                            else
                            {
                                // Otherwise the two offset circles are intersected by
                                // IntersectArcs, and an error comment is written when that reports
                                // false.
                                if (IntersectArcs(prevCenter, offsetRadius1, arcCW1, center, offsetRadius2, arcCW2, out fixedPoint))
                                    output.AppendLine(prevGCodes + "X" + FormatCustom(fixedPoint.X)
                                                                    + "Y" + FormatCustom(fixedPoint.Y)
                                                                    + (Math.Abs(prevCenter.X - lastOffsetpoint.X) > 1e-6 ? "I" + FormatCustom(prevCenter.X - lastOffsetpoint.X) : "")
                                                                    + (Math.Abs(prevCenter.Y - lastOffsetpoint.Y) > 1e-6 ? "J" + FormatCustom(prevCenter.Y - lastOffsetpoint.Y) : "")
                                                                    + pendingTail);
                                else
                                    output.AppendLine("( ERROR - ARC INTERSECTION FAILED )");


                            }
                        }

                        // The current block becomes the waiting move: its G codes, other words and
                        // comments are written with its end point on the next motion block.
                        prevGCodes = nowGCodes;
                        pendingTail = otherKV + commentText;
                    }




                    else//はじめ
                    {
                        // オフセット開始行は次の行で出力
                        prevGCodes = nowGCodes;
                        // First compensated motion block: nothing is written yet. Its G codes, its
                        // words and a (G41) or (G42) marker wait until the next block fixes where
                        // the compensated start ends.
                        pendingTail = otherKV + commentText + (nowOffsetDirection == 1 ? "(G41)" : "(G42)");

                        offsetStarted = true;
                    }
                }

                else
                {
                    // A block with no G/X/Y/I/J/R word while compensation is off is rebuilt from
                    // its upper-cased words with spaces dropped. Example: "m03 s1000 (on)" becomes
                    // "M03S1000(ON)", and a blank line stays blank.
                    // A line with no word or comment, such as "%", is kept as it stands.
                    if (otherKV + commentText == "")
                        output.AppendLine(line);
                    else
                        output.AppendLine(otherKV + commentText);
                    advanceHistory = false;
                }

                if (advanceHistory)
                {
                    // Only blocks that were written or held as moves shift the history. The three
                    // end points, the arc center, the motion type, the side and the last
                    // compensated point advance together, and prevRadius keeps the radius of
                    // the latest arc.
                    beforelast = last;
                    last = now;
                    prevCenter = center;
                    prevMoveType = nowMoveType;
                    prevOffsetDirection = nowOffsetDirection;
                    lastOffsetpoint = fixedPoint;

                    if (nowMoveType == 2 || nowMoveType == 3)
                        prevRadius = r;
                }
            }

            return output.ToString();
        }


        //-- 直線と直線の判定　始め--
        // 直線交点判定用の関数
        private bool AreSegmentsIntersecting(PointF p1, PointF p2, PointF q1, PointF q2)
        {
            // 直線 p1-p2 と q1-q2 の交点判定を行う関数
            return DoLinesIntersect(p1, p2, q1, q2);
        }

        /// <summary>
        /// Cross product of pi→pj and pi→pk: positive when pk lies left of the direction pi→pj,
        /// negative when right, zero when on the line. Example: (0,0), (1,0), (0,1) gives 1.
        /// </summary>
        private float Direction(PointF pi, PointF pj, PointF pk)
        {
            // 3点の向きを判断するためのベクトル外積の簡易的な実装
            return (pj.X - pi.X) * (pk.Y - pi.Y) - (pk.X - pi.X) * (pj.Y - pi.Y);
        }
        //-- 直線と直線の判定　 終了--

        //--円　始め --
        private bool ArcOuterSideCheck(int arcMoveType, int offsetDirection)
        {
            // The tool is outside an arc when the compensation side faces away from the center:
            // left (1) on a clockwise G02, or right (-1) on a counter-clockwise G03. Callers then
            // use radius + offset.
            if (arcMoveType == 2) return offsetDirection == 1; // G02 CW
            if (arcMoveType == 3) return offsetDirection == -1; // G03 CCW
            return false; // 直線（G01）などはそもそもこのメソッドは通らない想定！
        }


        /// <summary>
        /// NC行から指定したアドレスの値を抽出する
        /// </summary>
        /// <param name="line">解析する行</param>
        /// <param name="axis">"X", "Y", "I", "J"などのアドレス</param>
        /// <param name="defaultValue">値が見つからない場合のデフォルト値</param>
        /// <returns>抽出された値。見つからない場合はdefaultValueを返す</returns>
        private float ExtractValue(string line, char axis, float defaultValue)
        {
            // 正規表現を使って指定された座標値を抽出
            string pattern = $@"{axis}([-+]?[0-9]+(?:\.[0-9]*)?)";
            // The first occurrence of the letter followed by an optional sign, at least one digit
            // and an optional fraction is used. Text such as "X.5" does not match and gives
            // defaultValue.
            Match match = Regex.Match(line, pattern);

            if (match.Success)
            {
                string valueStr = match.Groups[1].Value; // 抽出された数値部分

                if (float.TryParse(valueStr, out float value))
                {
                    // 小数点があればmm単位の値
                    if (valueStr.Contains("."))
                    {
                        return value; // そのまま小数点付きの値を返す
                    }
                    else
                    {
                        // Example: "X1500" gives 1.5 and "X1500." gives 1500.
                        return value / 1000; // 小数点なしは1/1000mm単位としてmmに変換して返す
                    }
                }
            }

            return defaultValue; // 見つからなければデフォルト値を返す
        }


        /// <summary>
        /// 直線と円弧の交点を算出する
        /// </summary>
        /// <param name="lineStart">直線開始点（オフセット済み）</param>
        /// <param name="lineEnd">直線終了点（オフセット済み）</param>
        /// <param name="arcCenter">円弧中心</param>
        /// <param name="arcRadius">円弧半径（オフセット済み）</param>
        /// <param name="isCW">円弧方向: true=CW（G02）, false=CCW（G03）</param>
        /// <param name="intersection">交点</param>
        /// <returns>交差あり: true / 交差なし: false</returns>
        public static bool IntersectLineAndArc(
    PointF lineStart,
    PointF lineEnd,
    PointF arcCenter,
    float arcRadius,
    bool isCW,
    out PointF intersection,
    bool lineToArc) // 直線→円弧（true）/円弧→直線（false）
        {
            // intersection stays (0,0) whenever false is returned, including when the line misses
            // the circle entirely.
            intersection = new PointF();

            // 1. 円と直線の交点を算出
            List<PointF> points = IntersectLineAndCircle(lineStart, lineEnd, arcCenter, arcRadius);
            if (points.Count == 0)
                return false;

            // 2. 基準点から見て最も近い交点を採用
            PointF targetPoint;

            // The reference is where the line joins the arc in travel order: the line's end when
            // the line leads into the arc, its start when the arc leads into the line. When the
            // line crosses the circle twice, the candidate nearer that end is chosen.
            if (lineToArc)
                // 直線 → 円弧（直線の終点を基準）
                targetPoint = lineEnd;
            else
                // 円弧 → 直線（直線の始点を基準）
                targetPoint = lineStart;

            float minDist2 = float.PositiveInfinity;
            PointF bestPoint = new PointF();
            bool found = false;

            foreach (var p in points)
            {
                // 角度範囲チェック
                if (!IsPointOnArc(arcCenter, arcRadius, p, isCW))
                    continue;

                float dx = p.X - targetPoint.X;
                float dy = p.Y - targetPoint.Y;
                float dist2 = dx * dx + dy * dy;

                // Strict less-than keeps the first candidate when two are at equal distance.
                if (dist2 < minDist2)
                {
                    minDist2 = dist2;
                    bestPoint = p;
                    found = true;
                }
            }

            if (!found)
                return false;

            intersection = bestPoint;
            return true;
        }
        //--円　終わり --
        #endregion
    }
}
