/*
 * Event handlers for the CAM tabs, the Grbl response box and the gear button. Switching
 * tabControl2 shows the offset controls on tabPage5 and the circle, G41/G42 and approach-feed
 * controls on tabPage6. The gear button validates its fields and runs MakeGear. It then scrolls
 * textBox1 to its end, calls GetTextIfo_Text1, reveals the DXF-related buttons when dxfAText holds
 * lines, arcs or circles, and redraws the view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Microsoft.VisualBasic;
using System.Text.RegularExpressions;
using netDxf;
using netDxf.Entities;
using netDxf.Header;
using netDxf.Blocks;
using netDxf.Tables;
using Color = System.Drawing.Color;
using OpenTK.Input;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {

        //**************************/
        #region    --------CAM設定
        #endregion
        //-------------------tabcontrol切換時
        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {   labelCAM_AppF.Visible = false;
            // Both approach-feed controls start hidden on every tab change, and only the tabPage6
            // branch shows them again.
            textBoxCAM_AppF.Visible = false;
            // On tabPage5 the circle radius controls are hidden only when radioButtonCAM_Cir is
            // unchecked; when it is checked they keep their current visibility.
            if (tabControl2.SelectedTab == tabPage5 && !radioButtonCAM_Cir.Checked)
            {
                textBoxCAM_Cir.Visible = false;
                labelCAM_Cir1.Visible = false;
                labelCAM_Cir2.Visible = false;
                checkBoxOffset.Visible = true;
                groupBoxOffset.Visible = true;
                buttonG4142.Visible = false;
                checkBoxE_Cr.Visible = false;
                checkBoxE_Cr.Enabled = false;
                checkBoxNTouch.Location = new Point(6, 6);
            }
            else if(tabControl2.SelectedTab == tabPage5)
            {
                checkBoxOffset.Visible = true;
                groupBoxOffset.Visible = true;
                buttonG4142.Visible = false;
                checkBoxE_Cr.Visible = false;
                checkBoxE_Cr.Enabled = false;
                checkBoxNTouch.Location = new Point(6, 6);
            }
            else if(tabControl2.SelectedTab == tabPage6)
            {
                textBoxCAM_Cir.Visible = true;
                labelCAM_Cir1.Visible = true;
                labelCAM_Cir2.Visible = true;
                checkBoxOffset.Visible = false;
                groupBoxOffset.Visible = false;
                buttonG4142.Visible = true;
                // checkBoxE_Cr is enabled here only when buttonG4142 carries GreenYellow, the
                // colour button1_Click gives it when G41/G42 codes are found; otherwise its
                // enabled state is left as it was.
                if (buttonG4142.BackColor == Color.GreenYellow) checkBoxE_Cr.Enabled = true;
                checkBoxE_Cr.Visible = true;
                labelCAM_AppF.Visible = true;
                textBoxCAM_AppF.Visible = true;
                checkBoxNTouch.Location = new Point(133, 6);
            }
        }
        //---textBoxCR:Reset button
        private void buttonCr_Click(object sender, EventArgs e)
        {
            textBoxGrblRe.Text = "";
            // Clears the stored receive history as well as the visible text.
            receiveHistory.Clear();
        }
        //---textBoxCR:Setting 表示button
        private void buttonSS_Click(object sender, EventArgs e)
        {
            // In Grbl, "$$" asks the controller to report its settings.
            GrblTextSend("$$");
        }
        
        
        
        
        #region//--------ギアーマクロ コード生成--------- 
        //ギアー作図
        //--------------------------------
        private void buttonMakeGear_Click(object sender, EventArgs e)
        {
            // Every one of the thirteen gear fields must be free of the OrangeRed invalid marker
            // before any code is generated.
            if (textBoxGm.BackColor == Color.OrangeRed ||
                textBoxGz.BackColor == Color.OrangeRed ||
                textBoxGx.BackColor == Color.OrangeRed ||
                textBoxTipA.BackColor == Color.OrangeRed ||
                textBoxRootA.BackColor == Color.OrangeRed ||
                textBoxChaTip.BackColor == Color.OrangeRed ||
                textBoxChaRoot.BackColor == Color.OrangeRed ||
                textBoxGSX.BackColor == Color.OrangeRed ||
                textBoxGSY.BackColor == Color.OrangeRed ||
                textBoxGSD.BackColor == Color.OrangeRed ||
                textBoxFirDeg.BackColor == Color.OrangeRed ||
                textBoxSeg.BackColor == Color.OrangeRed ||
                textBoxGCD.BackColor == Color.OrangeRed)
            {
                MessageBox.Show($"入力設定が不完全です。");
                return;
            }
            MakeGear();//コード作成
            // textBox1 の末尾にスクロール
            textBox1.SelectionStart = textBox1.Text.Length;
            textBox1.ScrollToCaret();

            //自動Dxf化
            GetTextIfo_Text1();
            // The entity check runs after GetTextIfo_Text1, and the three buttons are only ever
            // shown here, never hidden.
            if (dxfAText.Entities.Lines.Count()!=0 || dxfAText.Entities.Arcs.Count() != 0 || dxfAText.Entities.Circles.Count() != 0)
            {
                button2.Visible=buttonOLeG.Visible=buttonOLsG.Visible = true;
            }
            // The view is redrawn on every click that passes validation, whether or not geometry
            // was found.
            Graphic_OpenTK_DXF();
        }

        #endregion
        //--------------------------
    }

}
