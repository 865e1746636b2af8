/*
 * Provides the geometry helpers and Edit-menu handlers for the main form. The arc helper asks
 * IntersectCircles for candidate points and keeps the one nearest to where the previous arc ended,
 * so consecutive arcs join on the same side. The Copy, Paste and Undo items work only on textBox1.
 * The settings-reset item rewrites the stored settings and every bound control, then clears the
 * text DXF document and redraws. The text button builds an outline into dxfAText, copies the
 * A-suffixed CAM fields into the working fields and scans the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Security.Policy;
using System.Windows.Forms;

using OpenTK.Graphics.OpenGL;
using OpenTK;
using OpenTK.Input;
using OpenTK.Platform.Windows;
using netDxf;
using netDxf.Blocks;
using netDxf.Entities;
using netDxf.Objects;
using netDxf.Tables;
using netDxf.Header;
using System.Drawing.Drawing2D;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {

        // 2点ある可能性があるので List<PointF> を返す

        private static float Dist2(PointF a, PointF b)
        {
            // Squared distance, with no square root. It is enough for ranking because the square
            // root is monotonic, so the order of candidates does not change. For a = (3,4) and b =
            // (0,0) it returns 9 + 16 = 25.
            float dx = a.X - b.X;
            float dy = a.Y - b.Y;
            return dx * dx + dy * dy;
        }

        /// <summary>
        /// Returns false when the circles give no point. Otherwise it returns true and writes the
        /// candidate closest to prevArcEnd into intersection.
        /// </summary>
        public static bool IntersectArcsStable(
        PointF center1, float radius1, PointF center2, float radius2,
        PointF prevArcEnd,
        out PointF intersection)
        {
            // The out parameter must be assigned before the early false return, so it starts as
            // the default PointF (0,0). Callers should read it only when the method returns true.
            intersection = new PointF();

            // A null or empty result both mean that no intersection was found, and the next check
            // handles both the same way.
            List<PointF> points = IntersectCircles(center1, radius1, center2, radius2);

            if (points == null || points.Count == 0)
                return false;

            // 前の arc 終点から一番近い点を選択
            intersection = points
                .OrderBy(p => Dist2(p, prevArcEnd))
                .First();

            return true;
        }



        private void NC解釈_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The Edit-menu commands always act on textBox1, whatever control has focus when the menu
        /// item is picked.
        /// </summary>
        private void コピーToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textBox1.Copy();
        }

        private void 貼り付けToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textBox1.Paste();
        }

        private void 戻るToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textBox1.Undo();
        }

        /// <summary>
        /// Asks for confirmation, then restores Settings to their defaults, writes them back and
        /// pushes fixed literals or default-setting values into every control; choosing No changes
        /// nothing and only shows a notice.
        /// </summary>
        private void 設定の初期化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing below runs unless the user answers Yes. The warning tells them the reset
            // cannot be undone.
            DialogResult result = MessageBox.Show("全設定を初期化しますか？\r\n（この操作は元に戻せません。）", "設定の初期化確認",
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes)
            {
                // Reset brings every setting back to its default value, and Save then persists
                // those defaults. Because of this order, every later read of Settings.Default in
                // this block returns a default value.
                SOLBENEX.Properties.Settings.Default.Reset();
                SOLBENEX.Properties.Settings.Default.Save();

                F1tOfset.Text = SOLBENEX.Properties.Settings.Default.D_F1tOfset;
                button1.ForeColor = Color.Black; textBox1.BackColor = SystemColors.Window;
                textBox1.ForeColor = SystemColors.WindowText;    //黒
                button1.Font = new Font(button1.Font.FontFamily, button1.Font.Size, FontStyle.Regular);
                // fTextSize is refreshed from the newly assigned font so that the cached size
                // matches the font the textbox now shows.
                textBox1.Font = SOLBENEX.Properties.Settings.Default.D_font1; //netのSetting 設定!
                fTextSize = textBox1.Font.Size;
                textBoxCAM_L.Text = "900"; textBoxCAM_LA.Text = "900";
                textBoxCAM_F.Text = "100"; textBoxCAM_FA.Text = "100" ;
                textBoxCAM_Ps.Text = "1"; textBoxCAM_PsA.Text = "1";
                textBoxCAM_Dw.Text = "0";  textBoxCAM_DwA.Text = "0";
                textBoxCAM_Cir.Text = "5.0";
                textBoxMoveLengthZ.Text = "2.0";
                textBoxCAM_AppF.Text = "70";
                textBoxCAM_DwM5.Text = "0";
                textBoxCAM_DwM5A.Text = "5.0";
                textBoxNTouchAf.Text = "1.0";
                checkBoxNTouch.Checked = SOLBENEX.Properties.Settings.Default.D_checkBoxNTouch;
                radioButtonCAM_Cen.Checked = true;
                checkBox2.Checked = false;
                F1tOfset.Text = "0"; F1tOfsetA.Text = "0";
                F1tMovX.Text = "0.0"; F1tMovY.Text = "0.0";
                F1tMovZdown.Text = "-10.0";
                F1tMovF.Text = "100";
                F1tMovZup.Text = "3.0";
                F1tMovRX.Text = SOLBENEX.Properties.Settings.Default.D_RetractX;
                F1tMovRY.Text = SOLBENEX.Properties.Settings.Default.D_RetractY;
                F1tTextW.Text = "20";
                radioButtonClose.Checked = false;
                tOriginName.Text = "ORIGIN";
                textBoxMoveLength.Text = "10.0";
                F1tELL.Text = "36";
                F1tSPL.Text = "1";
                textBoxBezierV.Text = "5"; 
                textBoxLaserOutput.Text = "2";
                textBoxSendS.Text = "800";
                textBoxSendF.Text = "150";
                checkBox1.Checked = false;
                checkBoxE.Checked = true;
                radioButtonOri.Checked = true;
                radioButtonG41.Checked = true;
                radioButtonFirst.Checked = true;
                checkBoxEA.Checked = true;
                textBoxGrblRe.Text = "";
                checkBoxBezier.Checked = true;
                checkBoxOffset.Checked = false;
                radioButtonClose.Checked = true;
                textBoxGm.Text = "2.0";
                textBoxGz.Text = "20";
                textBoxGx.Text = "0.0";
                textBoxTipA.Text = "0.0"; textBoxRootA.Text = "0.0";
                textBoxChaTip.Text = "0.1"; textBoxChaRoot.Text = "0.2";
                textBoxGSX.Text = "45.0"; textBoxGSY.Text = "0.0"; textBoxGSD.Text = "3.0";
                textBoxGCD.Text = "10.0";
                textBoxFirDeg.Text = "0"; textBoxSeg.Text = "10";
                labelGSX.Enabled = true; labelGSY.Enabled = true;
                textBoxGSX.Enabled = true; textBoxGSY.Enabled = true;
                labelGSD.Enabled = true; textBoxGSD.Enabled = true;
                checkBoxGS.Checked = true;
                textBoxGCD.Enabled = true;
                checkBoxGC.Checked = true;
                this.Text = "LGrbl";
                // Replacing dxfAText with an empty document and clearing sDXFfileName removes any
                // text geometry that was loaded earlier. The outline-related buttons are hidden to
                // match.
                dxfAText = new DxfDocument();
                sDXFfileName = "";
                buttonOLeG.Visible = false; buttonOLsG.Visible = false;
                buttonOLeD.Visible = false; buttonOLsD.Visible = false;
                button2.Visible = false;
                TxtLeave4();
                // StartPosition must be Manual and the window must be in Normal state for the
                // Location and Size assigned next to take effect.
                StartPosition = FormStartPosition.Manual;
                WindowState = FormWindowState.Normal;
                Location = SOLBENEX.Properties.Settings.Default.FormLocation;
                Size = SOLBENEX.Properties.Settings.Default.FormSize;
                checkBoxE_Cr.Checked = SOLBENEX.Properties.Settings.Default.D_checkBoxE_Cr;
                F1tTextW.Text = SOLBENEX.Properties.Settings.Default.D_F1tTextW;
                F1tTextA.Text = SOLBENEX.Properties.Settings.Default.D_F1tTextA;
                comboBoxAlign.SelectedIndex = SOLBENEX.Properties.Settings.Default.D_TextAlignMode;
                checkBoxTR.Checked = SOLBENEX.Properties.Settings.Default.D_checkBoxTR;
                F1tTextHB.Text = SOLBENEX.Properties.Settings.Default.D_F1tTextHB;
                F1tTextS.Text = SOLBENEX.Properties.Settings.Default.D_F1tTextS;
                F1tTextH.Text = SOLBENEX.Properties.Settings.Default.D_F1tTextH;
                F1textAL.Text = SOLBENEX.Properties.Settings.Default.D_F1textAL;
                F1radioB_Ps.Checked = true;
                textBoxCAM_LB.Text = SOLBENEX.Properties.Settings.Default.D_textBoxCAM_LB;
                textBoxCAM_FB.Text = SOLBENEX.Properties.Settings.Default.D_textBoxCAM_FB;
                textBoxCAM_DwB.Text = SOLBENEX.Properties.Settings.Default.D_textBoxCAM_DwB;
                textBoxCAM_PsB.Text = SOLBENEX.Properties.Settings.Default.D_textBoxCAM_PsB;
                F1tSXYB.Text = SOLBENEX.Properties.Settings.Default.D_F1tSXYB;
                F1tOfsetB.Text = SOLBENEX.Properties.Settings.Default.D_F1tOfsetB;
                F1tNextToleranceB.Text = SOLBENEX.Properties.Settings.Default.D_F1tNextToleranceB;
                F1tSA.Text = SOLBENEX.Properties.Settings.Default.D_F1tSA;
                radioButtonY.Checked = SOLBENEX.Properties.Settings.Default.D_radioButtonY;
                radioButtonX.Checked = SOLBENEX.Properties.Settings.Default.D_radioButtonX;
                radioButtonA.Checked = SOLBENEX.Properties.Settings.Default.D_radioButtonA;
                radioButtonMIN.Checked = SOLBENEX.Properties.Settings.Default.D_radioButtonMIN;
                radioButtonMAX.Checked = SOLBENEX.Properties.Settings.Default.D_radioButtonMAX;
                radioButtonTwo.Checked = SOLBENEX.Properties.Settings.Default.D_radioButtonTwo;
                radioButtonOne.Checked = SOLBENEX.Properties.Settings.Default.D_radioButtonOne;
                radioButton1.Checked = SOLBENEX.Properties.Settings.Default.D_radioButton1;
                radioButton2.Checked = SOLBENEX.Properties.Settings.Default.D_radioButton2;
                checkBoxE_CrB.Checked = SOLBENEX.Properties.Settings.Default.D_checkBoxE_CrB;
                checkBoxDxfClean.Checked = SOLBENEX.Properties.Settings.Default.D_checkBoxDxfClean;
                checkBoxJogON.Checked = false;
                textBoxJog.Text = "500";
                // SReset and Graphic_OpenTK_DXF run only after every control above has been given
                // its reset value.
                SReset();
                Graphic_OpenTK_DXF();
                MessageBox.Show("設定がデフォルトにリセットされました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else { MessageBox.Show("設定の初期化をキャンセルしました。", "キャンセル", MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }



        private void button4_Click(object sender, EventArgs e)
        {
            // The checkBoxTR setting chooses which outline routine builds the text geometry. That
            // geometry is later tested through dxfAText.
            if (checkBoxTR.Checked) TextOutlineR();
            else TextOutline();
            // These A-suffixed fields are copied into the working CAM fields before Scanning1
            // runs, so the scan sees the A values there. After this, the working fields keep the A
            // values.
            F1tOfset.Text = F1tOfsetA.Text;
            textBoxCAM_L.Text = textBoxCAM_LA.Text;
            textBoxCAM_Ps.Text = textBoxCAM_PsA.Text;
            textBoxCAM_Dw.Text = textBoxCAM_DwA.Text;
            textBoxCAM_F.Text = textBoxCAM_FA.Text;
            Scanning1(dxfAText);
            // Moving the caret to the end and scrolling to it keeps the newest output in textBox1
            // visible.
            textBox1.SelectionStart = textBox1.Text.Length;
            textBox1.ScrollToCaret();
            GetTextIfo_Text1();
            // The outline buttons are made visible only when dxfAText holds at least one line, arc
            // or circle. If it holds none, they are left in whatever state they were already in,
            // not hidden.
            if (dxfAText.Entities.Lines.Count() != 0 || 
                dxfAText.Entities.Arcs.Count() != 0 || dxfAText.Entities.Circles.Count() != 0)
            {buttonOLe.Visible = true; buttonOLs.Visible = true;}
        }

    }
}
