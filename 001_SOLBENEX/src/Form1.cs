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

            textBox1.Font = Properties.Settings.Default.D_font1;
            fTextSize = textBox1.Font.Size;

            //メインフォームのテキスト背景を前回の状態にする
            テキスト背景ToolStripMenuItem.Checked = Properties.Settings.Default.D_F1WBcheck;
            if (テキスト背景ToolStripMenuItem.Checked)
            {
                textBox1.BackColor = Color.Black; textBox1.ForeColor = Color.White;
            }
            else
            {
                textBox1.BackColor = SystemColors.Window; textBox1.ForeColor = SystemColors.WindowText;
            }

            Properties.Settings.Default.D_G336Check = true;
            Properties.Settings.Default.D_AllAnalysis = false;
            //ビューワタブの xyz ラベルの表示位置を下の方に
            F2labelMagentaXYZmax.Location = new Point(F2labelMagentaXYZmax.Location.X,
                                                                  this.glControl1.Height - 45);
            F2labelMagentaXYZmin.Location = new Point(F2labelMagentaXYZmin.Location.X,
                                                                  this.glControl1.Height - 32);
            F2labelXYZ.Location = new Point(F2labelXYZ.Location.X,
                                                                  this.glControl1.Height - 19);
            //[加工前データ]タブ
            F1tOfset.Text = Properties.Settings.Default.D_F1tOfset;
            textBoxCAM_L.Text = Properties.Settings.Default.D_textBoxCAM_L;
            textBoxCAM_F.Text = Properties.Settings.Default.D_textBoxCAM_F;
            textBoxCAM_Ps.Text = Properties.Settings.Default.D_textBoxCAM_Ps;
            textBoxCAM_Dw.Text = Properties.Settings.Default.D_textBoxCAM_Dw;
            //[加工ステージ]タブ
            textBoxCAM_LA.Text = textBoxCAM_L.Text;
            textBoxCAM_FA.Text = textBoxCAM_F.Text;
            textBoxCAM_PsA.Text = textBoxCAM_Ps.Text;
            textBoxCAM_DwA.Text = textBoxCAM_Dw.Text;
            F1tOfsetA.Text = F1tOfset.Text;
            tOriginName.Text = Properties.Settings.Default.D_tOriginName;
            textBoxSendS.Text = Properties.Settings.Default.D_textBoxSendS;
            textBoxSendF.Text = Properties.Settings.Default.D_textBoxSendF;
            checkBoxE.Checked = Properties.Settings.Default.D_checkBoxE;

            //前回の終了時にウィンドウが最大化出会っかどうかを反映する
            if (Properties.Settings.Default.D_WindowStateMax) this.WindowState = FormWindowState.Maximized;

            this.Text = "LGrbl";
            button1.ForeColor = System.Drawing.Color.Black;
            button1.Font = new Font(button1.Font.FontFamily, button1.Font.Size, FontStyle.Regular);
            F1tELL.Text = Properties.Settings.Default.D_F1tELL;
            F1tSPL.Text = Properties.Settings.Default.D_F1tSPL;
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
            if (tabControl2.SelectedTab == tabPage5 && !radioButtonCAM_Cir.Checked)
            {
                textBoxCAM_Cir.Visible = false;
                labelCAM_Cir1.Visible = false;
                labelCAM_Cir2.Visible = false;
                checkBoxOffset.Visible = true;
                groupBoxOffset.Visible = true;
                buttonG4142.Visible = false;
                checkBoxE_Cr.Visible = false;
            }
            else if (tabControl2.SelectedTab == tabPage5)
            {
                checkBoxOffset.Visible = true;
                groupBoxOffset.Visible = true;
                buttonG4142.Visible = false;
                checkBoxE_Cr.Visible = false;
            }
            else if (tabControl2.SelectedTab == tabPage6)
            {
                textBoxCAM_Cir.Visible = true;
                labelCAM_Cir1.Visible = true;
                labelCAM_Cir2.Visible = true;
                checkBoxOffset.Visible = false;
                groupBoxOffset.Visible = false;
                buttonG4142.Visible = true;
                checkBoxE_Cr.Visible = true;
            }
            buttonG4142.Enabled = false;
            buttonG4142.BackColor = Color.Transparent;

            checkBoxE_Cr.Enabled = false;
            F1tTextW.Text = Properties.Settings.Default.D_F1tTextW;
            F1tTextA.Text = Properties.Settings.Default.D_F1tTextA;
            comboBoxAlign.SelectedIndex = Properties.Settings.Default.D_TextAlignMode;
            checkBoxTR.Checked = Properties.Settings.Default.D_checkBoxTR;
            F1tTextHB.Text = Properties.Settings.Default.D_F1tTextHB;
            F1tTextS.Text = Properties.Settings.Default.D_F1tTextS;
            F1tTextH.Text = Properties.Settings.Default.D_F1tTextH;
            F1textAL.Text = Properties.Settings.Default.D_F1textAL;
            labelTotalD.Text = "";
            textBoxCAM_Cir.Text = Properties.Settings.Default.D_textBoxCAM_Cir;
            F1radioB_Ps.Checked = Properties.Settings.Default.D_F1radioB_Ps;
            F1radioB_Is.Checked = Properties.Settings.Default.D_F1radioB_Is;
            F1radioB_IsS.Checked = Properties.Settings.Default.D_F1radioB_IsS;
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

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            //送信中はフォームを閉じない
            if (SendButtonON)
            {
                MessageBox.Show("送信を停止してからフォームを閉じてください。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning); e.Cancel = true;
                return;
            }

            Properties.Settings s = Properties.Settings.Default;
            //フォームサイズを保存
            s.FormMaximized = (WindowState == FormWindowState.Maximized);
            //最小化、最大化ではないときフォームの位置、サイズを記録
            if (WindowState == FormWindowState.Normal)
            {
                s.FormLocation = this.Location;
                s.FormSize = this.Size;
            }
            else
            {
                s.FormLocation = this.RestoreBounds.Location;
                s.FormSize = this.RestoreBounds.Size;
            }
        }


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
            Properties.Settings.Default.D_NCPpreNum = 0;
            Properties.Settings.Default.D_textBoxCAM_L = textBoxCAM_L.Text;
            Properties.Settings.Default.D_textBoxCAM_F = textBoxCAM_F.Text;
            Properties.Settings.Default.D_textBoxCAM_Ps = textBoxCAM_Ps.Text;
            Properties.Settings.Default.D_textBoxCAM_Dw = textBoxCAM_Dw.Text;
            Properties.Settings.Default.D_F1tOfset = F1tOfset.Text;
            Properties.Settings.Default.D_tOriginName = tOriginName.Text;

            if (this.WindowState == FormWindowState.Maximized)
            {
                Properties.Settings.Default.D_WindowStateMax = true;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.D_WindowStateMax = false;
            }
            Properties.Settings.Default.D_F3FileName = "";
            Properties.Settings.Default.D_F1tELL = F1tELL.Text;
            Properties.Settings.Default.D_F1tSPL = F1tSPL.Text;
            //送信改行しない設定を記録
            Properties.Settings.Default.D_checkBoxE = checkBoxE.Checked;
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

            Properties.Settings.Default.D_textBoxJog = textBoxJog.Text;

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// ビューワタブの glControl1 の初期化
        /// </summary> 

        private void GlControl1_Load(object sender, EventArgs e)
        {
            OpenTK.Graphics.OpenGL.GL.ClearColor(System.Drawing.Color.Black);
        }

        /// <summary>
        /// ビューワタブの glControl1 のリサイズ
        /// </summary> 
        private void GlControl1_Resize(object sender, EventArgs e)
        {
            OpenTK.Graphics.OpenGL.GL.Viewport(0, 0, glControl1.Width, glControl1.Height);

            OpenTK.Graphics.OpenGL.GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Projection);
            OpenTK.Graphics.OpenGL.GL.LoadIdentity();

            OpenTK.Graphics.OpenGL.GL.Ortho(-1, 1, -1, 1, -1, 1);
        }

        /// <summary>
        /// ビューワタブの glControl1 のペイント(描画処理)
        /// </summary> 
        private void GlControl1_Paint(object sender, PaintEventArgs e)
        {
            if (gl_first)
            {
                Graphic_OpenTK_DXF();
                gl_first = false;
            }
        }


        /// <summary>
        /// ビューワタブの glControl1 のドラッグ用と描画エリア除外用ポインタ位置を記録
        /// </summary> 
        private void GlControl1_MouseEnter(object sender, System.EventArgs e)
        {
            MouseEnt = true;
        }

        private void GlControl1_MouseLeave(object sender, System.EventArgs e)
        {
            MouseEnt = false;
        }


        /// <summary>
        /// ビューワタブの glControl1 の移動、回転
        /// </summary> 
        private void GlControl1_MouseDown(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    if (MouseEnt)
                    {
                        isCameraRotating = true;
                        current_Rotate = new OpenTK.Vector2(e.X, e.Y);
                    }
                    MouseButtan_select = 0;
                    break;
                case MouseButtons.Middle:
                    {
                        MouseButtan_select = 2;
                        animationCont = textBox1.SelectionStart; TextCheng();
                        F1timer.Enabled = true;
                    }
                    break;
                case MouseButtons.Right:
                    if (MouseEnt)
                    {
                        isCameraMoving = true;
                        current_Move = new OpenTK.Vector3(e.X, -e.Y, 0f);
                    }
                    MouseButtan_select = 1;
                    break;
            }
        }

        /// <summary>
        /// ビューワタブの glControl1 の移動、回転
        /// </summary> 
        private void GlControl1_MouseMove(object sender, MouseEventArgs e)
        {
            if (isCameraRotating)
            {
                previous_Rotate = current_Rotate;
                current_Rotate = new OpenTK.Vector2(e.X, e.Y);

                OpenTK.Vector2 v = current_Rotate - previous_Rotate;
                v /= (float)Math.Sqrt(this.Width * this.Width + this.Height * this.Height); //長さで正規化
                float a = v.Length;
                if (a > 0.0)
                {
                    float r = a * (float)Math.PI;
                    float t = (float)Math.Sin(r) / a;
                    OpenTK.Quaternion q = new OpenTK.Quaternion(v.Y * t, v.X * t, 0, (float)Math.Cos(r));
                    rotate = rotate * OpenTK.Matrix4.Rotate(q);
                    Graphic_OpenTK_DXF();
                }
            }
            if (isCameraMoving)
            {
                previous_Move = current_Move;
                current_Move = new OpenTK.Vector3(e.X, -1 * e.Y, 0f);
                //17がＸＹ平面、18がＸＺ平面，19がＹＺ平面を表示
                if (iViewG17_19 == 17)
                {
                    vXYZchenge.X = current_Move.X - previous_Move.X;
                    vXYZchenge.Y = current_Move.Y - previous_Move.Y;
                    vXYZchenge.Z = current_Move.Z - previous_Move.Z;
                }
                else if (iViewG17_19 == 18)
                {
                    vXYZchenge.X = current_Move.X - previous_Move.X;
                    vXYZchenge.Y = current_Move.Z - previous_Move.Z;
                    vXYZchenge.Z = current_Move.Y - previous_Move.Y;
                }
                else
                {
                    vXYZchenge.X = current_Move.Z - previous_Move.Z;
                    vXYZchenge.Y = current_Move.X - previous_Move.X;
                    vXYZchenge.Z = current_Move.Y - previous_Move.Y;
                }
                delta_M += vXYZchenge / (100 * zoom); Graphic_OpenTK_DXF();
            }
            MouseToWorld(e.X, e.Y);
        }
        /// <summary>
        /// ビューワタブの XY ラベル
        /// </summary> 
        public void MouseToWorld(int mouseX, int mouseY)
        {
            float screenX = glControl1.Width;//パネルの幅を代入
            float screenY = glControl1.Height;//パネルの高さを代入
            float aspectRatio = glControl1.AspectRatio;

            // Normalize screen coordinates to [-1, 1]
            float normalizedX = (2.0f * mouseX / screenX) - 1.0f;
            float normalizedY = 1.0f - (2.0f * mouseY / screenY);

            float worldZ = normalizedX * (2.0f / (zoom)) * aspectRatio;//横
            float worldX = normalizedY * (2.0f / (zoom));
            float worldY = 0;

            // 3D空間にする
            OpenTK.Vector4 worldMatrix = new OpenTK.Vector4(worldZ, worldX, worldY, 1.0f);
            //もっと下
            worldMatrix.Z += 10 / zoom;

            // Apply inverse transformation to Transformation Matrix
            OpenTK.Matrix4 invertedMatrix = OpenTK.Matrix4.Invert(this.rotate);
            worldMatrix = OpenTK.Vector4.Transform(worldMatrix, invertedMatrix);

            //拡大すると左下にずれる　＝比率倍分移動
            worldMatrix.X -= delta_M.X; worldMatrix.Y -= delta_M.Y;
            worldMatrix.Z -= delta_M.Z;
            worldMatrix.X *= 100; worldMatrix.Y *= 100; worldMatrix.Z *= 100;

            OpenTK.Vector3 viewDir = new OpenTK.Vector3(this.rotate.M13, this.rotate.M23, this.rotate.M33);

            if (IsNear(viewDir, OpenTK.Vector3.UnitZ) ||
                IsNear(viewDir, -OpenTK.Vector3.UnitZ))
            {
                labelCursorPositionX.Text = string.Format("X:{0:+0000.000;-0000.000; 0000.000}", worldMatrix.X);
                labelCursorPositionY.Text = string.Format("Y:{0:+0000.000;-0000.000; 0000.000}", worldMatrix.Y);
            }
            else if (IsNear(viewDir, OpenTK.Vector3.UnitY) ||
                IsNear(viewDir, -OpenTK.Vector3.UnitY))
            {
                labelCursorPositionX.Text = string.Format("X:{0:+0000.000;-0000.000; 0000.000}", worldMatrix.X);
                labelCursorPositionY.Text = "Y: -------  ";
            }
            else if (IsNear(viewDir, OpenTK.Vector3.UnitX) ||
                IsNear(viewDir, -OpenTK.Vector3.UnitX))
            {
                labelCursorPositionX.Text = "X: -------  ";
                labelCursorPositionY.Text = string.Format("Y:{0:+0000.000;-0000.000; 0000.000}", worldMatrix.Y);
            }
            else
            {
                labelCursorPositionX.Text = "X: -------  ";
                labelCursorPositionY.Text = "Y: -------  ";
            }

        }
        /// <summary>
        /// ビューワタブの XY ラベル本体
        /// </summary> 
        private bool IsNear(OpenTK.Vector3 a, OpenTK.Vector3 b)
        {
            float sensitivity = 3f; // 3度

            // ベクトルを正規化（スケール補正）
            a.Normalize();
            b.Normalize();

            // 内積を取り、arccosで角度を算出（ラジアン→度）
            float dot = OpenTK.Vector3.Dot(a, b);
            dot = Math.Max(-1f, Math.Min(1f, dot)); // バグ対策（誤差により -1〜1 を超える場合がある）
            float angleDeg = (float)(Math.Acos(dot) * (180.0 / Math.PI));

            return angleDeg <= sensitivity;
        }

        /// <summary>
        /// ビューワタブの glControl1 のドラッグ終了同時に移動、回転解除
        /// </summary> 
        private void GlControl1_MouseUp(object sender, MouseEventArgs e)
        {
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

        /// <summary>
        /// ビューワタブの glControl1 のホイールでズーム
        /// </summary> 
        private void GlControl1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (MouseEnt)
            {
                if (e.Delta > 0) zoom += 0.5f; else zoom -= 0.5f;
                if (zoom > 100.0f) zoom = 100.0f;
                if (zoom < 0.11f) zoom = 0.11f;

                wheelPrevious = e.Delta;

                Graphic_OpenTK_DXF();
            }
        }
    }
}
