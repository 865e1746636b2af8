/*
 * Turns the jog, laser, coordinate and corner-marker controls into GRBL text commands. Commands
 * are written to serialPort through GrblTextSend, which does nothing while the port is null or
 * closed. Each direction button does one of two things. It either sends a relative G91 move and
 * then a delayed '?' status request, or, in jog mode, it sends a $J= jog command, highlights
 * itself and locks the laser controls until buttonSX_Click clears bJogON. Corner check boxes set
 * iGrbl and request status; the stored corner fields fULX…fDRY feed GrblCentercalculation, which
 * ScaleCheck and buttonCenterGo_Click use. SReset and G92set clear that shared corner state, and
 * ExportToDXF writes DXFdata lines, arcs and circles to a file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;
using Size = System.Drawing.Size;


namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        #region 鍵盤控制
        /// <summary>
        /// Moves left by the length in textBoxMoveLength. The other direction handlers below repeat
        /// this pattern and differ only in axis signs and in which button is highlighted.
        /// </summary>
        private void buttonL_Click(object sender, EventArgs e)    // 鍵盤 <-   G91運行
        {
            float fMoveLength;
            // Text that fails to parse, or a value above 50 or below 0, is replaced by 10 and
            // written back to the box. For example '60' becomes 10 and the box shows '10.0'; zero
            // passes unchanged.
            try { fMoveLength = float.Parse(textBoxMoveLength.Text); if (fMoveLength > 50 || fMoveLength < 0) { fMoveLength = 10; textBoxMoveLength.Text = fMoveLength.ToString("0.0##"); } }
            catch { fMoveLength = 10; textBoxMoveLength.Text = fMoveLength.ToString("0.0##"); }
            if (!checkBoxJogON.Checked)
            {
                // With the laser off this is a relative G00 rapid; with LaserON it is a G01 feed
                // move at F1000. For example, length 2.5 with the laser off sends 'G91G00X-2.5'.
                if (!LaserON) GrblTextSend("G91G00X-" + fMoveLength.ToString("0.0##")); else GrblTextSend("G91G01X-" + fMoveLength.ToString("0.0##") + "F1000");
                // Schedules a '?' status request 200 ms later on a worker task.
                GrblSendCheck();
            }
            else  // JOG
            {
                // Sends the feed hold before the new $J so that a jog already in progress is
                // paused first.
                if (bJogON) GrblTextSend("!");  //進給保持
                // JogFeed may rewrite textBoxJog while reading the feed.
                float fJogfeed = JogFeed();
                // bJogON stays true until buttonSX_Click. Until then the jog check box and the
                // laser controls are disabled and only the active direction button is green.
                bJogON = true;
                buttonSTOP.ForeColor = Color.GreenYellow;
                checkBoxJogON.Enabled = false;
                buttonM3.Enabled = false;
                buttonM5.Enabled = false;
                textBoxLaserOutput.Enabled = false;
                buttonUL.ForeColor = SystemColors.ControlText;
                buttonUp.ForeColor = SystemColors.ControlText;
                buttonUR.ForeColor = SystemColors.ControlText;
                buttonL.ForeColor = Color.GreenYellow;
                buttonR.ForeColor = SystemColors.ControlText;
                buttonDL.ForeColor = SystemColors.ControlText;
                buttonDown.ForeColor = SystemColors.ControlText;
                buttonDR.ForeColor = SystemColors.ControlText;
                // The length is negated for the X word. For example, length 5 and feed 500 give
                // '$J=G91X-5.0F500'.
                GrblTextSend($"$J=G91X{-fMoveLength:0.0##}F{fJogfeed:0.###}");
            }

        }
        /// <summary>
        /// Same as buttonL_Click, toward +X.
        /// </summary>
        private void buttonR_Click(object sender, EventArgs e)     // 鍵盤 ->    G91運行
        {
            float fMoveLength;
            try { fMoveLength = float.Parse(textBoxMoveLength.Text); if (fMoveLength > 50 || fMoveLength < 0) { fMoveLength = 10; textBoxMoveLength.Text = fMoveLength.ToString("0.0##"); } }
            catch { fMoveLength = 10; textBoxMoveLength.Text = fMoveLength.ToString("0.0##"); }
            if (!checkBoxJogON.Checked)
            {
                if (!LaserON) GrblTextSend("G91G00X" + fMoveLength.ToString("0.0##")); else GrblTextSend("G91G01X" + fMoveLength.ToString("0.0##") + "F1000");
                GrblSendCheck();
            }
            else  // JOG
            {
                // Same hold-before-new-jog order as the other directions.
                if (bJogON) GrblTextSend("!");  //進給保持
                float fJogfeed = JogFeed();
                bJogON = true;
                buttonSTOP.ForeColor = Color.GreenYellow;
                checkBoxJogON.Enabled = false;
                buttonM3.Enabled = false;
                buttonM5.Enabled = false;
                textBoxLaserOutput.Enabled = false;
                buttonUL.ForeColor = SystemColors.ControlText;
                buttonUp.ForeColor = SystemColors.ControlText;
                buttonUR.ForeColor = SystemColors.ControlText;
                buttonL.ForeColor = SystemColors.ControlText;
                buttonR.ForeColor = Color.GreenYellow;
                buttonDL.ForeColor = SystemColors.ControlText;
                buttonDown.ForeColor = SystemColors.ControlText;
                buttonDR.ForeColor = SystemColors.ControlText;
                // For example, length 5 and feed 500 give '$J=G91X5.0F500'.
                GrblTextSend($"$J=G91X{fMoveLength:0.0##}F{fJogfeed:0.###}");
            }
        }
        /// <summary>
        /// Diagonal down-left: X and Y both move by the entered length, so the path is about 1.414
        /// times that length.
        /// </summary>
        private void buttonDL_Click(object sender, EventArgs e)     // 鍵盤 ↙    G91運行
        {
            float fMoveLength;
            try { fMoveLength = float.Parse(textBoxMoveLength.Text); if (fMoveLength > 50 || fMoveLength < 0) { fMoveLength = 10; textBoxMoveLength.Text = fMoveLength.ToString("0.0##"); } }
            catch { fMoveLength = 10; textBoxMoveLength.Text = fMoveLength.ToString("0.0##"); }
            if (!checkBoxJogON.Checked)
            {
                // With the laser on, the diagonal is a single G01 at F1000 along both axes.
                if (!LaserON) GrblTextSend("G91G00X-" + fMoveLength.ToString("0.0##") + "Y-" + fMoveLength.ToString("0.0##")); else GrblTextSend("G91G01X-" + fMoveLength.ToString("0.0##") + "Y-" + fMoveLength.ToString("0.0##") + "F1000");
                GrblSendCheck();
            }
            else  // JOG
            {
                if (bJogON) GrblTextSend("!");  //進給保持
                float fJogfeed = JogFeed();
                bJogON = true;
                buttonSTOP.ForeColor = Color.GreenYellow;
                checkBoxJogON.Enabled = false;
                buttonM3.Enabled = false;
                buttonM5.Enabled = false;
                textBoxLaserOutput.Enabled = false;
                buttonUL.ForeColor = SystemColors.ControlText;
                buttonUp.ForeColor = SystemColors.ControlText;
                buttonUR.ForeColor = SystemColors.ControlText;
                buttonL.ForeColor = SystemColors.ControlText;
                buttonR.ForeColor = SystemColors.ControlText;
                buttonDL.ForeColor = Color.GreenYellow;
                buttonDown.ForeColor = SystemColors.ControlText;
                buttonDR.ForeColor = SystemColors.ControlText;
                // X uses the negated value and Y uses a literal '-' prefix, which give the same
                // form. For example, length 5 and feed 500 give '$J=G91X-5.0Y-5.0F500'.
                GrblTextSend($"$J=G91X{-fMoveLength:0.0##}Y-{fMoveLength:0.0##}F{fJogfeed:0.###}");
            }

        }
        /// <summary>
        /// Same pattern along -Y.
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)   // 鍵盤 ↓    G91運行
        {
            float fMoveLength;
            try { fMoveLength = float.Parse(textBoxMoveLength.Text); if (fMoveLength > 50 || fMoveLength < 0) { fMoveLength = 10; textBoxMoveLength.Text = fMoveLength.ToString("0.0##"); } }
            catch { fMoveLength = 10; textBoxMoveLength.Text = fMoveLength.ToString("0.0##"); }
            if (!checkBoxJogON.Checked)
            {
                // For example, length 10 with the laser off sends 'G91G00Y-10.0'.
                if (!LaserON) GrblTextSend("G91G00Y-" + fMoveLength.ToString("0.0##")); else GrblTextSend("G91G01Y-" + fMoveLength.ToString("0.0##") + "F1000");
                GrblSendCheck();
            }
            else  // JOG
            {
                if (bJogON) GrblTextSend("!");  //進給保持
                float fJogfeed = JogFeed();
                bJogON = true;
                buttonSTOP.ForeColor = Color.GreenYellow;
                checkBoxJogON.Enabled = false;
                buttonM3.Enabled = false;
                buttonM5.Enabled = false;
                textBoxLaserOutput.Enabled = false;
                buttonUL.ForeColor = SystemColors.ControlText;
                buttonUp.ForeColor = SystemColors.ControlText;
                buttonUR.ForeColor = SystemColors.ControlText;
                buttonL.ForeColor = SystemColors.ControlText;
                buttonR.ForeColor = SystemColors.ControlText;
                buttonDL.ForeColor = SystemColors.ControlText;
                buttonDown.ForeColor = Color.GreenYellow;
                buttonDR.ForeColor = SystemColors.ControlText;
                GrblTextSend($"$J=G91Y{-fMoveLength:0.0##}F{fJogfeed:0.###}");
            }
        }
        /// <summary>
        /// Diagonal down-right: +X together with -Y.
        /// </summary>
        private void buttonDR_Click(object sender, EventArgs e)     // 鍵盤 ↘ G91運行
        {
            float fMoveLength;
            try { fMoveLength = float.Parse(textBoxMoveLength.Text); if (fMoveLength > 50 || fMoveLength < 0) { fMoveLength = 10; textBoxMoveLength.Text = fMoveLength.ToString("0.0##"); } }
            catch { fMoveLength = 10; textBoxMoveLength.Text = fMoveLength.ToString("0.0##"); }
            if (!checkBoxJogON.Checked)
            {
                // With the laser on, the diagonal is a single G01 at F1000 along both axes.
                if (!LaserON) GrblTextSend("G91G00X" + fMoveLength.ToString("0.0##") + "Y-" + fMoveLength.ToString("0.0##")); else GrblTextSend("G91G01X" + fMoveLength.ToString("0.0##") + "Y-" + fMoveLength.ToString("0.0##") + "F1000");
                GrblSendCheck();
            }
            else  // JOG
            {
                if (bJogON) GrblTextSend("!");  //進給保持
                float fJogfeed = JogFeed();
                bJogON = true;
                buttonSTOP.ForeColor = Color.GreenYellow;
                checkBoxJogON.Enabled = false;
                buttonM3.Enabled = false;
                buttonM5.Enabled = false;
                textBoxLaserOutput.Enabled = false;
                buttonUL.ForeColor = SystemColors.ControlText;
                buttonUp.ForeColor = SystemColors.ControlText;
                buttonUR.ForeColor = SystemColors.ControlText;
                buttonL.ForeColor = SystemColors.ControlText;
                buttonR.ForeColor = SystemColors.ControlText;
                buttonDL.ForeColor = SystemColors.ControlText;
                buttonDown.ForeColor = SystemColors.ControlText;
                buttonDR.ForeColor = Color.GreenYellow;
                // For example, length 3 and feed 800 give '$J=G91X3.0Y-3.0F800'.
                GrblTextSend($"$J=G91X{fMoveLength:0.0##}Y{-fMoveLength:0.0##}F{fJogfeed:0.###}");
            }
        }
        #endregion
        #region 雷射
        /// <summary>
        /// Reads the power, sets LaserON and sends M3. While LaserON is set, direction buttons send
        /// G01 at F1000 instead of G00.
        /// </summary>
        private void buttonM3_Click(object sender, EventArgs e)     //M3指令單純開啟功率
        {
            // Unparsable text, or a value above 1000 or of 1 or less, falls back to 2 and is
            // written back. For example '1' becomes 2, while '1000' is kept.
            try { laserOutput = int.Parse(textBoxLaserOutput.Text); if (laserOutput > 1000 || laserOutput <= 1) { laserOutput = 2; textBoxLaserOutput.Text = laserOutput.ToString(); } }
            catch { laserOutput = 2; textBoxLaserOutput.Text = laserOutput.ToString(); }
            LaserON = true;
            buttonM3.ForeColor = Color.Red;
            // For example, power 300 sends 'G01 F100 M3 S300'.
            GrblTextSend("G01 F100 M3 S" + laserOutput.ToString());
        }
        /// <summary>
        /// Clearing LaserON sends the direction buttons back to G00 rapids and restores the M3
        /// button color.
        /// </summary>
        private void buttonM5_Click(object sender, EventArgs e)     //M5指令單純關閉功率
        {
            LaserON = false;
            buttonM3.ForeColor = Color.Black;
            GrblTextSend("M5");
        }
        #endregion
        #region 座標指令
        private void buttonSG_Click(object sender, EventArgs e)
        {
            // $G asks GRBL to report its active parser (modal) state.
            GrblTextSend("$G");
        }

        private void buttonG00X0Y0_Click(object sender, EventArgs e)
        {
            // Absolute rapid to the work origin. The status request follows after 1 s instead of
            // 200 ms, and the X/Y labels are set to 0.000 at once without waiting for a reply.
            GrblTextSend("G90G00X0Y0");
            GrblSendCheckG00();
            tGrblX.Text = $"X: {0:F3}";
            tGrblY.Text = $"Y: {0:F3}";
        }


        private void buttonQ_Click(object sender, EventArgs e)   //座標讀取
        {
            // Clearing G92checkON and disabling buttonG00X0Y0 keeps the origin move off until
            // G92set enables it again.
            G92checkON = false;
            buttonG00X0Y0.Enabled = false;
            buttonG00X0Y0.BackColor = Color.LightGray;
            // Only requests status; the reply is handled elsewhere.
            GrblTextSend("?");

            fGrblOffsetX = 0;   // 通常一個研磨工作台對應一個機台，不用重設轉換
            fGrblOffsetY = 0;
        }
        #endregion
        #region JOG指令
        /// <summary>
        /// Ends a running jog by restoring button colors and re-enabling the jog and laser
        /// controls. Whether or not a jog was active, it then sends a soft reset and an unlock.
        /// </summary>
        private void buttonSX_Click(object sender, EventArgs e)   // JOG取消, $X解鎖
        {
            if (bJogON)   //JOG中斷
            {
                buttonSTOP.ForeColor = SystemColors.ControlText;
                buttonUL.ForeColor = SystemColors.ControlText;
                buttonUp.ForeColor = SystemColors.ControlText;
                buttonUR.ForeColor = SystemColors.ControlText;
                buttonL.ForeColor = SystemColors.ControlText;
                buttonR.ForeColor = SystemColors.ControlText;
                buttonDL.ForeColor = SystemColors.ControlText;
                buttonDown.ForeColor = SystemColors.ControlText;
                buttonDR.ForeColor = SystemColors.ControlText;
                bJogON = false;
                checkBoxJogON.Enabled = true;
                buttonM3.Enabled = true;
                buttonM5.Enabled = true;
                textBoxLaserOutput.Enabled = true;
            }

            //解鎖
            buttonSX.Font = new Font(buttonSX.Font, FontStyle.Regular);
            buttonSX.ForeColor = SystemColors.ControlText;
            // Hides the alarm indicator and resets buttonSX's font and color before the commands
            // are sent.
            labelAlarm.Visible = false;
            // Ctrl-X is GRBL's soft reset and stops motion. It goes out before $X so the unlock
            // applies to the state after the reset.
            GrblTextSend("\x18"); //復位指令
            GrblTextSend("$X"); //解鎖指令; 解除報警狀態
        }
        #endregion

        private void buttonSH_Click(object sender, EventArgs e)     //回原點指令, $h
        {
            // $H starts GRBL's homing cycle.
            GrblTextSend("$H");
        }
        private void buttonSRe_Click(object sender, EventArgs e)     //軟件清零(reset grblmachine)
        {
            SReset();
        }

        /// <summary>
        /// Each corner box sets its own iGrbl index (UR 1, UL 2, DL 3, DR 4) before requesting
        /// status. Unchecking zeroes that corner's fields and redraws its label.
        /// </summary>
        private void checkBoxUR_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxUR.Checked)
            {
                iGrbl = 1;
                GrblTextSend("?");
            }
            else
            {
                fURX = 0f;
                fURY = 0f;
                // The upper label shows UL then UR with two decimals. For example, UL at (10, 5)
                // gives '10.00,5.00 / 0.00,0.00'.
                labeGrblU.Text = $"{fULX:F2},{fULY:F2} / {fURX:F2},{fURY:F2}";
            }
        }

        private void checkBoxUL_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxUL.Checked)
            {
                // Index 2 marks the upper-left corner.
                iGrbl = 2;
                GrblTextSend("?");
            }
            else
            {
                fULX = 0f;
                fULY = 0f;
                labeGrblU.Text = $"{fULX:F2},{fULY:F2} / {fURX:F2},{fURY:F2}";
            }
        }

        private void checkBoxDL_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDL.Checked)
            {
                // Index 3 marks the lower-left corner.
                iGrbl = 3;
                GrblTextSend("?");
            }
            else
            {
                fDLX = 0f;
                fDLY = 0f;
                // The lower label shows DL then DR.
                labeGrblD.Text = $"{fDLX:F2},{fDLY:F2} / {fDRX:F2},{fDRY:F2}";
            }
        }

        private void checkBoxDR_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDR.Checked)
            {
                // Index 4 marks the lower-right corner.
                iGrbl = 4;
                GrblTextSend("?");
            }
            else
            {
                fDRX = 0f;
                fDRY = 0f;
                labeGrblD.Text = $"{fDLX:F2},{fDLY:F2} / {fDRX:F2},{fDRY:F2}";
            }
        }

        /// <summary>
        /// Turns the laser off first, then rapids in absolute coordinates to the averaged marker
        /// centre, then clears all marker state and asks for status.
        /// </summary>
        private void buttonCenterGo_Click(object sender, EventArgs e)   // 移動至中心GO (上方三個按鈕部分)
        {
            var (centerX, centerY) = GrblCentercalculation();
            GrblTextSend("M5");
            LaserON = false;
            buttonM3.ForeColor = Color.Black;
            // For example, centre (12.5, -3) is sent as 'G90G00X12.500Y-3.000'.
            GrblTextSend($"G90G00X{centerX:F3}Y{centerY:F3}");  //座標帶入
            // SReset only clears stored corners and UI; it sends nothing to GRBL.
            SReset();
            GrblTextSend("?");
        }

        private float JogFeed()   // ジョグの送り: 0 以下の数は 500, 数式はその値, どちらでもなければ 500
        {
            float fFeed;
            try
            {
                fFeed = float.Parse(textBoxJog.Text);
                // Zero and negative feeds become 500; there is no upper limit.
                if (fFeed <= 0) { fFeed = 500; textBoxJog.Text = "500"; }
            }
            catch
            {
                // Text that is not a plain number goes to EvaluateExpression. The result,
                // formatted with up to three decimals, replaces the box text and is parsed again.
                // If either step throws, the feed becomes 500.
                try
                {
                    textBoxJog.Text = $"{EvaluateExpression(textBoxJog.Text):0.###}";
                    fFeed = float.Parse(textBoxJog.Text);
                }
                catch
                {
                    fFeed = 500; textBoxJog.Text = "500";
                }
            }
            return fFeed;
        }

        /// <summary>
        /// Every command from this form goes through here. With no open port nothing is written and
        /// labelSend keeps its old text. WriteLine appends the port's NewLine to end the command.
        /// </summary>
        private void GrblTextSend(string Stext)   // GRBL指令送出, JOG指令
        {
            if (serialPort != null && serialPort.IsOpen)
            {
                serialPort.WriteLine(Stext);
                labelSend.Text = "指令：" + Stext;
            }
        }
        /// <summary>
        /// Starts a thread-pool task without awaiting it, and that task writes '?' after 200 ms.
        /// The write bypasses GrblTextSend, so labelSend is not updated.
        /// </summary>
        private void GrblSendCheck()   // 延遲獲取座標
        {
            if (serialPort != null && serialPort.IsOpen)
            {
                Task.Run(async () =>
                {
                    await Task.Delay(200);
                    serialPort.WriteLine("?");
                });
            }
        }
        /// <summary>
        /// Same as GrblSendCheck, but with a 1000 ms delay for the longer G00 return.
        /// </summary>
        private void GrblSendCheckG00()   // 專門針對G00運行的延遲獲取座標
        {
            if (serialPort != null && serialPort.IsOpen)
            {
                Task.Run(async () =>
                {
                    await Task.Delay(1000);
                    serialPort.WriteLine("?");
                });
            }
        }
        /// <summary>
        /// G92X0Y0 makes the current position the work zero. The method then clears markers and
        /// labels, stores the machine position as the work offset, and enables groupBox2 and the
        /// origin button.
        /// </summary>
        private void G92set()   // g92座標系重構
        {
            GrblTextSend($"G92X0Y0");
            buttonCenterGo.Enabled = false;
            buttonCenterGo.BackColor = Color.LightGray;
            checkBoxUL.Checked = false;
            checkBoxUR.Checked = false;
            checkBoxDL.Checked = false;
            checkBoxDR.Checked = false;
            labelGrblCenter.Text = "0.000 , 0.000";
            labeGrblU.Text = "0.00,0.00 / 0.00,0.00";
            labeGrblD.Text = "0.00,0.00 / 0.00,0.00";
            tGrblX.Text = $"X: {0:F3}";
            tGrblY.Text = $"Y: {0:F3}";

            // The offset is taken from fGrblMachineX/Y as they stand at this call.
            fGrblOffsetX = fGrblMachineX;
            fGrblOffsetY = fGrblMachineY;
            G92checkON = true;
            groupBox2.Enabled = true;
            buttonG00X0Y0.Enabled = true;
            buttonG00X0Y0.BackColor = Color.Lime;
        }
        private void ScaleCheck()  //中心運算可否開啟(檢查矩形範圍是否至少兩個定位標記被選中勾選)
        {
            // Re-invokes itself on the UI thread when called from another thread, because it
            // touches controls.
            if (InvokeRequired)
            {
                Invoke(new Action(() => ScaleCheck()));
                return;
            }
            CheckBox[] AscaleCK = { checkBoxUL, checkBoxUR, checkBoxDL, checkBoxDR };
            // With fewer than two markers checked the centre move is disabled; otherwise it is
            // enabled and the computed centre is shown with three decimals.
            if (AscaleCK.Count(cb => cb.Checked) < 2)
            {
                buttonCenterGo.Enabled = false;
                buttonCenterGo.BackColor = Color.LightGray;
            }
            else // 有兩個或更多 CheckBox 被選中
            {
                {
                    buttonCenterGo.Enabled = true;
                    buttonCenterGo.BackColor = Color.Lime;
                    var (grblCenterX, grblCenterY) = GrblCentercalculation();
                    labelGrblCenter.Text = $"{grblCenterX:F3} , {grblCenterY:F3}";
                }
            }
        }
        /// <summary>
        /// Averages the X and Y of the checked markers. Branches run from all four down to pairs,
        /// so the largest matching set wins. With fewer than two checked it returns (0, 0).
        /// </summary>
        private (float gcenterX, float gcenterY) GrblCentercalculation()
        {
            float gcX = 0, gcY = 0;
            // 讀取參數, 算機台座標
            if (checkBoxUL.Checked && checkBoxUR.Checked && checkBoxDL.Checked && checkBoxDR.Checked)
            {
                // For example, corners (0,0), (100,0), (0,50) and (100,50) average to (50, 25).
                gcX = (fULX + fURX + fDLX + fDRX) / 4;
                gcY = (fULY + fURY + fDLY + fDRY) / 4;
            }
            else if (checkBoxUL.Checked && checkBoxUR.Checked && checkBoxDL.Checked)
            {
                gcX = (fULX + fURX + fDLX) / 3;
                gcY = (fULY + fURY + fDLY) / 3;
            }
            else if (checkBoxUL.Checked && checkBoxUR.Checked && checkBoxDR.Checked)
            {
                gcX = (fULX + fURX + fDRX) / 3;
                gcY = (fULY + fURY + fDRY) / 3;
            }
            else if (checkBoxUL.Checked && checkBoxDL.Checked && checkBoxDR.Checked)
            {
                gcX = (fULX + fDLX + fDRX) / 3;
                gcY = (fULY + fDLY + fDRY) / 3;
            }
            else if (checkBoxUR.Checked && checkBoxDL.Checked && checkBoxDR.Checked)
            {
                gcX = (fURX + fDLX + fDRX) / 3;
                gcY = (fURY + fDLY + fDRY) / 3;
            }
            else if (checkBoxUL.Checked && checkBoxUR.Checked)
            {
                // Two diagonal markers, such as UL and DR, give the rectangle centre; two on one
                // side give the midpoint of that side.
                gcX = (fULX + fURX) / 2;
                gcY = (fULY + fURY) / 2;
            }
            else if (checkBoxUL.Checked && checkBoxDL.Checked)
            {
                gcX = (fULX + fDLX) / 2;
                gcY = (fULY + fDLY) / 2;
            }
            else if (checkBoxUL.Checked && checkBoxDR.Checked)
            {
                gcX = (fULX + fDRX) / 2;
                gcY = (fULY + fDRY) / 2;
            }
            else if (checkBoxUR.Checked && checkBoxDL.Checked)
            {
                gcX = (fURX + fDLX) / 2;
                gcY = (fURY + fDLY) / 2;
            }
            else if (checkBoxUR.Checked && checkBoxDR.Checked)
            {
                gcX = (fURX + fDRX) / 2;
                gcY = (fURY + fDRY) / 2;
            }
            else if (checkBoxDL.Checked && checkBoxDR.Checked)
            {
                gcX = (fDLX + fDRX) / 2;
                gcY = (fDLY + fDRY) / 2;
            }
            return (gcX, gcY);
        }

        /// <summary>
        /// Clears machine position, all four stored corners, the check boxes and the labels.
        /// </summary>
        private void SReset()  // 軟件清零(reset grblmachine)
        {
            fGrblMachineX = 0f;
            fGrblMachineY = 0f;
            fURX = 0f;
            fURY = 0f;
            fULX = 0f;
            fULY = 0f;
            fDLX = 0f;
            fDLY = 0f;
            fDRX = 0f;
            fDRY = 0f;
            buttonCenterGo.Enabled = false;
            buttonCenterGo.BackColor = Color.LightGray;
            // Unchecking a checked box raises its CheckedChanged handler, which zeroes that corner
            // again and rewrites its label before the labels are reset below.
            checkBoxUL.Checked = false;
            checkBoxUR.Checked = false;
            checkBoxDL.Checked = false;
            checkBoxDR.Checked = false;
            labelGrblCenter.Text = "0.000 , 0.000";
            labeGrblU.Text = "0.00,0.00 / 0.00,0.00";
            labeGrblD.Text = "0.00,0.00 / 0.00,0.00";
        }

        //----------
        // DXF 檔
        public static void ExportToDXF(List<DXFdata> LdxfConnect, string filePath)
        {
            // 建立新的 DXF 檔
            DxfDocument dxf = new DxfDocument();
            // Each DXFdata item is mapped by lac: 0 is a line from (sx,sy) to (ex,ey), 2 and 3 are
            // arcs, and 4 is a full circle. Any other code is skipped.
            for (int i = 0; i < LdxfConnect.Count; i++)
            {
                DXFdata fg = LdxfConnect[i];
                switch (fg.lac)
                {
                    case 0:  //線
                        netDxf.Entities.Line dxfAL = new netDxf.Entities.Line(new netDxf.Vector2(fg.sx, fg.sy), new netDxf.Vector2(fg.ex, fg.ey));
                        dxf.Entities.Add(dxfAL);
                        break;
                    case 2:   //弧
                        // DXF arcs always run counterclockwise from start angle to end angle. Code
                        // 2 passes ea as the start and sa as the end, while code 3 passes them in
                        // order, so the swap is what distinguishes the two.
                        Arc dxfArcC = new Arc(new netDxf.Vector2(fg.cx, fg.cy), fg.r, fg.ea, fg.sa);   //順
                        dxf.Entities.Add(dxfArcC);
                        break;
                    case 3:
                        Arc dxfArcB = new Arc(new netDxf.Vector2(fg.cx, fg.cy), fg.r, fg.sa, fg.ea);   //逆
                        dxf.Entities.Add(dxfArcB);
                        break;
                    case 4:   //圓
                        // The circle takes a 3D centre with Z = 0.
                        netDxf.Entities.Circle dxfCircle = new netDxf.Entities.Circle(new netDxf.Vector3(fg.cx, fg.cy, 0), fg.r);
                        dxf.Entities.Add(dxfCircle);
                        break;
                }
            }
            // 儲存檔案
            dxf.Save(filePath);
        }

    }
}
