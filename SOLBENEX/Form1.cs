/*
 * Restores the form from Properties.Settings when it loads, writes the settings back when it
 * closes, and ends the GL view's drags when the mouse leaves or a button is released. Form1_Load
 * first places the window, then fills the controls, copies the main cutting fields into their A
 * copies and lays out the controls that depend on the selected tab. Form1_FormClosed stores the
 * main controls rather than their A copies and calls Save once at the end. That single save also
 * covers what Form1_FormClosing wrote into the same settings object.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

namespace SOLBENEX
{
    /// <summary>
    /// 
    /// Form Load
    /// 
    /// </summary>
    public partial class Form1
    {
        private void Form1_Load(object sender, EventArgs e)
        {
            //前回サイズ、位置を復元
            Properties.Settings s = Properties.Settings.Default;
            // The saved rectangle is used only if it overlaps the working area of at least one
            // current screen. For example, a location of (3000, 100) with a single 1920-pixel-wide
            // screen at the origin misses every working area, so the form falls back to
            // CenterScreen.
            Point lastLocation = s.FormLocation;
            Size lastSize = s.FormSize;
            bool isMaximized = s.FormMaximized;
            //モニター環境取得
            bool isOnScreen = System.Windows.Forms.Screen.AllScreens.Any(
                screen => screen.WorkingArea.IntersectsWith(new Rectangle(lastLocation, lastSize)));
            //モニター環境にウィンドウが収まる場合はモニター環境に反映
            if (isOnScreen)
            {
                StartPosition = FormStartPosition.Manual;

                //前回終了時のフォームの位置
                this.Location = lastLocation;

                //前回終了時のフォームのサイズ
                this.Size = lastSize;
            }
            else
                this.StartPosition = FormStartPosition.CenterScreen;
            //前回終了時に最大化されていたら最大化する
            if (isMaximized)
                this.WindowState = FormWindowState.Maximized;

            // fTextSize keeps the restored font's size so it can be used next to the font itself.
            textBox1.Font = Properties.Settings.Default.D_font1;
            fTextSize = textBox1.Font.Size;

            //メインフォームのテキスト背景を前回の状態にする
            テキスト背景ToolStripMenuItem.Checked = Properties.Settings.Default.D_F1WBcheck;
            // A checked menu item means white text on black. Otherwise the system window colours
            // are used.
            if (テキスト背景ToolStripMenuItem.Checked)
            {
                textBox1.BackColor = Color.Black; textBox1.ForeColor = Color.White;
            }
            else
            {
                textBox1.BackColor = SystemColors.Window; textBox1.ForeColor = SystemColors.WindowText;
            }

            // These two settings are forced to fixed values on every load, whatever was saved.
            Properties.Settings.Default.D_G336Check = true;
            Properties.Settings.Default.D_AllAnalysis = false;
            //ビューワタブの xyz ラベルの表示位置を下の方に
            F2labelMagentaXYZmax.Location = new Point(F2labelMagentaXYZmax.Location.X,
                                                                  this.glControl1.Height - 45);
            // With the label above, the three XYZ labels sit 45, 32 and 19 pixels above the bottom
            // of glControl1, 13 pixels apart. Their positions use the control's height at load
            // time.
            F2labelMagentaXYZmin.Location = new Point(F2labelMagentaXYZmin.Location.X,
                                                                  this.glControl1.Height - 32);
            F2labelXYZ.Location = new Point(F2labelXYZ.Location.X,
                                                                  this.glControl1.Height - 19);
            //[加工前データ]タブ
            F1tOfset.Text = Properties.Settings.Default.D_F1tOfset;
            // The main cutting fields are filled from settings first. The A copies below are then
            // copied from the main fields, because they have no stored values of their own.
            textBoxCAM_L.Text = Properties.Settings.Default.D_textBoxCAM_L;
            textBoxCAM_F.Text = Properties.Settings.Default.D_textBoxCAM_F;
            textBoxCAM_AppF.Text = Properties.Settings.Default.D_textBoxCAM_AppF;
            textBoxCAM_Ps.Text = Properties.Settings.Default.D_textBoxCAM_Ps;
            // Assigning textBoxCAM_Dw already fills textBoxCAM_DwA through its TextChanged mirror,
            // before the explicit copy below runs.
            textBoxCAM_Dw.Text = Properties.Settings.Default.D_textBoxCAM_Dw;
            //[加工ステージ]タブ
            textBoxCAM_LA.Text = textBoxCAM_L.Text;
            textBoxCAM_FA.Text = textBoxCAM_F.Text;
            textBoxCAM_AppFA.Text = textBoxCAM_AppF.Text;
            textBoxCAM_PsA.Text = textBoxCAM_Ps.Text;
            textBoxCAM_DwA.Text = textBoxCAM_Dw.Text;
            F1tOfsetA.Text = F1tOfset.Text;
            tOriginName.Text = Properties.Settings.Default.D_tOriginName;
            // The send-related fields and the probe down, up and feed values restored here are the
            // same ones buttonTouch_Click parses.
            textBoxSendS.Text = Properties.Settings.Default.D_textBoxSendS;
            textBoxSendF.Text = Properties.Settings.Default.D_textBoxSendF;
            F1tMovZdown.Text = Properties.Settings.Default.D_DownZ;
            F1tMovZup.Text = Properties.Settings.Default.D_UpZ;
            F1tMovF.Text = Properties.Settings.Default.D_DownF;
            checkBoxE.Checked = Properties.Settings.Default.D_checkBoxE;

            //前回の終了時にウィンドウが最大化出会っかどうかを反映する
            if (Properties.Settings.Default.D_WindowStateMax) this.WindowState = FormWindowState.Maximized;

            // Two saved flags can maximise the window, FormMaximized and D_WindowStateMax.
            // Form1_FormClosed leaves D_WindowStateMax unchanged when the form closes minimised,
            // so it can carry over from an earlier session.
            this.Text = "LGrbl";
            button1.ForeColor = System.Drawing.Color.Black;
            button1.Font = new Font(button1.Font.FontFamily, button1.Font.Size, FontStyle.Regular);
            F1tELL.Text = Properties.Settings.Default.D_F1tELL;
            F1tSPL.Text = Properties.Settings.Default.D_F1tSPL;
            // The tab selections are restored before the layout checks below, because those checks
            // read tabControl2.SelectedTab.
            this.tabControl1.SelectedIndex = Properties.Settings.Default.D_F1comboBoxIndexNum;
            this.tabControl2.SelectedIndex = Properties.Settings.Default.D_F1comboBoxIndexNum2;
            this.textBoxBezierV.Text = Properties.Settings.Default.D_textBoxBezierV;
            this.checkBoxBezier.Checked = Properties.Settings.Default.D_checkBoxBezier;
            this.checkBoxOffset.Checked = Properties.Settings.Default.D_checkBoxOffset;
            this.radioButtonClose.Checked = Properties.Settings.Default.D_radioButtonClose;
            this.radioButtonOpen.Checked = Properties.Settings.Default.D_radioButtonOpen;
            this.radioButtonCAM_Cen.Checked = Properties.Settings.Default.D_radioButtonCAM_Cen;
            this.radioButtonCAM_Near.Checked = Properties.Settings.Default.D_radioButtonCAM_Near;
            this.radioButtonCAM_Cir.Checked = Properties.Settings.Default.D_radioButtonCAM_Cir;
            this.radioButtonG41.Checked = Properties.Settings.Default.D_radioButtonG41;
            // Only the G41 and First choices are stored. Their partners are set to the opposite
            // value, so exactly one button of each pair is checked after load.
            this.radioButtonG42.Checked = !Properties.Settings.Default.D_radioButtonG41;
            this.radioButtonFirst.Checked = Properties.Settings.Default.D_radioButtonFirst;
            this.radioButtonSecond.Checked = !Properties.Settings.Default.D_radioButtonFirst;
            this.radioButtonOri.Checked = Properties.Settings.Default.D_radioButtonOri;
            this.radioButtonFr.Checked = Properties.Settings.Default.D_radioButtonFr;
            this.radioButtonCSm.Checked = Properties.Settings.Default.D_radioButtonCSm;
            this.checkBoxReturn.Checked = Properties.Settings.Default.D_checkBoxReturn;
            this.textBoxGm.Text = Properties.Settings.Default.D_textBoxGm;
            this.textBoxGz.Text = Properties.Settings.Default.D_textBoxGz;
            this.textBoxGx.Text = Properties.Settings.Default.D_textBoxGx;
            this.textBoxTipA.Text = Properties.Settings.Default.D_textBoxTipA;
            this.textBoxRootA.Text = Properties.Settings.Default.D_textBoxRootA;
            this.textBoxChaTip.Text = Properties.Settings.Default.D_textBoxChaTip;
            this.textBoxChaRoot.Text = Properties.Settings.Default.D_textBoxChaRoot;
            this.textBoxGSX.Text = Properties.Settings.Default.D_textBoxGSX;
            this.textBoxGSY.Text = Properties.Settings.Default.D_textBoxGSY;
            this.textBoxGSD.Text = Properties.Settings.Default.D_textBoxGSD;
            this.textBoxGCD.Text = Properties.Settings.Default.D_textBoxGCD;
            this.textBoxFirDeg.Text = Properties.Settings.Default.D_textBoxFirDeg;
            this.textBoxSeg.Text = Properties.Settings.Default.D_textBoxSeg;
            // D_checkBoxGS sets the checkbox and the enabled state of the GS labels and text boxes
            // together, so they start in step.
            if (Properties.Settings.Default.D_checkBoxGS)
            {
                labelGSX.Enabled = true;
                labelGSY.Enabled = true;
                textBoxGSX.Enabled = true;
                textBoxGSY.Enabled = true;
                labelGSD.Enabled = true;
                textBoxGSD.Enabled = true;
                checkBoxGS.Checked = true;
            }
            else
            {
                labelGSX.Enabled = false;
                labelGSY.Enabled = false;
                textBoxGSX.Enabled = false;
                textBoxGSY.Enabled = false;
                labelGSD.Enabled = false;
                textBoxGSD.Enabled = false;
                checkBoxGS.Checked = false;
            }
            // textBoxGCD is enabled only when the GC option was saved as checked.
            if (Properties.Settings.Default.D_checkBoxGC)
            {
                textBoxGCD.Enabled = true;
                checkBoxGC.Checked = true;
            }
            else
            {
                textBoxGCD.Enabled = false;
                checkBoxGC.Checked = false;
            }
            // The circle field and its two labels show only when the Cir choice is checked, and
            // the tab checks below can change this.
            if (radioButtonCAM_Cir.Checked)
            {
                textBoxCAM_Cir.Visible = true;
                labelCAM_Cir1.Visible = true;
                labelCAM_Cir2.Visible = true;
            }
            else
            {
                textBoxCAM_Cir.Visible = false;
                labelCAM_Cir1.Visible = false;
                labelCAM_Cir2.Visible = false;
            }
            // On tabPage5 the offset controls show, buttonG4142 and checkBoxE_Cr hide, and
            // checkBoxNTouch moves to (6, 6), with the circle field kept visible only for the Cir
            // choice. On tabPage6 the circle field shows even without the Cir choice, the offset
            // group hides, and checkBoxNTouch moves to (133, 6). Other tabs leave this layout
            // unchanged.
            if (tabControl2.SelectedTab == tabPage5 && !radioButtonCAM_Cir.Checked)
            {
                textBoxCAM_Cir.Visible = false;
                labelCAM_Cir1.Visible = false;
                labelCAM_Cir2.Visible = false;
                checkBoxOffset.Visible = true;
                groupBoxOffset.Visible = true;
                buttonG4142.Visible = false;
                checkBoxE_Cr.Visible = false;
                checkBoxNTouch.Location = new System.Drawing.Point(6, 6);
            }
            else if (tabControl2.SelectedTab == tabPage5)
            {
                checkBoxOffset.Visible = true;
                groupBoxOffset.Visible = true;
                buttonG4142.Visible = false;
                checkBoxE_Cr.Visible = false;
                checkBoxNTouch.Location = new System.Drawing.Point(6, 6);
            }
            else if (tabControl2.SelectedTab == tabPage6)
            {
                textBoxCAM_Cir.Visible = true;
                labelCAM_Cir1.Visible = true;
                labelCAM_Cir2.Visible = true;
                checkBoxOffset.Visible = false;
                groupBoxOffset.Visible = false;
                labelCAM_AppF.Visible = true;
                textBoxCAM_AppF.Visible = true;
                buttonG4142.Visible = true;
                checkBoxE_Cr.Visible = true;
                checkBoxNTouch.Location = new System.Drawing.Point(133, 6);
            }
            // buttonG4142 and checkBoxE_Cr start disabled whichever tab is shown, although the
            // Checked value of checkBoxE_Cr is still restored below.
            buttonG4142.Enabled = false;
            buttonG4142.BackColor = Color.Transparent;

            checkBoxE_Cr.Enabled = false;
            // The text-layout fields and the alignment index are restored here, and
            // Form1_FormClosed writes them back under the same names.
            F1tTextW.Text = Properties.Settings.Default.D_F1tTextW;
            F1tTextA.Text = Properties.Settings.Default.D_F1tTextA;
            comboBoxAlign.SelectedIndex = Properties.Settings.Default.D_TextAlignMode;
            checkBoxTR.Checked = Properties.Settings.Default.D_checkBoxTR;
            F1tTextHB.Text = Properties.Settings.Default.D_F1tTextHB;
            F1tTextS.Text = Properties.Settings.Default.D_F1tTextS;
            F1tTextH.Text = Properties.Settings.Default.D_F1tTextH;
            F1textAL.Text = Properties.Settings.Default.D_F1textAL;
            textBoxNTouchAf.Text = Properties.Settings.Default.D_textBoxNTouchAf;
            checkBoxNTouch.Checked = Properties.Settings.Default.D_checkBoxNTouch;
            // The A copies of the touch and M5 down-time controls again mirror their main
            // controls.
            checkBoxNTouchA.Checked = checkBoxNTouch.Checked;
            // The M5 dwell is restored into the main box and then copied into the A box, which
            // matches Form1_FormClosed saving only the main box.
            textBoxCAM_DwM5.Text = Properties.Settings.Default.D_textBoxCAM_DwM5;
            textBoxCAM_DwM5A.Text = textBoxCAM_DwM5.Text;
            labelTotalD.Text = "";
            textBoxCAM_Cir.Text = Properties.Settings.Default.D_textBoxCAM_Cir;
            F1radioB_Ps.Checked = Properties.Settings.Default.D_F1radioB_Ps;
            F1radioB_Is.Checked = Properties.Settings.Default.D_F1radioB_Is;
            F1radioB_IsS.Checked = Properties.Settings.Default.D_F1radioB_IsS;
            // The fields ending in B have settings of their own and are restored one to one,
            // unlike the A copies.
            textBoxCAM_LB.Text = Properties.Settings.Default.D_textBoxCAM_LB;
            textBoxCAM_FB.Text = Properties.Settings.Default.D_textBoxCAM_FB;
            textBoxCAM_DwB.Text = Properties.Settings.Default.D_textBoxCAM_DwB;
            textBoxCAM_PsB.Text = Properties.Settings.Default.D_textBoxCAM_PsB;
            F1tSXYB.Text = Properties.Settings.Default.D_F1tSXYB;
            F1tOfsetB.Text = Properties.Settings.Default.D_F1tOfsetB;
            F1tNextToleranceB.Text = Properties.Settings.Default.D_F1tNextToleranceB;
            F1tSA.Text = Properties.Settings.Default.D_F1tSA;
            this.radioButtonY.Checked = Properties.Settings.Default.D_radioButtonY;
            this.radioButtonX.Checked = Properties.Settings.Default.D_radioButtonX;
            this.radioButtonA.Checked = Properties.Settings.Default.D_radioButtonA;
            this.radioButtonMIN.Checked = Properties.Settings.Default.D_radioButtonMIN;
            this.radioButtonMAX.Checked = Properties.Settings.Default.D_radioButtonMAX;
            this.radioButtonTwo.Checked = Properties.Settings.Default.D_radioButtonTwo;
            this.radioButtonOne.Checked = Properties.Settings.Default.D_radioButtonOne;
            this.radioButton1.Checked = Properties.Settings.Default.D_radioButton1;
            this.radioButton2.Checked = Properties.Settings.Default.D_radioButton2;
            this.checkBoxE_Cr.Checked = Properties.Settings.Default.D_checkBoxE_Cr;
            this.checkBoxE_CrB.Checked = Properties.Settings.Default.D_checkBoxE_CrB;
            this.checkBoxDxfClean.Checked = Properties.Settings.Default.D_checkBoxDxfClean;
            this.textBoxJog.Text = Properties.Settings.Default.D_textBoxJog;
            // The retract distances are kept as text, and Form1_FormClosed writes them back to
            // D_RetractX and D_RetractY.
            F1tMovRX.Text = Properties.Settings.Default.D_RetractX;
            F1tMovRY.Text = Properties.Settings.Default.D_RetractY;

            // When bDragStart is set, the scan for the visible tab runs with a null argument.
            // tabPage8 of tabControl1 is checked first, then tabPage5 or tabPage6 of tabControl2.
            if (bDragStart)
            {
                if (tabControl1.SelectedTab == tabPage8) Scanning3(null);
                else if (tabControl2.SelectedTab == tabPage5) Scanning1(null);
                else if (tabControl2.SelectedTab == tabPage6) Scanning2(null);
            }
        }
        /// <summary>
        /// 
        /// Form Closing
        /// 
        /// </summary>


        /// <summary>
        /// 
        /// Form Closed
        /// 
        /// </summary>

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            //テキストボックス1の文字列をバインディング
            if (textBox1.Lines.Length <= 11000) Properties.Settings.Default.D_textbox1 = textBox1.Text;
            else SOLBENEX.Properties.Settings.Default.D_textbox1 = sDXFfileName;
            //テキストボックス1のフォントをバインディング
            Properties.Settings.Default.D_font1 = this.textBox1.Font;

            //簡易加工パラメータにバインディング
            Properties.Settings.Default.D_NCPpreText = "";
            // D_NCPpreText and D_NCPpreNum are reset on every close rather than saved. Earlier in
            // this handler, D_textbox1 receives textBox1's text only when it has 11000 lines or
            // fewer, and sDXFfileName otherwise.
            Properties.Settings.Default.D_NCPpreNum = 0;
            Properties.Settings.Default.D_textBoxCAM_L = textBoxCAM_L.Text;
            Properties.Settings.Default.D_textBoxCAM_F = textBoxCAM_F.Text;
            Properties.Settings.Default.D_textBoxCAM_AppF = this.textBoxCAM_AppF.Text;
            Properties.Settings.Default.D_textBoxCAM_Ps = textBoxCAM_Ps.Text;
            Properties.Settings.Default.D_textBoxCAM_Dw = textBoxCAM_Dw.Text;
            Properties.Settings.Default.D_F1tOfset = F1tOfset.Text;
            Properties.Settings.Default.D_tOriginName = tOriginName.Text;
            Properties.Settings.Default.D_DownZ = this.F1tMovZdown.Text;
            Properties.Settings.Default.D_UpZ = this.F1tMovZup.Text;
            Properties.Settings.Default.D_DownF = this.F1tMovF.Text;

            // D_WindowStateMax is written only for a maximised or normal window. Closing while
            // minimised keeps the value from the previous session.
            if (this.WindowState == FormWindowState.Maximized)
            {
                Properties.Settings.Default.D_WindowStateMax = true;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.D_WindowStateMax = false;
            }
            // D_F3FileName is cleared on every close.
            Properties.Settings.Default.D_F3FileName = "";
            Properties.Settings.Default.D_F1tELL = F1tELL.Text;
            Properties.Settings.Default.D_F1tSPL = F1tSPL.Text;
            //送信改行しない設定を記録
            Properties.Settings.Default.D_checkBoxE = checkBoxE.Checked;
            // The selected tab indexes are stored so that Form1_Load can reopen the same pages.
            Properties.Settings.Default.D_F1comboBoxIndexNum = tabControl1.SelectedIndex;
            Properties.Settings.Default.D_F1comboBoxIndexNum2 = tabControl2.SelectedIndex;
            Properties.Settings.Default.D_textBoxBezierV = textBoxBezierV.Text;
            Properties.Settings.Default.D_checkBoxBezier = checkBoxBezier.Checked;
            Properties.Settings.Default.D_checkBoxOffset = checkBoxOffset.Checked;
            Properties.Settings.Default.D_radioButtonClose = radioButtonClose.Checked;
            Properties.Settings.Default.D_radioButtonOpen = radioButtonOpen.Checked;
            Properties.Settings.Default.D_radioButtonCAM_Cen = radioButtonCAM_Cen.Checked;
            Properties.Settings.Default.D_radioButtonCAM_Near = radioButtonCAM_Near.Checked;
            Properties.Settings.Default.D_radioButtonCAM_Cir = radioButtonCAM_Cir.Checked;
            Properties.Settings.Default.D_textBoxCAM_Cir = textBoxCAM_Cir.Text;

            // Only the G41 and First buttons are stored, and Form1_Load derives G42 and Second as
            // their opposites.
            Properties.Settings.Default.D_radioButtonG41 = radioButtonG41.Checked;
            Properties.Settings.Default.D_radioButtonFirst = radioButtonFirst.Checked;
            Properties.Settings.Default.D_radioButtonOri = radioButtonOri.Checked;
            Properties.Settings.Default.D_radioButtonFr = radioButtonFr.Checked;
            Properties.Settings.Default.D_radioButtonCSm = radioButtonCSm.Checked;
            Properties.Settings.Default.D_checkBoxReturn = checkBoxReturn.Checked;
            Properties.Settings.Default.D_textBoxSendS = textBoxSendS.Text;
            Properties.Settings.Default.D_textBoxSendF = textBoxSendF.Text;

            Properties.Settings.Default.D_TextAlignMode = comboBoxAlign.SelectedIndex;
            Properties.Settings.Default.D_F1tTextW = F1tTextW.Text;
            Properties.Settings.Default.D_F1tTextA = F1tTextA.Text;
            Properties.Settings.Default.D_TextAlignMode = comboBoxAlign.SelectedIndex;
            Properties.Settings.Default.D_checkBoxTR = checkBoxTR.Checked;
            Properties.Settings.Default.D_F1tTextHB = F1tTextHB.Text;
            Properties.Settings.Default.D_F1tTextS = F1tTextS.Text;
            Properties.Settings.Default.D_F1tTextH = F1tTextH.Text;
            Properties.Settings.Default.D_F1textAL = F1textAL.Text;
            Properties.Settings.Default.D_F1radioB_Ps = F1radioB_Ps.Checked;
            Properties.Settings.Default.D_F1radioB_Is = F1radioB_Is.Checked;
            Properties.Settings.Default.D_F1radioB_IsS = F1radioB_IsS.Checked;
            // The B fields are saved one to one, matching how Form1_Load restores them.
            Properties.Settings.Default.D_textBoxCAM_LB = textBoxCAM_LB.Text;
            Properties.Settings.Default.D_textBoxCAM_FB = textBoxCAM_FB.Text;
            Properties.Settings.Default.D_textBoxCAM_DwB = textBoxCAM_DwB.Text;
            Properties.Settings.Default.D_textBoxCAM_PsB = textBoxCAM_PsB.Text;
            Properties.Settings.Default.D_F1tSXYB = F1tSXYB.Text;
            Properties.Settings.Default.D_F1tOfsetB = F1tOfsetB.Text;
            Properties.Settings.Default.D_F1tNextToleranceB = F1tNextToleranceB.Text;
            Properties.Settings.Default.D_F1tSA = F1tSA.Text;
            Properties.Settings.Default.D_radioButtonY = radioButtonY.Checked;
            Properties.Settings.Default.D_radioButtonX = radioButtonX.Checked;
            Properties.Settings.Default.D_radioButtonA = radioButtonA.Checked;
            Properties.Settings.Default.D_radioButtonMIN = radioButtonMIN.Checked;
            Properties.Settings.Default.D_radioButtonMAX = radioButtonMAX.Checked;
            Properties.Settings.Default.D_radioButtonTwo = radioButtonTwo.Checked;
            Properties.Settings.Default.D_radioButtonOne = radioButtonOne.Checked;
            Properties.Settings.Default.D_radioButton1 = radioButton1.Checked;
            Properties.Settings.Default.D_radioButton2 = radioButton2.Checked;
            Properties.Settings.Default.D_checkBoxE_Cr = checkBoxE_Cr.Checked;
            Properties.Settings.Default.D_checkBoxE_CrB = checkBoxE_CrB.Checked;
            Properties.Settings.Default.D_checkBoxDxfClean = checkBoxDxfClean.Checked;

            // Only the main touch and M5 controls are saved, and Form1_Load copies them into their
            // A copies.
            Properties.Settings.Default.D_textBoxJog = textBoxJog.Text;
            Properties.Settings.Default.D_checkBoxNTouch = this.checkBoxNTouch.Checked;
            Properties.Settings.Default.D_textBoxNTouchAf = textBoxNTouchAf.Text;
            Properties.Settings.Default.D_textBoxCAM_DwM5 = textBoxCAM_DwM5.Text;
            Properties.Settings.Default.D_RetractX = F1tMovRX.Text;
            Properties.Settings.Default.D_RetractY = F1tMovRY.Text;

            // Save writes the whole settings object once. This includes the window bounds that
            // Form1_FormClosing stored, since it runs before this handler.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// ビューワタブの glControl1 の初期化
        /// </summary> 


        private void GlControl1_MouseLeave(object sender, System.EventArgs e)
        {
            // Clearing MouseEnt stops new drags and wheel zooms from starting. isCameraRotating
            // and isCameraMoving stay set until the button is released in GlControl1_MouseUp.
            MouseEnt = false;
        }


        /// <summary>
        /// ビューワタブの glControl1 のドラッグ終了同時に移動、回転解除
        /// </summary> 
        private void GlControl1_MouseUp(object sender, MouseEventArgs e)
        {
            // Each release clears only the flag its own button set, so left and right drags end
            // independently. Releasing the middle button stops the F1timer that
            // GlControl1_MouseDown started.
            switch (e.Button)
            {
                case MouseButtons.Left:
                    isCameraRotating = false;
                    break;
                case MouseButtons.Right:
                    isCameraMoving = false;
                    break;
                case MouseButtons.Middle:
                    F1timer.Enabled = false;
                    break;
            }
        }

    }
}
