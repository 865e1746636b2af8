/*
 * Sends Z jog and probe commands to the controller and tidies the numeric fields that feed the
 * cutting parameters. Each Z button reads a distance and falls back to 2.0 when the value is out
 * of range or cannot be read. It then passes a relative rapid move to GrblTextSend, followed by
 * GrblSendCheck. The touch button builds a four-line probe sequence from three fields that are
 * stored in settings. The MouseLeave handlers run fields through EvaluateExpression, rewrite them
 * in a fixed format, store some results in Properties.Settings and colour a box OrangeRed when it
 * fails or breaks its range, while paired change handlers keep each main control equal to its A
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        // カスタム回転関数
        private Vector2 RotatePoint(Vector2 pt, double angleRad)
        {
            // The point is turned counterclockwise about the origin by angleRad radians with the
            // standard 2D rotation. For example, (1, 0) turned by pi/2 gives about (0, 1), up to
            // the rounding in Math.Cos.
            double cos = Math.Cos(angleRad);
            double sin = Math.Sin(angleRad);
            double x = pt.X * cos - pt.Y * sin;
            double y = pt.X * sin + pt.Y * cos;
            return new Vector2(x, y);
        }




            /// <summary>
            /// Offers a save dialog and passes the chosen path to dxfAText.Save. The suggested file
            /// name depends on whether the second page of tabControl1 is selected. The using block
            /// disposes the dialog on every path, including the early return on cancel.
            /// </summary>
            private void buttonOLsG_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                string fName = "";
                if (tabControl1.SelectedIndex == 1) fName = "FontOutline.dxf";
                else fName = "Gearline.dxf";

                saveFileDialog.Filter = "DXFファイル (*.dxf)|*.dxf";
                saveFileDialog.Title = "名前をつけてDXFファイルを保存";
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                saveFileDialog.FileName = fName; // デフォルトファイル名

                bool result = (saveFileDialog.ShowDialog() == DialogResult.OK);
                if (result)
                {
                    // Any exception from saving is caught and shown as a message, so a failed
                    // write leaves the form running with nothing else changed.
                    try
                    {
                        // 保存処理
                        dxfAText.Save(saveFileDialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("保存中にエラーが発生しました: " + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    return; // キャンセルされた場合
                }
            }
        }

        /// <summary>
        /// Moves Z up by the distance in textBoxMoveLengthZ as one relative rapid move.
        /// </summary>
        private void buttonUpZ_Click(object sender, EventArgs e)
        {

            float clip_zup;
            try
            {
                // Values from 0 to 5 are sent as typed. A value outside that range, or text that
                // float.Parse rejects, becomes 2.0 and is written back to the box, so the box
                // shows the distance that was actually sent.
                clip_zup = float.Parse(textBoxMoveLengthZ.Text);
                if (clip_zup > 5.0f || clip_zup < 0.0f)
                {
                    clip_zup = 2.0f;
                    textBoxMoveLengthZ.Text = clip_zup.ToString("0.0##");
                }
            }
            catch
            {
                clip_zup = 2.0f;
                textBoxMoveLengthZ.Text = clip_zup.ToString("0.0##");
            }
            // G91 makes the move relative and G00 makes it rapid. A box holding 3 sends
            // "G91G00Z3.0", and a box holding 7 sends "G91G00Z2.0". The "0.0##" format keeps one
            // to three decimals.
            GrblTextSend("G91G00Z" + clip_zup.ToString("0.0##"));
            GrblSendCheck(clip_zup);

        }

        private void buttonDownZ_Click(object sender, EventArgs e)
        {
            // Uses the same range check and 2.0 fallback as buttonUpZ_Click, applied before the
            // sign is flipped.
            float clip_zdw;
            try
            {
                clip_zdw = float.Parse(textBoxMoveLengthZ.Text); //
                if (clip_zdw > 5.0f || clip_zdw < 0.0f)
                {
                    clip_zdw = 2.0f;
                    textBoxMoveLengthZ.Text = clip_zdw.ToString("0.0##");
                }
            }
            catch
            {
                clip_zdw = 2.0f;
                textBoxMoveLengthZ.Text = clip_zdw.ToString("0.0##");
            }

            // The checked distance is negated so the same relative rapid move goes down. For
            // example, 1.5 sends "G91G00Z-1.5?", with a trailing ? that the up command does not
            // have.
            clip_zdw = clip_zdw * -1;
            GrblTextSend("G91G00Z" + clip_zdw.ToString("0.0##") + "?");
            // GrblSendCheck receives the negative distance here, while the up button passes a
            // positive one.
            GrblSendCheck(clip_zdw);
        }

        /// <summary>
        /// Gコードで、プローブサイクルでZ軸を下ろしてタッチセンサー接触位置をゼロ点とする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonTouch_Click(object sender, EventArgs e)
        {
            /*
                ブラシモードで「プローブサイクル」
                G38.2Z-8F20
                G10L20P1Z0（ワーク座標系ゼロ点に設定）
                G00Z1（Z軸を1上げる）
                ワーク座標系に戻す。
                G90

            G91G38.2Z-8.000F20.000
            [PRB:-41.134,28.092,-95.223:1]
            ok
            G10L20P1Z0
            ok
            G00Z1
            ok
            G90
            ok            

            { G38.2G91Z-50.000F500} # [PRB:423.153,0.000,-50.000:1]
            { G10L20P1Z0} # OK
            { G0G91Z1} # OK
            { G90} #OK
             */

            float fZmove = float.Parse(F1tMovZdown.Text);
            // The three fields are parsed with no fallback, unlike the jog buttons. Each must hold
            // text that float.Parse accepts, or the exception leaves the handler before anything
            // is sent.
            float fZup = float.Parse(F1tMovZup.Text);
            float fGZmove = float.Parse(F1tMovF.Text);

            // With down -8, feed 20 and up 1, this gives "G91G38.2Z-8.0F20", "G10L20P1Z0",
            // "G00Z1.0" and "G90", each ended by CRLF. G38.2 probes along Z until contact, and G10
            // L20 P1 Z0 makes the contact point Z zero. The G00 lift is still relative because G91
            // is modal, and G90 then restores absolute mode.
            string sSendText = string.Format("G91G38.2Z{0:0.0##}", fZmove) + string.Format("F{0}", fGZmove) + "\r\nG10L20P1Z0\r\n" + string.Format("G00Z{0:0.0##}", fZup) + "\r\nG90\r\n";

            GrblTextSend(sSendText);
            // The probe distance is passed as a magnitude, because the down value is kept
            // negative.
            GrblSendCheck(Math.Abs(fZmove));

        }

        private void F1tMovZdown_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // The evaluated result is converted to double and rewritten with one to three
                // decimals, so "-8" becomes "-8.0". It is stored in D_DownZ before the sign check,
                // so a value of zero or more is saved even while the box is flagged.
                F1tMovZdown.Text = string.Format("{0:0.0##}", Convert.ToDouble(EvaluateExpression(F1tMovZdown.Text)));
                Properties.Settings.Default.D_DownZ = F1tMovZdown.Text;
                F1tMovZdown.BackColor = System.Drawing.SystemColors.Window;
                label3.Text = "";
                // The probe must travel downward in relative mode, so zero or above is flagged
                // with a warning in label3. The text itself is left as it is.
                if (float.Parse(F1tMovZdown.Text) >= 0.0f)
                {
                    label3.Text = "ノズルの降下量は 0 未満にしてください。";
                    F1tMovZdown.BackColor = Color.OrangeRed;
                }
            }
            catch (Exception)
            {
                // When evaluation or conversion fails, the text and the stored setting stay
                // unchanged, and only the colour marks the box.
                F1tMovZdown.BackColor = Color.OrangeRed;
            }
        }

        private void checkBoxNTouch_CheckedChanged(object sender, EventArgs e)
        {
            // Setting Checked to the value it already holds raises no CheckedChanged, so the two
            // mirror handlers stop after one echo.
            checkBoxNTouchA.Checked = checkBoxNTouch.Checked;
        }

        private void checkBoxNTouchA_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxNTouch.Checked = checkBoxNTouchA.Checked;
        }

        private void textBoxCAM_Dw_TextChanged(object sender, EventArgs e)
        {
            // The copy raises textBoxCAM_DwA_TextChanged, which writes the same text back. A text
            // box given its current text raises no TextChanged, so the pair settles after one
            // round.
            textBoxCAM_DwA.Text = textBoxCAM_Dw.Text;
        }

        private void textBoxCAM_DwA_TextChanged(object sender, EventArgs e)
        {
            textBoxCAM_Dw.Text = textBoxCAM_DwA.Text;
        }

        /// <summary>
        /// Normalises every cutting-parameter box, not only textBoxCAM_F. Each block has its own
        /// try, so one bad entry does not stop the others from being processed.
        /// </summary>
        private void textBoxCAM_F_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // The circle, offset and A offset boxes are saved to settings on success and
                // coloured OrangeRed on failure.
                textBoxCAM_Cir.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxCAM_Cir.Text));
                Properties.Settings.Default.D_textBoxCAM_Cir = textBoxCAM_Cir.Text;
                textBoxCAM_Cir.BackColor = System.Drawing.SystemColors.Window;
            }
            catch (Exception)
            {
                textBoxCAM_Cir.BackColor = Color.OrangeRed;
            }
            try
            {
                F1tOfset.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tOfset.Text));
                Properties.Settings.Default.D_F1tOfset = F1tOfset.Text;
                F1tOfset.BackColor = System.Drawing.SystemColors.Window;
            }
            catch (Exception)
            {
                F1tOfset.BackColor = Color.OrangeRed;
            }
            try
            {
                F1tOfsetA.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tOfsetA.Text));
                // F1tOfset and F1tOfsetA both write D_F1tOfset, and this later write wins, so the
                // A box's value is the one stored.
                Properties.Settings.Default.D_F1tOfset = F1tOfsetA.Text;
                F1tOfsetA.BackColor = System.Drawing.SystemColors.Window;
            }
            catch (Exception)
            {
                F1tOfsetA.BackColor = Color.OrangeRed;
            }
            try
            {
                // Feed rates are kept positive, so zero or a negative value becomes 50. Failures
                // in this block and the blocks after it are swallowed, which leaves the text as
                // typed and uncoloured.
                textBoxCAM_F.Text = string.Format("{0:0.###}", EvaluateExpression(textBoxCAM_F.Text));
                float f = float.Parse(textBoxCAM_F.Text);
                if (f <= 0.0f) textBoxCAM_F.Text = "50"; // ゼロ以下の場合50にする
            }
            catch { }

            try
            {
                textBoxCAM_FA.Text = string.Format("{0:0.###}", EvaluateExpression(textBoxCAM_FA.Text));
                float f = float.Parse(textBoxCAM_FA.Text);
                if (f <= 0.0f) textBoxCAM_FA.Text = "50"; // ゼロ以下の場合50にする
            }
            catch { }

            try
            {
                // Writing textBoxCAM_Dw fires its mirror handler, so textBoxCAM_DwA first receives
                // this text and is then normalised again below. A negative time becomes 5.0. Zero,
                // which formats as "0.0", becomes "0".
                textBoxCAM_Dw.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxCAM_Dw.Text));
                float d = float.Parse(textBoxCAM_Dw.Text);
                if (d <0.0f) textBoxCAM_Dw.Text = "5.0"; // 負の場合5.0にする
                else if (d == 0.0f) textBoxCAM_Dw.Text = "0";
            }
            catch { }
            try
            {
                textBoxCAM_DwA.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxCAM_DwA.Text));
                float d = float.Parse(textBoxCAM_DwA.Text);
                if (d < 0.0f) textBoxCAM_DwA.Text = "5.0"; // 負の場合5.0にする
                else if (d == 0.0f) textBoxCAM_DwA.Text = "0";
            }
            catch { }

            try
            {
                // The "0" format rounds pass counts to whole numbers, so 2.6 becomes 3. Anything
                // below 1 becomes 1, which keeps the count from being zero.
                textBoxCAM_Ps.Text = string.Format("{0:0}", EvaluateExpression(textBoxCAM_Ps.Text));
                int p = int.Parse(textBoxCAM_Ps.Text);
                if (p <= 0) textBoxCAM_Ps.Text = "1"; // ゼロにならないようにする
            }
            catch { }
            try
            {
                textBoxCAM_PsA.Text = string.Format("{0:0}", EvaluateExpression(textBoxCAM_PsA.Text));
                int p = int.Parse(textBoxCAM_PsA.Text);
                if (p <= 0) textBoxCAM_PsA.Text = "1"; // ゼロになっていたら1にする
            }
            catch { }
            try
            {
                // A dwell of zero or less becomes "0". The feed, dwell and pass values are not
                // stored here; Form1_FormClosed saves them.
                textBoxCAM_DwM5.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxCAM_DwM5.Text));
                float dM5 = float.Parse(textBoxCAM_DwM5.Text);
                if (dM5 <= 0.0f) textBoxCAM_DwM5.Text = "0";// ゼロ以下の場合0にする
            }
            catch { }
            try
            {
                textBoxCAM_DwM5A.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxCAM_DwM5A.Text));
                float dM5 = float.Parse(textBoxCAM_DwM5A.Text);
                if (dM5 <= 0.0f) textBoxCAM_DwM5A.Text = "0";// ゼロ以下の場合0にする
            }
            catch { }
        }

        private void textBoxNTouchAf_MouseLeave(object sender, EventArgs e)
        {
            // try~Changeではなく MouseLeaveを採用。
            try
            {
                // Follows the same pattern as the down and up fields. The formatted value is
                // stored in D_textBoxNTouchAf first, and a negative retract distance then sets the
                // warning in label3 and turns the box OrangeRed.
                textBoxNTouchAf.Text = string.Format("{0:0.0##}", Convert.ToDouble(EvaluateExpression(textBoxNTouchAf.Text)));
                Properties.Settings.Default.D_textBoxNTouchAf = textBoxNTouchAf.Text;
                textBoxNTouchAf.BackColor = System.Drawing.SystemColors.Window;

                label3.Text = "";
                if (float.Parse(textBoxNTouchAf.Text) < 0.0f)
                {
                    label3.Text = "ノズルタッチの退避量　は　0　以上にして下さい。";
                    textBoxNTouchAf.BackColor = Color.OrangeRed;
                }
            }
            catch (Exception)
            {
                textBoxNTouchAf.BackColor = Color.OrangeRed;
            }
        }

        private void textBoxCAM_DwM5_TextChanged(object sender, EventArgs e)
        {
            // Keeps the A copy of the M5 dwell equal to the main box, and the echo settles the
            // same way as the other text pairs.
            textBoxCAM_DwM5A.Text = textBoxCAM_DwM5.Text;
        }

        private void textBoxCAM_DwM5A_TextChanged(object sender, EventArgs e)
        {
            textBoxCAM_DwM5.Text = textBoxCAM_DwM5A.Text;
        }

        private void F1tMovZup_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // D_UpZ is stored before the check. The lift is the relative G00 move sent after
                // probing, so it must be above zero and 0 or less is flagged.
                F1tMovZup.Text = string.Format("{0:0.0##}", Convert.ToDouble(EvaluateExpression(F1tMovZup.Text)));
                Properties.Settings.Default.D_UpZ = F1tMovZup.Text;
                F1tMovZup.BackColor = System.Drawing.SystemColors.Window;
                label3.Text = "";
                if (float.Parse(F1tMovZup.Text) <= 0.0f)
                {
                    label3.Text = "ノズルの上昇位置は　0　を超えてください。";
                    F1tMovZup.BackColor = Color.OrangeRed;
                }
            }
            catch (Exception)
            {
                F1tMovZup.BackColor = Color.OrangeRed;
            }
        }


    }
}
