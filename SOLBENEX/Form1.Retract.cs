/*
 * Writes DXF entity lists out as G-code and runs the jog-panel input boxes, the plasma retract
 * toggle, the limit-off button and the stop button. It also holds small angle helpers for 0–2π
 * ranges. The commands go to the controller through GrblTextSend, and GrblRealtimeSend writes
 * single bytes straight to serialPort. The retract amount comes from F1tMovRX/F1tMovRY, and
 * bRetractON records which way the next move goes. buttonRetractX flips that same flag without
 * moving the head.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;
using Vector2 = System.Numerics.Vector2;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Entries with lac below 2 become G01 lines, 2 become G02 and 3 become G03, and any other
        /// value is skipped. For example, an arc entry with lac 2, start (0,0), centre (5,0) and
        /// end (10,0) produces "G02X10.0Y0.0I5.0". J is left out because centre minus start is zero
        /// in Y.
        /// </summary>
        private void DXFDataGcordOut(List<DXFdata> Ldxf)
        {
            string sr = "G90G15H1\r\nX0Y0Z0\r\n";

            for (int i = 0; i < Ldxf.Count; i++)
            {
                if (Ldxf[i].lac < 2)
                {
                    //直線の場合
                    sr = sr + String.Format("G01X{0:0.0##}", Ldxf[i].ex) + String.Format("Y{0:0.0##}", Ldxf[i].ey) + "\r\n";
                }
                else if (Ldxf[i].lac == 2)
                {
                    //円弧CW
                    sr = sr + String.Format("G02X{0:0.0##}", Ldxf[i].ex) + String.Format("Y{0:0.0##}", Ldxf[i].ey) +
                        ((float)(Ldxf[i].cx - Ldxf[i].sx) != 0 ? String.Format("I{0:0.0##}", (float)(Ldxf[i].cx - Ldxf[i].sx)) : "") +
                        ((float)(Ldxf[i].cy - Ldxf[i].sy) != 0 ? String.Format("J{0:0.0##}", (float)(Ldxf[i].cy - Ldxf[i].sy)) : "") + "\r\n";
                }
                else if (Ldxf[i].lac == 3)
                {
                    //円弧CCW
                    sr = sr + String.Format("G03X{0:0.0##}", Ldxf[i].ex) + String.Format("Y{0:0.0##}", Ldxf[i].ey) +
                        ((float)(Ldxf[i].cx - Ldxf[i].sx) != 0 ? String.Format("I{0:0.0##}", (float)(Ldxf[i].cx - Ldxf[i].sx)) : "") +
                        ((float)(Ldxf[i].cy - Ldxf[i].sy) != 0 ? String.Format("J{0:0.0##}", (float)(Ldxf[i].cy - Ldxf[i].sy)) : "") + "\r\n";
                }

            }
            // The editor gets the output of ProcessNCProgram, not the raw string built here.
            textBox1.Text = ProcessNCProgram(sr); //後処理
        }

        // --- ユーティリティ ------------------------------------

        // --- 重複（完全一致）の除去 ---

        // --- 極小長の除去 ---

        private static double Distance(Vector3 a, Vector3 b)
        {
            // Plain 3D Euclidean distance, worked out in double precision.
            double dx = a.X - b.X;
            double dy = a.Y - b.Y;
            double dz = a.Z - b.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        // --- 同線上の一部重複除去 ---
        // 重なり（複数の線で包含、または部分重複）を除去

        // ---------- Arc ----------
        private static double NormalizeAngle(double a)
        {
            // C# % keeps the sign of the dividend, so a negative remainder is moved up by 2π. For
            // example, -π/2 becomes 3π/2, and 7 becomes about 0.717, so the result lies in [0,
            // 2π).
            a %= (Math.PI * 2);
            if (a < 0) a += (Math.PI * 2);
            return a;
        }


        // 2区間（0～2π 前提）で、inner が outer に完全包含されているか
        private static bool IsCompletelyContained(
            List<(double start, double end)> inner,
            List<(double start, double end)> outer,
            double tol)
        {
            // Each inner interval has to fit inside one outer interval, allowing tol at both ends.
            // An empty inner list returns true. For example, inner (1,2) against outer (0.5,3)
            // succeeds, while inner (1,4) fails.
            foreach (var iv in inner)
            {
                bool ok = false;

                foreach (var ov in outer)
                {
                    if (iv.start >= ov.start - tol &&
                        iv.end <= ov.end + tol)
                    {
                        ok = true;
                        break;  // 包含されたのでこの inner セグメントはOK
                    }
                }

                if (!ok)
                    return false;  // inner の一部が outer に入っていない → 包含ではない
            }

            return true; // 全 inner セグメントが outer にしっかり入っている
        }


        // (deg)始点--->　終点(deg)
        //               ┃
        //               ↓ 1周対策のため分割
        // (rad)start┓end  start┓
        //                  end  ┗
        // Rad List= {[start,end], [start,end] }　
        // つまり 区間(0～2π) の角度範囲の配列で、分割は1つか２つ
        private static List<(double start, double end)> GetAngleRangesCCW(double sa, double ea)
        {
            // start → end が 0～2π を跨がない場合
            if (ea >= sa)
                return new List<(double, double)>() { (sa, ea) };

            // 0π（2π）を跨ぐ場合 → 2つに分割して考える（角度は正規化済みなので 
            //                      start は 0～2πの大きい値なので、2π値を入れる）
            else
                return new List<(double, double)>()
                     {
                         (sa, 2 * Math.PI),  //(start, 2π)
                         (0,       ea)          //(0,    end)
                     };
        }

        // --- 円の重複削除 ---

        // 数字ボックスからフォーカスが外れた時
        private void textBoxMoveLength_MouseLeave(object sender, EventArgs e)
        {

            // Each box has its own try block, so an expression that fails to evaluate leaves only
            // that box unchanged and the rest are still processed.
            try
            {
                // Lengths are rewritten with one to three decimals. A negative XY length is reset
                // to 50.0 and zero is written as "0".
                textBoxMoveLength.Text = String.Format("{0:0.0##}", EvaluateExpression(textBoxMoveLength.Text));
                float ze = float.Parse(textBoxMoveLength.Text);
                if (ze < 0) { textBoxMoveLength.Text = "50.0"; }
                else if (ze == 0) { textBoxMoveLength.Text = "0"; }
            }
            catch
            { }
            try
            {
                // A negative Z length is reset to 2.0, using the same rules as the XY box.
                textBoxMoveLengthZ.Text = String.Format("{0:0.0##}", EvaluateExpression(textBoxMoveLengthZ.Text));
                float zz = float.Parse(textBoxMoveLengthZ.Text);
                if (zz < 0) { textBoxMoveLengthZ.Text = "2.0"; }
                else if (zz == 0) { textBoxMoveLengthZ.Text = "0"; }
            }
            catch
            { }

            try
            {
                // The jog value uses up to three decimals with no forced decimal point. Zero or a
                // negative value is reset to 500.
                textBoxJog.Text = String.Format("{0:0.###}", EvaluateExpression(textBoxJog.Text));
                float jogFeed = float.Parse(textBoxJog.Text);
                if (jogFeed <= 0) { textBoxJog.Text = "500"; }
            }
            catch
            { }
        }

        // ヘッド退避中 (buttonRetract / buttonRetractX が切り替える)
        private bool bRetractON = false;

        private void buttonRetract_Click(object sender, EventArgs e)
        {
            ///////////// パラメータの数式入力処理 ///////////////
            try
            {
                // Expressions are turned into numbers first. Any failure is ignored here, because
                // the TryParse checks below reject text that is still not numeric.
                F1tMovRX.Text = String.Format("{0:0.0##}", Convert.ToDouble(EvaluateExpression(F1tMovRX.Text)));
                F1tMovRY.Text = String.Format("{0:0.0##}", Convert.ToDouble(EvaluateExpression(F1tMovRY.Text)));
            }
            catch
            { }

            // 数値かどうか確認
            if (!double.TryParse(F1tMovRX.Text.Trim(), out double retractx))
            {
                MessageBox.Show("X方向のプラズマ装置の退避量には数値を入力してください。",
                "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                F1tMovRX.Focus();
                F1tMovRX.SelectAll(); // 入力しやすいように文字列を選択状態に
                return;
            }

            // 数値かどうか確認
            if (!double.TryParse(F1tMovRY.Text.Trim(), out double retracty))
            {
                MessageBox.Show("Y方向のプラズマ装置の退避量には数値を入力してください。",
                "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                F1tMovRY.Focus();
                F1tMovRY.SelectAll(); // 入力しやすいように文字列を選択状態に
                return;
            }

            // 退避する場合
            if (!bRetractON)
            {
                // Retracting sends a relative rapid move of the entered amounts, and the return
                // sends the same amounts negated. For example, X10 Y5 gives "G91G00X10.0Y5.0" and
                // then "G91G00X-10.0Y-5.0". The two moves cancel only if the fields are unchanged
                // between clicks.
                GrblTextSend($"G91G00X{retractx:0.0##}Y{retracty:0.0##}");
                buttonRetract.BackColor = Color.Tomato;
                buttonRetract.Text = "プラズマ装置 復帰";
                bRetractON = true;
            }
            // 復帰する場合
            else
            {
                GrblTextSend($"G91G00X{-retractx:0.0##}Y{-retracty:0.0##}");
                buttonRetract.BackColor = Color.Yellow;
                buttonRetract.Text = "プラズマ装置 退避";
                bRetractON = false;
            }
        }

        // プラズマ装置 退避／復帰ボタンの表示と状態のみ切り替える（移動指令なし）
        private void buttonRetractX_Click(object sender, EventArgs e)
        {
            // 退避する場合
            if (!bRetractON)
            {
                // Only the label, colour and flag change, so the next buttonRetract click sends
                // the opposite move.
                buttonRetract.BackColor = Color.Tomato;
                buttonRetract.Text = "プラズマ装置 復帰";
                bRetractON = true;
            }
            // 復帰する場合
            else
            {
                buttonRetract.BackColor = Color.Yellow;
                buttonRetract.Text = "プラズマ装置 退避";
                bRetractON = false;
            }
        }

        // ハードリミットOFFボタン　
        private void bLimitOFF_Click(object sender, EventArgs e)
        {
            // GRBL settings $22, $21 and $20 are each set to 0, and after a 200 ms pause $$
            // requests the settings list.
            GrblTextSend("$22=0\r\n$21=0\r\n$20=0");
            System.Threading.Thread.Sleep(200);
            GrblTextSend("$$");
        }

        private void buttonSTOP_Click(object sender, EventArgs e)
        {
            // もしJog中にストップ指令があった場合
            if (bJogON)
            {
                // During a jog, GRBL's ! feed hold and ? status query are sent, and the 300 ms
                // sleep blocks the UI thread.
                GrblTextSend("!");                           // フィードホールド
                GrblTextSend("?");
                System.Threading.Thread.Sleep(300);         // 停止完了まで、少し待つ時間 
                // 手動Jogボタンを押下したときの色の変更
                buttonSTOP.ForeColor = SystemColors.ControlText;
                buttonUL.ForeColor = SystemColors.ControlText;
                buttonUp.ForeColor = SystemColors.ControlText;
                buttonUR.ForeColor = SystemColors.ControlText;
                buttonL.ForeColor = SystemColors.ControlText;
                buttonR.ForeColor = SystemColors.ControlText;
                buttonDL.ForeColor = SystemColors.ControlText;
                buttonDown.ForeColor = SystemColors.ControlText;
                buttonDR.ForeColor = SystemColors.ControlText;

                // Clearing bJogON and re-enabling the jog checkbox and laser controls returns the
                // panel to its idle state.
                bJogON = false;
                checkBoxJogON.Enabled = true;
                buttonM3.Enabled = true;
                buttonM5.Enabled = true;
                textBoxLaserOutput.Enabled = true;

                // Jogモード中にレーザーがONのときは、Jog緊急停止後、レーザーもOFFにする
                if (LaserON && laserOutput > 10)
                {
                    // The laser is switched off only when it is flagged on and the output is above
                    // 10. Otherwise LaserON is left as it is.
                    LaserON = false;
                    buttonM3.ForeColor = Color.Black;
                    GrblTextSend("M5");
                }
                // While JogMode is set, the jog-cancel, reset and unlock sequence is skipped, so
                // only the feed hold applies.
                if (!JogMode)
                {
                    GrblRealtimeSend(0x85); // すべてのJogを確実にクリア
                    GrblRealtimeSend(0x18); // リセット（必要な場合のみ）
                    GrblTextSend("$X");     // アラーム解除（準備完了）
                }
            }

            else
            {
                // レーザーがONのときは、停止後、レーザーもOFFにする
                if (LaserON && laserOutput > 10)
                {
                    LaserON = false;
                    buttonM3.ForeColor = Color.Black;
                    GrblTextSend("M5");
                }

                // When no jog is active, the cancel, reset and unlock sequence is always sent.
                GrblRealtimeSend(0x85); // すべてのJogを確実にクリア
                GrblRealtimeSend(0x18); // リセット（必要な場合のみ）
                GrblTextSend("$X");     // アラーム解除（準備完了）
            }
        }

        // ★GRBLに単バイトのコマンドを送信する関数
        private void GrblRealtimeSend(byte code)
        {
            // Nothing is written and no error is raised when the port is closed.
            if (serialPort.IsOpen)
                serialPort.Write(new byte[] { code }, 0, 1);
        }


    }
}
