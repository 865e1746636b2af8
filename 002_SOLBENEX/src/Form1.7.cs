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
        public void MakeGear()
        {
            // ユーザー入力値の取得
            double module = float.Parse(textBoxGm.Text);
            int numTeethInt = int.Parse(textBoxGz.Text);
            double pressureAngleDegrees = (double)20;
            if (checkBoxGA.Checked == false) pressureAngleDegrees = (double)14.5;
            double pressureAngleRadians = pressureAngleDegrees * Math.PI / 180;
            double shift = float.Parse(textBoxGx.Text);

            float cPointX = float.Parse(textBoxGSX.Text);
            float cPointY = float.Parse(textBoxGSY.Text);
            float addendumHeight = float.Parse(textBoxTipA.Text);
            float dedendumHeight = float.Parse(textBoxRootA.Text);
            double chamfering_tip = float.Parse(textBoxChaTip.Text);
            double chamfering_root = float.Parse(textBoxChaRoot.Text);
            float gearSD = float.Parse(textBoxGSD.Text);
            float gearCD = float.Parse(textBoxGCD.Text);

            double gearSpacing = (module * numTeethInt) / 2.0;
            double baseRadius = gearSpacing * Math.Cos(pressureAngleRadians);
            double endRadius = gearSpacing + (module * (1 + shift)) + (0.5f * addendumHeight);
            double rootRadius = gearSpacing - (module * (1.25 - shift)) + (0.5f * dedendumHeight);
            if (checkBoxGA.Checked == false) rootRadius = gearSpacing - (module * (1.157f - shift)) + (0.5f * dedendumHeight);
            double angleStep = (2 * Math.PI) / (double)numTeethInt;
            double toothThickness = 0.00475f * numTeethInt + 0.5f;
            if (checkBoxGA.Checked == false) toothThickness = 0.0017f * numTeethInt + 0.5f;
            double toothAngle = angleStep * toothThickness / 2.0;
            int segments = int.Parse(textBoxSeg.Text);
            float FirDeg = float.Parse(textBoxFirDeg.Text);

            dxfAText = new DxfDocument();

            if (Properties.Settings.Default.D_checkBoxGC)
            {
                // 原点に円を描く
                Vector2 OrCent = new Vector2(0, 0);
                dxfAText.Entities.Add(new Circle(OrCent, 1));

                Vector2 OrCentLap = new Vector2(0.5f * gearCD, 0);
                dxfAText.Entities.Add(new Line(OrCent, OrCentLap));
                dxfAText.Entities.Add(new Arc(OrCent, 0.5f * gearCD, 0, 180.0));
                dxfAText.Entities.Add(new Arc(OrCent, 0.5f * gearCD, 180.0, 360.0));

            }
            if (Properties.Settings.Default.D_checkBoxGS)
            {
                if (FirDeg != 0)
                {
                    float x1 = (float)Math.Cos(-1 * FirDeg * (float)Math.PI / 180);
                    float y1 = (float)Math.Sin(-1 * FirDeg * (float)Math.PI / 180);
                    float x2 = cPointX * x1 - cPointY * y1;
                    float y2 = cPointX * y1 + cPointY * x1;
                    cPointX = x2;
                    cPointY = y2;
                }

                Vector2 sPos2 = new Vector2(cPointX, cPointY);
                Vector2 ePos2 = new Vector2(endRadius, 0);
                dxfAText.Entities.Add(new Line(sPos2, ePos2));
                Vector3 cent = new Vector3(cPointX, cPointY, 0.0);
                dxfAText.Entities.Add(new Circle(cent, 1));
            }

            // 歯車の輪郭を描く
            for (int i = 0; i < numTeethInt; i++)
            {
                double angle = i * angleStep;
                // インボリュート点の生成（歯底→歯先）
                List<Vector2> involutePoints = CreateInvolutePoints(baseRadius, endRadius, rootRadius + chamfering_root, segments);
                // 鏡写し用にコピー
                List<Vector2> involutePoints2 = new List<Vector2>(involutePoints);

                // 歯車の中心
                Vector2 center = new Vector2(0, 0);

                // インボリュート始点
                Vector2 p0 = involutePoints[0];

                // 歯底→歯先ベクトル
                Vector2 direction = p0 - center;
                direction /= direction.Modulus();

                // 歯底から歯底線を延長（rootRadius から始まる）
                Vector2 p_0 = center + direction * rootRadius;

                p_0 = p_0 + new Vector2((chamfering_root), 0);

                involutePoints.Insert(0, p_0);
                p_0 = p_0 + new Vector2(-(chamfering_root), -(chamfering_root));
                involutePoints.Insert(0, p_0);

                Vector2 p2_0 = involutePoints2[0];
                Vector2 direction2 = p2_0 - center;
                direction2 /= direction2.Modulus();

                Vector2 p2_0_ = center + direction2 * rootRadius;
                p2_0_ = p2_0_ + new Vector2((chamfering_root), 0);
                involutePoints2.Insert(0, p2_0_);
                p2_0_ = p2_0_ + new Vector2(-(chamfering_root), -(chamfering_root));
                involutePoints2.Insert(0, p2_0_);

                for (int j = 0; j < involutePoints.Count; j++)
                {
                    involutePoints[j] = RotatePoint(involutePoints[j], angle - toothAngle);

                    // 反対側（歯底→歯先）
                    involutePoints2[j] = new Vector2(involutePoints2[j].X, -involutePoints2[j].Y);
                    involutePoints2[j] = RotatePoint(involutePoints2[j], angle + toothAngle);
                }

                // 連続した線を追加（インボリュート曲線）
                for (int j = 0; j < involutePoints.Count - 2; j++)
                {
                    dxfAText.Entities.Add(new Line(involutePoints[j], involutePoints[j + 1]));
                    dxfAText.Entities.Add(new Line(involutePoints2[j], involutePoints2[j + 1]));
                }

                // 歯先の面取りを実施
                Vector2 point_1_endA = involutePoints[involutePoints.Count - 1];
                Vector2 point_2_endA = involutePoints2[involutePoints2.Count - 1];
                Vector2 pA_0 = RotatePoint(new Vector2(endRadius, 0), angle);

                Vector2 pA_1_dA = new Vector2(Math.Cos(angle + (Math.PI * 0.5)), Math.Sin(angle + (Math.PI * 0.5f)));

                Vector2 pA_1_c2 = point_1_endA - involutePoints[involutePoints.Count - 2];
                pA_1_c2 = pA_1_c2 / pA_1_c2.Modulus();
                Vector2 pA_1_c1 = point_1_endA - pA_1_c2 * chamfering_tip;

                Vector2 pA_1_c3 = point_1_endA + pA_1_dA * chamfering_tip;

                dxfAText.Entities.Add(new Line(involutePoints[involutePoints.Count - 2], pA_1_c1));
                dxfAText.Entities.Add(new Line(pA_1_c1, pA_1_c3));
                dxfAText.Entities.Add(new Line(pA_1_c3, pA_0));

                // 歯先（反対側）
                Vector2 pA_2_dA = new Vector2(Math.Cos(angle - (Math.PI * 0.5)), Math.Sin(angle - (Math.PI * 0.5f)));

                Vector2 pA_2_c2 = point_2_endA - involutePoints2[involutePoints2.Count - 2];
                pA_2_c2 = pA_2_c2 / pA_2_c2.Modulus();
                Vector2 pA_2_c1 = point_2_endA - pA_2_c2 * chamfering_tip;

                Vector2 pA_2_c3 = point_2_endA + pA_2_dA * chamfering_tip;

                dxfAText.Entities.Add(new Line(involutePoints2[involutePoints2.Count - 2], pA_2_c1));
                dxfAText.Entities.Add(new Line(pA_2_c1, pA_2_c3));
                dxfAText.Entities.Add(new Line(pA_2_c3, pA_0));

                double radians = (360.0 / numTeethInt) * Math.PI / 180.0;
                Vector2 lineEnd_00_c = involutePoints2[0];
                Vector2 lineEnd_00_b = involutePoints[0];


                // ラジアン角を利用してCOSとSINを計算
                double cosTheta = Math.Cos(radians);
                double sinTheta = Math.Sin(radians);

                // 新しい座標を計算
                Vector2 lineEnd__ = new Vector2(lineEnd_00_b.X * cosTheta - lineEnd_00_b.Y * sinTheta,
                                               lineEnd_00_b.X * sinTheta + lineEnd_00_b.Y * cosTheta);

                dxfAText.Entities.Add(new Line(lineEnd_00_c, lineEnd__));

            }

            if (FirDeg != 0)
            {
                // 回転行列を作成
                double radians = (FirDeg) * Math.PI / 180.0;
                Matrix3 rotationMatrix = Matrix3.RotationZ(radians);
                Vector3 origin = new Vector3(0, 0, 0);

                // 各 Line を回転
                foreach (var line in dxfAText.Entities.Lines)
                {
                    line.StartPoint = RotatePointAbout(line.StartPoint, rotationMatrix, origin);
                    line.EndPoint = RotatePointAbout(line.EndPoint, rotationMatrix, origin);
                }

                // 各 Arc を回転
                foreach (var arc in dxfAText.Entities.Arcs)
                {
                    arc.Center = RotatePointAbout(arc.Center, rotationMatrix, origin);
                    arc.StartAngle += (double)(radians * 180 / Math.PI);
                    arc.EndAngle += (double)(radians * 180 / Math.PI);
                }

                // 各 Circle を回転
                foreach (var circle in dxfAText.Entities.Circles)
                {
                    circle.Center = RotatePointAbout(circle.Center, rotationMatrix, origin);
                }
            }
        }
        private List<Vector2> CreateInvolutePoints(double baseRadius, double endRadius, double rootRadius, int segments)
        {
            List<Vector2> points = new List<Vector2>();

            // インボリュートの開始・終了パラメータ
            double involuteStartParameter = Math.Sqrt(Math.Max(0, (rootRadius * rootRadius) / (baseRadius * baseRadius) - 1));
            double involuteEndParameter = Math.Sqrt((endRadius * endRadius) / (baseRadius * baseRadius) - 1);



            for (int j = 0; j <= segments; j++)
            {
                double t = involuteStartParameter + (involuteEndParameter - involuteStartParameter) * j / segments; // パラメータ t
                double x = baseRadius * (Math.Cos(t) + t * Math.Sin(t));
                double y = baseRadius * (Math.Sin(t) - t * Math.Cos(t));

                points.Add(new Vector2(x, y));
            }
            return points;
        }
        // カスタム回転関数
        private Vector2 RotatePoint(Vector2 pt, double angleRad)
        {
            double cos = Math.Cos(angleRad);
            double sin = Math.Sin(angleRad);
            double x = pt.X * cos - pt.Y * sin;
            double y = pt.X * sin + pt.Y * cos;
            return new Vector2(x, y);
        }




        // モジュールから出た時に計算結果を表示
        private void textBoxGm_MouseLeave(object sender, EventArgs e)
        {
            TxtLeave4();
        }

        private void TxtLeave4()
        {
            float module = 2.0f;
            float shift = 0.0f;
            float tipA = 0.0f;
            float rootA = 0.0f;
            float chaTip = 0.1f;
            float chaRoot = 0.2f;
            float GSD = 45.0f;
            float GCD = 0.0f;
            float cPLSize = 3.0f;
            float cMarkD = 10.0f;
            float firDeg = 0.0f;
            int numTeethInt = 20;
            int segments = MaxHistory;

            try
            {
                textBoxGm.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxGm.Text));
                Properties.Settings.Default.D_textBoxGm = textBoxGm.Text;
                textBoxGm.BackColor = System.Drawing.SystemColors.Window;
                module = float.Parse(textBoxGm.Text);
                if (module <= 0.0f)
                {
                    textBoxGm.BackColor = Color.OrangeRed;
                    textBoxGm.Text = "2.0";
                }
            }
            catch (Exception)
            {
                textBoxGm.BackColor = Color.OrangeRed;
            }
            try
            {
                textBoxGz.Text = string.Format("{0:0}", EvaluateExpression(textBoxGz.Text));
                Properties.Settings.Default.D_textBoxGz = textBoxGz.Text;
                textBoxGz.BackColor = System.Drawing.SystemColors.Window;
                numTeethInt = int.Parse(textBoxGz.Text);
                if (numTeethInt <= 0)
                {
                    textBoxGz.BackColor = Color.OrangeRed;
                    textBoxGz.Text = "20";
                }
            }
            catch (Exception)
            {
                textBoxGz.BackColor = Color.OrangeRed;
            }

            try
            {
                textBoxSeg.Text = string.Format("{0:0}", EvaluateExpression(textBoxSeg.Text));
                Properties.Settings.Default.D_textBoxSeg = textBoxSeg.Text;
                textBoxSeg.BackColor = System.Drawing.SystemColors.Window;
                segments = int.Parse(textBoxSeg.Text);
                if (segments <= 0)
                {
                    textBoxSeg.BackColor = Color.OrangeRed;
                    textBoxSeg.Text = "10";
                }
            }
            catch (Exception)
            {
                textBoxSeg.BackColor = Color.OrangeRed;
            }

            try
            {
                textBoxFirDeg.Text = string.Format("{0:0.###}", EvaluateExpression(textBoxFirDeg.Text));
                Properties.Settings.Default.D_textBoxFirDeg = textBoxFirDeg.Text;
                textBoxFirDeg.BackColor = System.Drawing.SystemColors.Window;
                firDeg = float.Parse(textBoxFirDeg.Text);
                if (firDeg < 0.0f || firDeg >= 360.0f)
                {
                    textBoxFirDeg.BackColor = Color.OrangeRed;
                    textBoxFirDeg.Text = "0";
                }
            }
            catch (Exception)
            {
                textBoxFirDeg.BackColor = Color.OrangeRed;
            }

            try
            {
                textBoxGx.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxGx.Text));
                Properties.Settings.Default.D_textBoxGx = textBoxGx.Text;
                textBoxGx.BackColor = System.Drawing.SystemColors.Window;
                shift = float.Parse(textBoxGx.Text);
            }
            catch (Exception)
            {
                textBoxGx.BackColor = Color.OrangeRed;
            }
            try
            {
                textBoxTipA.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxTipA.Text));
                Properties.Settings.Default.D_textBoxTipA = textBoxTipA.Text;
                textBoxTipA.BackColor = System.Drawing.SystemColors.Window;
                tipA = float.Parse(textBoxTipA.Text);
            }
            catch (Exception)
            {
                textBoxTipA.BackColor = Color.OrangeRed;
            }
            try
            {
                textBoxRootA.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxRootA.Text));
                Properties.Settings.Default.D_textBoxRootA = textBoxRootA.Text;
                textBoxRootA.BackColor = System.Drawing.SystemColors.Window;
                rootA = float.Parse(textBoxRootA.Text);
            }
            catch (Exception)
            {
                textBoxRootA.BackColor = Color.OrangeRed;
            }
            try
            {
                textBoxChaTip.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxChaTip.Text));
                Properties.Settings.Default.D_textBoxChaTip = textBoxChaTip.Text;
                textBoxChaTip.BackColor = System.Drawing.SystemColors.Window;
                chaTip = float.Parse(textBoxChaTip.Text);
                if (chaTip < 0.0f)
                {
                    textBoxChaTip.BackColor = Color.OrangeRed;
                    textBoxChaTip.Text = "0.1";
                }
            }
            catch (Exception)
            {
                textBoxChaTip.BackColor = Color.OrangeRed;
            }
            try
            {
                textBoxChaRoot.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxChaRoot.Text));
                Properties.Settings.Default.D_textBoxChaRoot = textBoxChaRoot.Text;
                textBoxChaRoot.BackColor = System.Drawing.SystemColors.Window;
                chaRoot = float.Parse(textBoxChaRoot.Text);
                if (chaRoot < 0.0f)
                {
                    textBoxChaRoot.BackColor = Color.OrangeRed;
                    textBoxChaRoot.Text = "0.2";
                }
            }
            catch (Exception)
            {
                textBoxChaRoot.BackColor = Color.OrangeRed;
            }
            try
            {
                textBoxGSX.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxGSX.Text));
                Properties.Settings.Default.D_textBoxGSX = textBoxGSX.Text;
                textBoxGSX.BackColor = System.Drawing.SystemColors.Window;
                GSD = float.Parse(textBoxGSX.Text);
            }
            catch (Exception)
            {
                textBoxGSX.BackColor = Color.OrangeRed;
            }
            try
            {
                textBoxGSY.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxGSY.Text));
                Properties.Settings.Default.D_textBoxGSY = textBoxGSY.Text;
                textBoxGSY.BackColor = System.Drawing.SystemColors.Window;
                GCD = float.Parse(textBoxGSY.Text);
            }
            catch (Exception)
            {
                textBoxGSY.BackColor = Color.OrangeRed;
            }
            try
            {
                textBoxGSD.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxGSD.Text));
                Properties.Settings.Default.D_textBoxGSD = textBoxGSD.Text;
                textBoxGSD.BackColor = System.Drawing.SystemColors.Window;
                cPLSize = float.Parse(textBoxGSD.Text);
                if (cPLSize <= 0.0f)
                {
                    textBoxGSD.BackColor = Color.OrangeRed;
                    textBoxGSD.Text = "3.0";
                }
            }
            catch (Exception)
            {
                textBoxGSD.BackColor = Color.OrangeRed;
            }
            try
            {
                textBoxGCD.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxGCD.Text));
                Properties.Settings.Default.D_textBoxGCD = textBoxGCD.Text;
                textBoxGCD.BackColor = System.Drawing.SystemColors.Window;
                cMarkD = float.Parse(textBoxGCD.Text);
                if (cMarkD <= 0.0f)
                {
                    textBoxGCD.BackColor = Color.OrangeRed;
                    textBoxGCD.Text = "10.0";
                }
            }
            catch (Exception)
            {
                textBoxGCD.BackColor = Color.OrangeRed;
            }

            labelGPD.Text = "ピッチ円： " + string.Format("{0:0.0##}", module * numTeethInt);
            labelGCP.Text = "円ピッチ： " + string.Format("{0:0.0##}", module * 3.14159f);
            labelGTD.Text = "歯先円： " + string.Format("{0:0.0##}", (module * numTeethInt + 2f * module * (1.0f + shift) + tipA) );
            if (checkBoxGA.Checked)
            {
                labelGRD.Text = "歯底円： " + string.Format("{0:0.0##}", (module * numTeethInt - 2f * module * (1.25f - shift) + rootA));
            }
            else
            {
                labelGRD.Text = "歯底円： " + string.Format("{0:0.0##}", (module * numTeethInt - 2f * module * (1.157f - shift) + rootA));
            }
        }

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

        private void buttonOLeG_Click(object sender, EventArgs e)
        {
            if (dxfAText.Entities.Lines.Count() != 0 || dxfAText.Entities.Arcs.Count() != 0 || dxfAText.Entities.Circles.Count() != 0)
            {
                dxfAText = new DxfDocument();
            }
            // Entities.Linesにはすべてのline情報が保存されている。
            // Entities.Arcs
            // Entities.Circles

            buttonOLeG.Visible = false;
            buttonOLsG.Visible = false;
            button2.Visible = false;
            Graphic_OpenTK_DXF();
        }

        private void checkBoxGA_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxGA.Checked)
            {
                checkBoxGA.Text = "圧力角 20°";
            }
            else
            {
                checkBoxGA.Text = "圧力角 14.5°";
            }

            TxtLeave4();
        }

        private void buttonUpZ_Click(object sender, EventArgs e)
        {

            float clip_zup;
            try
            {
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
            GrblTextSend("G91G00Z" + clip_zup.ToString("0.0##"));
            GrblSendCheck(clip_zup);

        }

        private void buttonDownZ_Click(object sender, EventArgs e)
        {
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

            clip_zdw = clip_zdw * -1;
            GrblTextSend("G91G00Z" + clip_zdw.ToString("0.0##") + "?");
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
            float fZup = float.Parse(F1tMovZup.Text);
            float fGZmove = float.Parse(F1tMovF.Text);

            string sSendText = string.Format("G91G38.2Z{0:0.0##}", fZmove) + string.Format("F{0}", fGZmove) + "\r\nG10L20P1Z0\r\n" + string.Format("G00Z{0:0.0##}", fZup) + "\r\nG90\r\n";

            GrblTextSend(sSendText);
            GrblSendCheck(Math.Abs(fZmove));

        }

        private void F1tMovZdown_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                F1tMovZdown.Text = string.Format("{0:0.0##}", Convert.ToDouble(EvaluateExpression(F1tMovZdown.Text)));
                Properties.Settings.Default.D_UpZ = F1tMovZdown.Text;
                F1tMovZdown.BackColor = System.Drawing.SystemColors.Window;
                label3.Text = "";
                if (float.Parse(F1tMovZdown.Text) >= 0.0f)
                {
                    label3.Text = "ノズルの降下量は 0 未満にしてください。";
                    F1tMovZdown.BackColor = Color.OrangeRed;
                }
            }
            catch (Exception)
            {
                F1tMovZdown.BackColor = Color.OrangeRed;
            }
        }

        private void F1tTextW_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                F1tTextW.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tTextW.Text));
                float tWidth = float.Parse(F1tTextW.Text);
                if (tWidth <= 0.0f) F1tTextW.Text = "100.0"; //100.0にする
            }
            catch { }
            try
            {
                F1tTextA.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tTextA.Text));
            }
            catch
            { }

            try
            {
                F1tTextHB.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tTextHB.Text));
                float tHeightB = float.Parse(F1tTextHB.Text);
                if (tHeightB <= 0.0f) F1tTextHB.Text = "20.0"; //20.0にする
            }
            catch
            { }
            try
            {
                F1tTextS.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tTextS.Text));
            }
            catch
            { }
            try
            {
                F1tTextH.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tTextH.Text));
            }
            catch
            { }
        }

        private void checkBoxNTouch_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxNTouchA.Checked = checkBoxNTouch.Checked;
        }

        private void checkBoxNTouchA_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxNTouch.Checked = checkBoxNTouchA.Checked;
        }

        private void textBoxCAM_Dw_TextChanged(object sender, EventArgs e)
        {
            textBoxCAM_DwA.Text = textBoxCAM_Dw.Text;
        }

        private void textBoxCAM_DwA_TextChanged(object sender, EventArgs e)
        {
            textBoxCAM_Dw.Text = textBoxCAM_DwA.Text;
        }

        private void textBoxCAM_F_MouseLeave(object sender, EventArgs e)
        {
            try
            {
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
                Properties.Settings.Default.D_F1tOfset = F1tOfsetA.Text;
                F1tOfsetA.BackColor = System.Drawing.SystemColors.Window;
            }
            catch (Exception)
            {
                F1tOfsetA.BackColor = Color.OrangeRed;
            }
            try
            {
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
            textBoxCAM_DwM5A.Text = textBoxCAM_DwM5.Text;
        }

        private void textBoxCAM_DwM5A_TextChanged(object sender, EventArgs e)
        {
            textBoxCAM_DwM5.Text = textBoxCAM_DwM5A.Text;
        }

        private void buttonNcDistance_Click(object sender, EventArgs e)
        {
            float dist = CalculateNcDistance(textBox1.Text);
            float fFeed;
            try
            {
                fFeed = Int32.Parse(textBoxNcDistanceF.Text);
                if (fFeed <= 0.0f)
                {
                    MessageBox.Show("送り　は　0　を超えて下さい");
                    fFeed = 100.0f;
                    textBoxNcDistanceF.Text = "100";
                }
            }
            catch
            {
                fFeed = 100.0f;
                textBoxNcDistanceF.Text = "100";
            }

            labelTotalD.Text = "加工時間：約 " + (dist / fFeed).ToString("0.0")+" [分] ( "+ dist.ToString("0.0") + "[mm] / " + fFeed.ToString("0.###") + "[mm/min] )";
        }

        private void checkBoxDxfClean_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.D_checkBoxDxfClean = checkBoxDxfClean.Checked;
        }

        private void F1tMovZup_MouseLeave(object sender, EventArgs e)
        {
            try
            {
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

        public static System.Numerics.Vector2? FindLLIntersection(float sx1, float sy1, float ex1, float ey1, float sx2, float sy2, float ex2, float ey2)
        {
            System.Numerics.Vector2 p1 = new System.Numerics.Vector2(sx1, sy1);
            System.Numerics.Vector2 p2 = new System.Numerics.Vector2(ex1, ey1);
            System.Numerics.Vector2 p3 = new System.Numerics.Vector2(sx2, sy2);
            System.Numerics.Vector2 p4 = new System.Numerics.Vector2(ex2, ey2);

            System.Numerics.Vector2 d1 = p2 - p1;
            System.Numerics.Vector2 d2 = p4 - p3;

            float denominator = d1.X * d2.Y - d1.Y * d2.X;

            if (Math.Abs(denominator) < 1e-6)
            {
                // 平行または一致する場合は交点なしまたは無限にある
                // 直線が平行の場合、交点はないか、または線分が重なっている可能性がある
                // ここでは2本目の線分の始点を返す
                return p3; //falseにしてContinueにしてLINEを繋げることもできるが、単純に始点の座標を返して、前のPOINTをPLINE化させて重なったラインを回避しつつ歯先・歯底の足の長さを維持させる。寸法誤差が最小。
            }

            System.Numerics.Vector2 diff = p3 - p1;
            float t = (diff.X * d2.Y - diff.Y * d2.X) / denominator;

            System.Numerics.Vector2 intersection = p1 + t * d1;
            return intersection;
        }


    }
}
