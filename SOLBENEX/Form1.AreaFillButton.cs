/*
 * Handles a button click that, once the offset, ELL and SPL fields hold valid input, restores the
 * normal button and label styling. It then decides whether the loaded drawing or the generated
 * gear or text geometry in dxfAText is processed, and passes that choice to Scanning3. Afterwards
 * the two Offset buttons are shown if LdxfOffset holds a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace SOLBENEX
{

    public partial class Form1 : Form
    {

        private void button3_Click_1(object sender, EventArgs e)
        {
            // Fields painted OrangeRed hold invalid input, and any one of the three ends the click
            // after the message.
            if (F1tOfset.BackColor == System.Drawing.Color.OrangeRed || F1tELL.BackColor == System.Drawing.Color.OrangeRed || F1tSPL.BackColor == System.Drawing.Color.OrangeRed)
            {
                MessageBox.Show("入力設定が不完全です。");
                return;
            }
            bottan1ON = true;
            button1.ForeColor = System.Drawing.Color.Black; // 変換ボタンを元に戻す
            F1tOfset.ForeColor = System.Drawing.Color.Black;
            label2.ForeColor = System.Drawing.Color.Green;
            button1.Font = new System.Drawing.Font(button1.Font.FontFamily, button1.Font.Size,
                System.Drawing.FontStyle.Regular);

            bool bNCSTL = true;  //読み込みDXFか歯車のDXFか　変数用意
            // When both sources exist the user picks one, when only one exists it is used, and
            // when neither exists bNCSTL stays true.
            if (!string.IsNullOrEmpty(sDXFfileName) && (dxfAText.Entities.Lines.Count() != 0 || dxfAText.Entities.Arcs.Count() != 0 || dxfAText.Entities.Circles.Count() != 0))
            {
                var result = (MessageBox.Show("「読み込んだファイル」と「作成した歯車 or 文字」のデータが選択可能\n[はい] → 読み込んだファイル\n[いいえ] → 作成した歯車 or 文字", "DXFデータの選択", MessageBoxButtons.YesNo, MessageBoxIcon.Question));
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    bNCSTL = true;
                }
                else if (result == System.Windows.Forms.DialogResult.No)
                {
                    bNCSTL = false;
                }
            }
            else if (!string.IsNullOrEmpty(sDXFfileName))
            {
                bNCSTL = true;
            }
            else if (dxfAText.Entities.Lines.Count() != 0 || dxfAText.Entities.Arcs.Count() != 0 || dxfAText.Entities.Circles.Count() != 0)
            {
                bNCSTL = false;

            }

            // True passes null and false passes dxfAText, so the no-source case also ends up
            // calling Scanning3 with null.
            if (bNCSTL) Scanning3(null); else Scanning3(dxfAText);

            if (LdxfOffset != null)
            {
                buttonOLsD.Visible = true;
                buttonOLeD.Visible = true;
            }


        }
    }
}
