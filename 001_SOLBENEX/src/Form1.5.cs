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
        public static List<PointF> IntersectLineAndCircle(PointF p1, PointF p2, PointF center, float radius)
        {
            List<PointF> result = new List<PointF>();

            float dx = p2.X - p1.X;
            float dy = p2.Y - p1.Y;
            float a = dx * dx + dy * dy;
            float b = 2.0f * (dx * (p1.X - center.X) + dy * (p1.Y - center.Y));
            float c = (p1.X - center.X) * (p1.X - center.X) + (p1.Y - center.Y) * (p1.Y - center.Y) - radius * radius;

            float det = b * b - 4 * a * c;

            if (det < -0.001f)
            {
                // 交点なし
                return result;
            }
            if (det < 0.0f && det >= -0.001f)
            {
                det = 0.0f;
            }

            float sqrtDet = (float)Math.Sqrt(det);

            float t1 = (-b + sqrtDet) / (2 * a);
            float t2 = (-b - sqrtDet) / (2 * a);

            PointF intersect1 = new PointF(p1.X + t1 * dx, p1.Y + t1 * dy);
            PointF intersect2 = new PointF(p1.X + t2 * dx, p1.Y + t2 * dy);

            result.Add(intersect1);
            if (det != 0.0f) result.Add(intersect2); // 二点ある場合は追加

            return result;
        }

        // 2点ある可能性があるので List<PointF> を返す

        public static List<PointF> IntersectCircles(PointF c1, float r1, PointF c2, float r2)
        {
            List<PointF> result = new List<PointF>();

            float dx = c2.X - c1.X;
            float dy = c2.Y - c1.Y;
            float d = (float)Math.Sqrt(dx * dx + dy * dy);

            // 交点なしのケース
            if (d > r1 + r2 + 0.001f || d < Math.Abs(r1 - r2) - 0.001f || Math.Abs(d) < 0.001f)
                return result;

            float a = (r1 * r1 - r2 * r2 + d * d) / (2 * d);
            
            float tmp = r1 * r1 - a * a;
            if (tmp < 0)
                tmp = 0; // 誤差で負になる場合の安全策

            float h = (float)Math.Sqrt(tmp);
            

            float xm = c1.X + a * dx / d;
            float ym = c1.Y + a * dy / d;

            float xs1 = xm + h * (-dy) / d;
            float ys1 = ym + h * (dx) / d;
            float xs2 = xm - h * (-dy) / d;
            float ys2 = ym - h * (dx) / d;

            result.Add(new PointF(xs1, ys1));
            result.Add(new PointF(xs2, ys2));

            return result;
        }

        private static float Dist2(PointF a, PointF b)
        {
            float dx = a.X - b.X;
            float dy = a.Y - b.Y;
            return dx * dx + dy * dy;
        }

        public static bool IntersectArcsStable(
        PointF center1, float radius1, PointF center2, float radius2,
        PointF prevArcEnd,
        out PointF intersection)
        {
            intersection = new PointF();

            List<PointF> points = IntersectCircles(center1, radius1, center2, radius2);

            if (points == null || points.Count == 0)
                return false;

            // 前の arc 終点から一番近い点を選択
            intersection = points
                .OrderBy(p => Dist2(p, prevArcEnd))
                .First();

            return true;
        }


        public static bool IsPointOnArc(PointF center, float radius, PointF point, bool isCW)
        {
            float a = (float)Math.Atan2(point.Y - center.Y, point.X - center.X);
            a = NormalizeAngle(a);

            return true; // 簡易版
        }
        private static float NormalizeAngle(float angle)
        {
            while (angle < 0) angle += (float)(2 * Math.PI);
            while (angle >= 2 * Math.PI) angle -= (float)(2 * Math.PI);
            return angle;
        }

        public static bool IntersectArcs(PointF center1, float radius1, bool isCW1,
                                 PointF center2, float radius2, bool isCW2,
                                 out PointF intersection)
        {
            intersection = new PointF();
            var points = IntersectCircles(center1, radius1, center2, radius2);

            foreach (var p in points)
            {
                // p が両方の arc 範囲に入っているか確認（角度範囲チェック）
                if (IsPointOnArc(center1, radius1, p, isCW1) &&
                    IsPointOnArc(center2, radius2, p, isCW2))
                {
                    intersection = p;
                    return true;
                }
            }

            return false;
        }


        private void NC説明ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (form7 == null || form7.IsDisposed)
            {
                form7 = new Form7();
                form7.MaximizeBox = false;
            }
            if (!form7.Visible) form7.Show();
            else form7.Activate();
        }

        private void NC解釈_Click(object sender, EventArgs e)
        {
            
        }

        private void 描画ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            form3.Opacity = 1d;
            form3.Show();
            form3.Activate();
            if(form3.F3tabControl.SelectedIndex == 3)  form3.F3tabControl.SelectedIndex = 0;
        }

        private void フォントToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result = fontDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                textBox1.Font = fontDialog1.Font;
                fTextSize = fontDialog1.Font.Size; 
            }
        }

        private void テキスト背景ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem BW = (ToolStripMenuItem)sender;
            SOLBENEX.Properties.Settings.Default.D_F1WBcheck = !BW.Checked;
            BW.Checked = !BW.Checked;
            if (BW.Checked)
            {
                textBox1.BackColor = Color.Black;
                textBox1.ForeColor = Color.White;
            }
            else
            {
                textBox1.BackColor = SystemColors.Window; //白
                textBox1.ForeColor = SystemColors.WindowText;
            }
        }

        private void F1PlayButton_Click(object sender, EventArgs e)
        {
            if (textBox1.Text == "") return;
            F1PlayButton.Visible = false;
            F1StopLabel.Visible = true;
            F1timer.Enabled = true;
        }

        private void F1StopLabel_Click(object sender, EventArgs e)
        {
            F1PlayButton.Visible = true;
            F1StopLabel.Visible = false;
            F1timer.Enabled = false;
        }

        private void コメントToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (textBox1.SelectedText != "")
            {
                string s = textBox1.SelectedText;
                s = s.Replace("(", ""); s = s.Replace(")", "");
                s = "(" + s.Replace("\r\n", ")\r\n(") + ")";
                s = s.Replace("()", "");
                textBox1.SelectedText = s;
            }
        }

        private void コメントを解除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (textBox1.SelectedText != "")
            {
                string s = textBox1.SelectedText;
                s = s.Replace("(", ""); s = s.Replace(")", "");
                textBox1.SelectedText = s;
            }
        }

        private void 切り取りToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (textBox1.SelectedText != "") textBox1.Cut();
        }

        private void コピーToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textBox1.Copy();
        }

        private void 貼り付けToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textBox1.Paste();
        }

        private void すべて選択ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textBox1.Focus(); textBox1.Select(0, textBox1.TextLength);
        }

        private void 戻るToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textBox1.Undo();
        }

        private void F2labelOFFSET_Click(object sender, EventArgs e)
        {
            form3.Opacity = 1d; form3.Show();
            form3.Activate(); form3.F3tabControl.SelectedIndex = 2;
        }

        private void 描画操作ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            form3.Opacity = 1d; form3.Show();
            form3.Activate(); form3.F3tabControl.SelectedIndex = 4;
        }

        private void 設定の初期化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("全設定を初期化しますか？\r\n（この操作は元に戻せません。）", "設定の初期化確認",
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes)
            {
                SOLBENEX.Properties.Settings.Default.Reset();
                SOLBENEX.Properties.Settings.Default.Save();

                F1tOfset.Text = SOLBENEX.Properties.Settings.Default.D_F1tOfset;
                button1.ForeColor = Color.Black; textBox1.BackColor = SystemColors.Window;
                textBox1.ForeColor = SystemColors.WindowText;    //黒
                button1.Font = new Font(button1.Font.FontFamily, button1.Font.Size, FontStyle.Regular);
                textBox1.Font = SOLBENEX.Properties.Settings.Default.D_font1; //netのSetting 設定!
                fTextSize = textBox1.Font.Size;
                textBoxCAM_L.Text = "900"; textBoxCAM_LA.Text = "900";
                textBoxCAM_F.Text = "100"; textBoxCAM_FA.Text = "100" ;
                textBoxCAM_Ps.Text = "1"; textBoxCAM_PsA.Text = "1";
                textBoxCAM_Dw.Text = "0";  textBoxCAM_DwA.Text = "0";
                textBoxCAM_Cir.Text = "5.0";
                radioButtonCAM_Cen.Checked = true;
                checkBox2.Checked = false;
                F1tOfset.Text = "0"; F1tOfsetA.Text = "0";
                F1tMovX.Text = "0.0"; F1tMovY.Text = "0.0";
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
                dxfAText = new DxfDocument();
                sDXFfileName = "";
                buttonOLeG.Visible = false; buttonOLsG.Visible = false;
                buttonOLeD.Visible = false; buttonOLsD.Visible = false;
                button2.Visible = false;
                TxtLeave4();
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
                SReset();
                Graphic_OpenTK_DXF();
                MessageBox.Show("設定がデフォルトにリセットされました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else { MessageBox.Show("設定の初期化をキャンセルしました。", "キャンセル", MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }



        private void button3_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = "dxfファイル (*.dxf)|*.dxf|すべてのファイル (*.*)|*.*";
            saveFileDialog1.FileName = "DXFoffset.dxf";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                sSavefileName = saveFileDialog1.FileName;

                ExportToDXF(LdxfOffset, sSavefileName);
            }
            else { }
        }

        private void button6_Click(object sender, EventArgs e)
        {
            
            if (dxfAText.Entities.Lines.Count() != 0 || dxfAText.Entities.Arcs.Count() != 0 || dxfAText.Entities.Circles.Count() != 0)
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "DXFファイル (*.dxf)|*.dxf";
                    sfd.Title = "名前をつけてDXFファイルを保存";
                    sfd.InitialDirectory = 
                        Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    sfd.FileName = "FontOutline.dxf";

                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            dxfAText.Save(sfd.FileName);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("保存中にエラーが発生しました: " + ex.Message,
                                "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }



        }

        float EvaluateExpression(string expression)
        {
            DataTable table = new DataTable();
            object result = table.Compute(expression, string.Empty);
            if (result is double || result is float || result is decimal || result is int)
                return (float)Convert.ToDouble(result);
            throw new InvalidOperationException("Error");
        }

        void TxtLeave()
        {
            try
            {
                F1tELL.Text = string.Format("{0:0}", EvaluateExpression(F1tELL.Text));
                SOLBENEX.Properties.Settings.Default.D_F1tELL = F1tELL.Text;
                F1tELL.BackColor = SystemColors.Window;
                float ELL1 = float.Parse(F1tELL.Text);
                if (ELL1 <= 0.0f)
                {
                    MessageBox.Show("楕円の分割は、36 ～ 360 程度にして下さい。");
                    F1tELL.BackColor = Color.OrangeRed;
                    F1tELL.Text = "36";
                }
            }
            catch (Exception) { F1tELL.BackColor = Color.OrangeRed; }

            try
            {
                F1tSPL.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tSPL.Text));
                SOLBENEX.Properties.Settings.Default.D_F1tSPL = F1tSPL.Text;
                F1tSPL.BackColor = SystemColors.Window;
                float SPL1 = float.Parse(F1tSPL.Text);
                if (SPL1 <= 0.0f)
                {
                    MessageBox.Show("スプラインの分割は、1 ～ 0.1 程度にして下さい。");
                    F1tSPL.BackColor = Color.OrangeRed;
                    F1tSPL.Text = "1";
                }
            }
            catch (Exception) { F1tSPL.BackColor = Color.OrangeRed; }

            try
            {
                textBoxBezierV.Text = string.Format("{0:0}", EvaluateExpression(textBoxBezierV.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxBezierV = textBoxBezierV.Text;
                textBoxBezierV.BackColor = SystemColors.Window;
                int BPL1 = int.Parse(textBoxBezierV.Text);
                if (BPL1 <= 0)
                {
                    MessageBox.Show("ベジェ曲線の分割数は、2 ～ 10 程度にして下さい。");
                    textBoxBezierV.BackColor = Color.OrangeRed;
                    textBoxBezierV.Text = "5";
                }
            }
            catch (Exception) { textBoxBezierV.BackColor = Color.OrangeRed; }
        }

        private void F1tSXY_MouseLeave(object sender, EventArgs e)
        {
            TxtLeave();
        }

        private void button1_MouseEnter(object sender, EventArgs e)
        {
            TxtLeave();
        }

        private void F1tMovX_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                F1tMovX.Text = string.Format("{0:0.0##}", Convert.ToDouble(EvaluateExpression(F1tMovX.Text)));
                F1tMovX.BackColor = SystemColors.Window;
            }
            catch (Exception) { F1tMovX.BackColor = Color.OrangeRed; }
        }

        private void F1tMovY_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                F1tMovY.Text = string.Format("{0:0.0##}", Convert.ToDouble(EvaluateExpression(F1tMovY.Text)));
                F1tMovY.BackColor = SystemColors.Window;
            }
            catch (Exception) { F1tMovY.BackColor = Color.OrangeRed; }
        }

        private void Form1_Move(object sender, EventArgs e)
        {
            F1FormMoveT.Stop(); F1FormMoveT.Start();
        }

        private void F1FormMoveT_Tick(object sender, EventArgs e)
        {
            F1FormMoveT.Stop();
            if (text1Copy == "" || text1Copy == null) return;
            if (!backgroundWorker1.IsBusy) { label3.Text = ""; backgroundWorker1.RunWorkerAsync(); }
            else if (backgroundWorker1.IsBusy) { label3.Text = "処理：解析中（ビジー状態）"; }
        }
        private void button4_Click(object sender, EventArgs e)
        {
            if (checkBoxTR.Checked) TextOutlineR();
            else TextOutline();
            F1tOfset.Text = F1tOfsetA.Text;
            textBoxCAM_L.Text = textBoxCAM_LA.Text;
            textBoxCAM_Ps.Text = textBoxCAM_PsA.Text;
            textBoxCAM_Dw.Text = textBoxCAM_DwA.Text;
            textBoxCAM_F.Text = textBoxCAM_FA.Text;
            Scanning1(dxfAText);
            textBox1.SelectionStart = textBox1.Text.Length;
            textBox1.ScrollToCaret();
            GetTextIfo_Text1();
            if (dxfAText.Entities.Lines.Count() != 0 || 
                dxfAText.Entities.Arcs.Count() != 0 || dxfAText.Entities.Circles.Count() != 0)
            {buttonOLeT.Visible = true; buttonOLsT.Visible = true;}
        }

        private void checkBoxTR_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTR.Checked)
            {
                groupBoxTR.Visible = true; comboBoxAlign.Visible = true;
                labelAT.Text = "文字角度";
            }
            else
            {
                groupBoxTR.Visible = false; comboBoxAlign.Visible = false;
                labelAT.Text = "行列角度";
            }
        }
    }
}
