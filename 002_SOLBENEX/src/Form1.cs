/*
 * Restores the window, the text box and every cutting, offset, text and jog control from
 * Properties.Settings when the form loads, and writes them all back when it closes. Closing is
 * refused while SendButtonON is set. FormClosing stores the window bounds and FormClosed stores
 * the rest and calls Save, so both land in one save. The GL control's mouse handlers share one
 * view state: rotate, zoom, delta_M and iViewG17_19. Drags, the wheel and double-clicks change
 * that state and then call Graphic_OpenTK_DXF. MouseToWorld reverses the same state to show the
 * cursor position in drawing units.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using SOLBENEX.Properties;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Vector2 = OpenTK.Vector2;
using Vector3 = OpenTK.Vector3;
using Vector4 = OpenTK.Vector4;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        /*************************************
         * 起動events
         *************************************/
        private void Form1_Load(object sender, EventArgs e)
        {
            // Window geometry is restored first, from the values FormClosing stored at the end of
            // the previous session.
            Properties.Settings settings = Properties.Settings.Default;
            System.Drawing.Point lastLocation = settings.FormLocation;
            Size lastSize = settings.FormSize;
            bool maximized = settings.FormMaximized;
            // The saved rectangle is reused only if it overlaps some screen's working area. For
            // example, a window saved at X 3000 on a single 1920-wide screen matches no screen, so
            // the form opens centred instead of off screen.
            bool isOnScreen = Screen.AllScreens.Any(s => s.WorkingArea.IntersectsWith(new Rectangle(lastLocation, lastSize)));
            if (isOnScreen)
            {
                StartPosition = FormStartPosition.Manual;
                Location = lastLocation;
                Size = lastSize;
            }
            else
            {
                StartPosition = FormStartPosition.CenterScreen;
            }
            // Maximizing after setting Location and Size leaves those saved bounds as the size the
            // window returns to when restored.
            if (maximized)
            {
                WindowState = FormWindowState.Maximized;
            }
            textBox1.Font = Properties.Settings.Default.D_font1;
            // fTextSize records the restored font's size, so it follows whatever font was saved
            // last time.
            fTextSize = textBox1.Font.Size;
            テキスト背景ToolStripMenuItem.Checked = Settings.Default.D_F1WBcheck;
            // The text box colours follow the menu item's check: black background with white text
            // when checked, system window colours otherwise.
            if (テキスト背景ToolStripMenuItem.Checked)
            {
                textBox1.BackColor = Color.Black;
                textBox1.ForeColor = Color.White;
            }
            else
            {
                textBox1.BackColor = SystemColors.Window;
                textBox1.ForeColor = SystemColors.WindowText;
            }

            // These two settings are forced to fixed values on every start rather than restored.
            Settings.Default.D_G336Check = true;
            Settings.Default.D_AllAnalysis = false;
            // The three labels are stacked 13 px apart at 45, 32 and 19 px above the bottom of
            // glControl1. They are placed from its height at load time only.
            F2labelMagentaXYZmax.Location = new System.Drawing.Point(F2labelMagentaXYZmax.Location.X, glControl1.Height - 45);
            F2labelMagentaXYZmin.Location = new System.Drawing.Point(F2labelMagentaXYZmin.Location.X, glControl1.Height - 32);
            F2labelXYZ.Location = new System.Drawing.Point(F2labelXYZ.Location.X, glControl1.Height - 19);
            F1tOfset.Text = Settings.Default.D_F1tOfset;
            textBoxCAM_F.Text = Settings.Default.D_textBoxCAM_F;
            textBoxCAM_AppF.Text = Settings.Default.D_textBoxCAM_AppF;
            textBoxCAM_Ps.Text = Settings.Default.D_textBoxCAM_Ps;
            textBoxCAM_Dw.Text = Settings.Default.D_textBoxCAM_Dw;
            // The controls ending in A start as copies of the main cutting, offset and down-time
            // boxes, so both sets show the same values at start.
            textBoxCAM_FA.Text = textBoxCAM_F.Text;
            textBoxCAM_AppFA.Text = textBoxCAM_AppF.Text;
            textBoxCAM_PsA.Text = textBoxCAM_Ps.Text;
            textBoxCAM_DwA.Text = textBoxCAM_Dw.Text;
            F1tOfsetA.Text = F1tOfset.Text;
            tOriginName.Text = Settings.Default.D_tOriginName;
            F1tMovZdown.Text = Settings.Default.D_DownZ;
            F1tMovZup.Text = Settings.Default.D_UpZ;
            F1tMovF.Text = Settings.Default.D_DownF;
            checkBoxE.Checked = Settings.Default.D_checkBoxE;
            // D_WindowStateMax is written by FormClosed, separately from FormMaximized, and either
            // flag opens the form maximized.
            if (Settings.Default.D_WindowStateMax)WindowState = FormWindowState.Maximized;
            this.Text = "PGrbl";
            button1.ForeColor = Color.Black;
            button1.Font = new Font(button1.Font.FontFamily, button1.Font.Size, FontStyle.Regular);
            F1tELL.Text = Settings.Default.D_F1tELL;
            F1tSPL.Text = Settings.Default.D_F1tSPL;
            tabControl1.SelectedIndex = Settings.Default.D_F1comboBoxIndexNum;
            tabControl2.SelectedIndex = Settings.Default.D_F1comboBoxIndexNum2;
            textBoxBezierV.Text = Settings.Default.D_textBoxBezierV;
            checkBoxBezier.Checked = Settings.Default.D_checkBoxBezier;
            checkBoxOffset.Checked = Settings.Default.D_checkBoxOffset;
            radioButtonClose.Checked = Settings.Default.D_radioButtonClose;
            radioButtonOpen.Checked = Settings.Default.D_radioButtonOpen;
            radioButtonCAM_Cen.Checked = Settings.Default.D_radioButtonCAM_Cen;
            radioButtonCAM_Near.Checked = Settings.Default.D_radioButtonCAM_Near;
            radioButtonCAM_Cir.Checked = Settings.Default.D_radioButtonCAM_Cir;
            radioButtonG41.Checked = Settings.Default.D_radioButtonG41;
            // G41 and G42 come from one stored flag as a value and its negation, so exactly one of
            // the pair is checked. radioButtonFirst and radioButtonSecond work the same way.
            radioButtonG42.Checked = !Settings.Default.D_radioButtonG41;
            radioButtonFirst.Checked = Settings.Default.D_radioButtonFirst;
            radioButtonSecond.Checked = !Settings.Default.D_radioButtonFirst;
            radioButtonOri.Checked = Settings.Default.D_radioButtonOri;
            radioButtonFr.Checked = Settings.Default.D_radioButtonFr;
            radioButtonCSm.Checked = Settings.Default.D_radioButtonCSm;
            checkBoxReturn.Checked = Settings.Default.D_checkBoxReturn;
            // The circle-size box and its two labels are first shown only for radioButtonCAM_Cir.
            // The tab checks below then override this for the selected tab of tabControl2.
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
            // On tabPage5 the offset controls are shown, buttonG4142 and checkBoxE_Cr are hidden,
            // and checkBoxNTouch moves to the left. The first branch also re-hides the circle
            // controls, which the block above has already done.
            if (tabControl2.SelectedTab == this.tabPage5 && !radioButtonCAM_Cir.Checked)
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
            else if (tabControl2.SelectedTab == this.tabPage5)
            {
                checkBoxOffset.Visible = true;
                groupBoxOffset.Visible = true;
                buttonG4142.Visible = false;
                checkBoxE_Cr.Visible = false;
                checkBoxNTouch.Location = new System.Drawing.Point(6, 6);
            }
            else if (tabControl2.SelectedTab == this.tabPage6)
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
            // buttonG4142 and checkBoxE_Cr always start disabled, whichever tab is selected.
            buttonG4142.Enabled = false;
            buttonG4142.BackColor = Color.Transparent;
            checkBoxE_Cr.Enabled = false;
            F1tTextW.Text = Settings.Default.D_F1tTextW;
            F1tTextA.Text = Settings.Default.D_F1tTextA;
            comboBoxAlign.SelectedIndex = Settings.Default.D_TextAlignMode;
            checkBoxTR.Checked = Settings.Default.D_checkBoxTR;
            F1tTextHB.Text = Settings.Default.D_F1tTextHB;
            F1tTextS.Text = Settings.Default.D_F1tTextS;
            F1tTextH.Text = Settings.Default.D_F1tTextH;
            F1textAL.Text = Settings.Default.D_F1textAL;
            textBoxNTouchAf.Text = Settings.Default.D_textBoxNTouchAf;
            checkBoxNTouch.Checked = Settings.Default.D_checkBoxNTouch;
            // The A copies of the touch and M5 down-time controls again mirror their main
            // controls.
            checkBoxNTouchA.Checked = checkBoxNTouch.Checked;
            textBoxCAM_DwM5.Text = Settings.Default.D_textBoxCAM_DwM5;
            textBoxCAM_DwM5A.Text = textBoxCAM_DwM5.Text;
            labelTotalD.Text = "";
            textBoxCAM_Cir.Text = Settings.Default.D_textBoxCAM_Cir;
            checkBoxE_Cr.Checked = Settings.Default.D_checkBoxE_Cr;
            checkBoxDxfClean.Checked = Settings.Default.D_checkBoxDxfClean;
            textBoxJog.Text = Settings.Default.D_textBoxJog;
            F1tMovRX.Text = Settings.Default.D_RetractX;
            F1tMovRY.Text = Settings.Default.D_RetractY;


            // Scanning1 runs last, after every control has been given its restored value.
            if (bDragStart)
            {
                Scanning1(null);
            }
        }
        /*************************************
         * live close
         *************************************/
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 送信中の場合は終了をキャンセル
            if (SendButtonON)
            {
                // Setting e.Cancel keeps the form open. Returning here also skips storing the
                // window bounds, so a refused close changes no settings.
                MessageBox.Show("送信を停止してからフォームを閉じてください。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
            // 送信していないときの処理
            Properties.Settings settings = Properties.Settings.Default;
            // While the window is maximized or minimized, Location and Size report that state.
            // RestoreBounds is used instead, so Form1_Load gets back the normal-state rectangle.
            settings.FormMaximized = (this.WindowState == FormWindowState.Maximized);
            if (this.WindowState == FormWindowState.Normal)
            {
                settings.FormLocation = this.Location;
                settings.FormSize = this.Size;
            }
            else
            {
                settings.FormLocation = this.RestoreBounds.Location;
                settings.FormSize = this.RestoreBounds.Size;
            }
        }
        /*************************************
         * clese処理
         *************************************/
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Text of up to 11000 lines is stored whole. Above that, only sDXFfileName is stored
            // in the same setting, so the next session gets a name instead of the contents.
            if (textBox1.Lines.Length <= 11000)
                Properties.Settings.Default.D_textbox1 = textBox1.Text; //DXFファイル内容
            else//★やんちゃ君ファイル内容は保存しない。
                Properties.Settings.Default.D_textbox1 = sDXFfileName;
            Properties.Settings.Default.D_font1 = textBox1.Font;

            // D_NCPpreText, D_NCPpreNum and, further down, D_F3FileName are reset to empty or zero
            // on every close instead of being carried over.
            Properties.Settings.Default.D_NCPpreText = "";

            Properties.Settings.Default.D_NCPpreNum = 0;
            Properties.Settings.Default.D_textBoxCAM_F = this.textBoxCAM_F.Text;
            Properties.Settings.Default.D_textBoxCAM_AppF = this.textBoxCAM_AppF.Text;
            Properties.Settings.Default.D_textBoxCAM_Ps = this.textBoxCAM_Ps.Text;
            Properties.Settings.Default.D_textBoxCAM_Dw = this.textBoxCAM_Dw.Text;

            Properties.Settings.Default.D_F1tOfset = this.F1tOfset.Text;
            Properties.Settings.Default.D_tOriginName = this.tOriginName.Text;
            Properties.Settings.Default.D_DownZ = this.F1tMovZdown.Text;
            Properties.Settings.Default.D_UpZ = this.F1tMovZup.Text;
            Properties.Settings.Default.D_DownF = this.F1tMovF.Text;

            // A minimized window matches neither branch, so D_WindowStateMax keeps its previous
            // value.
            if (WindowState == FormWindowState.Maximized)
            {
                Properties.Settings.Default.D_WindowStateMax = true;
            }
            else if (WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.D_WindowStateMax = false;
            }
            Properties.Settings.Default.D_F3FileName = "";
            Properties.Settings.Default.D_F1tELL = F1tELL.Text;
            Properties.Settings.Default.D_F1tSPL = F1tSPL.Text;

            Properties.Settings.Default.D_checkBoxE = this.checkBoxE.Checked;

            // The tab indexes are stored under the D_F1comboBoxIndexNum names, and Form1_Load puts
            // them back into tabControl1 and tabControl2.
            Properties.Settings.Default.D_F1comboBoxIndexNum = tabControl1.SelectedIndex;
            Properties.Settings.Default.D_F1comboBoxIndexNum2 = tabControl2.SelectedIndex;
            Properties.Settings.Default.D_textBoxBezierV = this.textBoxBezierV.Text;
            Properties.Settings.Default.D_checkBoxBezier = this.checkBoxBezier.Checked;
            Properties.Settings.Default.D_checkBoxOffset = this.checkBoxOffset.Checked;

            Properties.Settings.Default.D_radioButtonClose = radioButtonClose.Checked;
            Properties.Settings.Default.D_radioButtonOpen = radioButtonOpen.Checked;
            Properties.Settings.Default.D_radioButtonCAM_Cen = radioButtonCAM_Cen.Checked;
            Properties.Settings.Default.D_radioButtonCAM_Near = radioButtonCAM_Near.Checked;
            Properties.Settings.Default.D_radioButtonCAM_Cir = radioButtonCAM_Cir.Checked;
            Properties.Settings.Default.D_textBoxCAM_Cir = this.textBoxCAM_Cir.Text;
            // Only the G41 and First states are stored. Load derives G42 and Second from them.
            Properties.Settings.Default.D_radioButtonG41 = radioButtonG41.Checked;
            Properties.Settings.Default.D_radioButtonFirst = radioButtonFirst.Checked;
            Properties.Settings.Default.D_radioButtonOri = radioButtonOri.Checked;
            Properties.Settings.Default.D_radioButtonFr = radioButtonFr.Checked;
            Properties.Settings.Default.D_radioButtonCSm = radioButtonCSm.Checked;
            Properties.Settings.Default.D_checkBoxReturn = checkBoxReturn.Checked;
            Properties.Settings.Default.D_TextAlignMode = comboBoxAlign.SelectedIndex;
            Properties.Settings.Default.D_F1tTextW = this.F1tTextW.Text;
            Properties.Settings.Default.D_F1tTextA = this.F1tTextA.Text;
            Properties.Settings.Default.D_TextAlignMode = comboBoxAlign.SelectedIndex;
            Properties.Settings.Default.D_checkBoxTR = checkBoxTR.Checked;
            Properties.Settings.Default.D_F1tTextHB = this.F1tTextHB.Text;
            Properties.Settings.Default.D_F1tTextS = this.F1tTextS.Text;
            Properties.Settings.Default.D_F1tTextH = this.F1tTextH.Text;
            Properties.Settings.Default.D_F1textAL = this.F1textAL.Text;

            Properties.Settings.Default.D_checkBoxNTouch = this.checkBoxNTouch.Checked;
            Properties.Settings.Default.D_textBoxNTouchAf = textBoxNTouchAf.Text;
            Properties.Settings.Default.D_textBoxCAM_DwM5 = textBoxCAM_DwM5.Text;
            Properties.Settings.Default.D_checkBoxE_Cr = this.checkBoxE_Cr.Checked;
            Properties.Settings.Default.D_checkBoxDxfClean = this.checkBoxDxfClean.Checked;
            Properties.Settings.Default.D_textBoxJog = this.textBoxJog.Text;
            Properties.Settings.Default.D_RetractX = F1tMovRX.Text;
            Properties.Settings.Default.D_RetractY = F1tMovRY.Text;
            // This one Save also writes the bounds that FormClosing stored, because FormClosing
            // runs before FormClosed.
            Properties.Settings.Default.Save();
        }


        private void GlControl1_Load(object sender, EventArgs e)
        {
            // The control is cleared to black whenever a frame is drawn.
            GL.ClearColor(Color.Black);
        }
        private void GlControl1_Resize(object sender, EventArgs e)
        {
            // The viewport follows the control's size, while the projection stays a fixed -1 to 1
            // box on every axis. This handler does not account for the aspect ratio or zoom.
            GL.Viewport(0, 0, glControl1.Width, glControl1.Height);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Ortho(-1, 1, -1, 1, -1, 1);
        }

        private void GlControl1_Paint(object sender, PaintEventArgs e)
        {
            // Only the first Paint draws, through gl_first. All later redraws come from the mouse
            // handlers calling Graphic_OpenTK_DXF.
            if (gl_first)
            {
                Graphic_OpenTK_DXF();
                gl_first = false;
            }
        }
        private void GlControl1_MouseEnter(object sender, EventArgs e)
        {
            // MouseEnt gates the start of rotation and panning and all wheel zooming. It is true
            // only while the pointer is over the control.
            MouseEnt = true;
        }

        private void GlControl1_MouseLeave(object sender, EventArgs e)
        {
            MouseEnt = false;
        }

        private void GlControl1_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseButtan_select stores the last pressed button (0 left, 1 right, 2 middle) for
            // GlControl1_DoubleClick. It is set even when the press starts no drag.
            switch (e.Button)
            {
                case MouseButtons.Left:
                    if (MouseEnt)
                    {
                        isCameraRotating = true;
                        current_Rotate = new Vector2(e.X, e.Y);
                    }
                    MouseButtan_select = 0;
                    break;

                case MouseButtons.Middle:
                    MouseButtan_select = 2;
                    // A middle press sets animationCont to the caret position in textBox1, calls
                    // TextCheng and starts F1timer. GlControl1_MouseUp stops the timer when the
                    // middle button is released.
                    animationCont = textBox1.SelectionStart; // 実行箇所
                    TextCheng();
                    F1timer.Enabled = true;
                    break;

                case MouseButtons.Right:
                    if (MouseEnt)
                    {
                        isCameraMoving = true;
                        current_Move = new Vector3(e.X, -1.0f * e.Y, 0.0f); //表示画面とY軸方向が反対なので-を付ける
                    }
                    MouseButtan_select = 1;
                    break;
            }
        }

        private void GlControl1_MouseMove(object sender, MouseEventArgs e)
        {
            if (isCameraRotating)
            {
                previous_Rotate = current_Rotate;
                current_Rotate = new Vector2(e.X, e.Y);

                Vector2 delta = (current_Rotate - previous_Rotate);
                // The drag in pixels is divided by the form's diagonal. A drag across the whole
                // diagonal gives theta 1, which is one full turn.
                delta /= (float)Math.Sqrt(Width * Width + Height * Height);

                float theta = delta.Length;
                if (theta > 0.0)
                {
                    // The quaternion has a unit axis of (dy, dx, 0) times sin(pi*theta) and w =
                    // cos(pi*theta), so it turns by 2*pi*theta. With a 1000 px diagonal, a 50 px
                    // drag to the right gives theta 0.05 and a turn of about 18 degrees about Y.
                    // The theta > 0 test avoids dividing by zero when the pointer has not moved.
                    float angle = theta * (float)Math.PI;
                    float s = (float)Math.Sin(angle) / theta;
                    Quaternion q = new Quaternion(delta.Y * s, delta.X * s, 0.0f, (float)Math.Cos(angle));
                    // Each step is multiplied onto rotate, so the orientation builds up over the
                    // drag and across drags.
                    rotate *= Matrix4.Rotate(q);

                    Graphic_OpenTK_DXF();
                }
            }

            if (isCameraMoving)
            {
                previous_Move = current_Move;
                current_Move = new Vector3(e.X, -1.0f * e.Y, 0.0f);//表示画面とY軸方向が反対なので-を付ける

                // Screen motion is mapped to model axes by the current fixed view. In view 17, X
                // and Y follow the mouse. In view 18, vertical motion moves Z. In any other view,
                // horizontal motion moves Y and vertical motion moves Z. current_Move.Z is always
                // 0, so the axis fed from it never changes. iViewG17_19 is set only by
                // double-clicks, so after free rotation the last fixed view's mapping still
                // applies.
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
                // Dividing by 100 and by zoom keeps the on-screen pan speed steady. For example, a
                // 50 px drag at zoom 2 moves delta_M by 0.25.
                delta_M += (vXYZchenge / 100.0f) / zoom;
                Graphic_OpenTK_DXF();
            }
            // The cursor readout is refreshed on every move, whether or not a drag is in progress.
            MouseToWorld(e.X, e.Y);
        }
        public void MouseToWorld(int mouseX, int mouseY)
        {
            int width = glControl1.Width;
            int height = glControl1.Height;
            float aspectRatio = (float)glControl1.AspectRatio;

            // マウス座標を正規化
            float normalizedX = (2.0f * mouseX / width) - 1.0f;
            // The pixel position is mapped to the range -1 to 1 with Y flipped. For example, x =
            // 600 on an 800 px wide control gives 0.5.
            float normalizedY = 1.0f - (2.0f * mouseY / height);

            // ビュー空間のX, Y座標（OpenGLではGL.OrthoやGL.Perspectiveの逆変換）
            float viewX = normalizedX * (2.0f / zoom) * aspectRatio;
            // Pixels are scaled to view units by 2/zoom, with the aspect ratio applied to X only.
            float viewY = normalizedY * (2.0f / zoom);
            float viewZ = 0.0f; // 平面z=0にヒットする前提

            // ビュー空間ベクトル
            Vector4 clipCoords = new Vector4(viewX, viewY, viewZ, 1.0f);
            // The view-space Z shift becomes the axis that faces the viewer after the inverse
            // rotation. In the three aligned views, that axis's label shows dashes.
            clipCoords.Z += 10.0f / zoom; // 見かけの位置差を補正

            // 現状のモデル変換の逆行列で変換
            Matrix4 invRotation = Matrix4.Invert(rotate);
            // Applying the inverse of rotate turns the view-space point back into model
            // orientation.
            Vector4 modelCoords = Vector4.Transform(clipCoords, invRotation);

            // オフセットを補完（描画でdelta_Mを加えているので、逆操作）
            modelCoords.X -= delta_M.X;
            modelCoords.Y -= delta_M.Y;
            modelCoords.Z -= delta_M.Z;
            // Multiplying by 100 reverses the /100 used whenever delta_M is set. After a fit,
            // delta_M.X is -(MaxV.x+MinV.x)/200, so the centre of an identity view reads as
            // (MaxV.x+MinV.x)/2, the middle of the drawing.
            modelCoords.X *= 100;
            modelCoords.Y *= 100;
            modelCoords.Z *= 100;

            // 平面判定
            Vector3 axis = new Vector3(rotate.M13, rotate.M23, rotate.M33); // カメラ視点方向ベクトル（ワールド）

            if (IsNear(axis, Vector3.UnitZ) || IsNear(axis, -Vector3.UnitZ))
            {
                // Z軸からの視点（X-Y平面）
                labelCursorPositionX.Text = string.Format("X:{0:+0000.000;-0000.000; 0000.000}", modelCoords.X);
                labelCursorPositionY.Text = string.Format("Y:{0:+0000.000;-0000.000; 0000.000}", modelCoords.Y);
                labelCursorPositionZ.Text = string.Format("Z: -------  ");
            }
            else if (IsNear(axis, Vector3.UnitY) || IsNear(axis, -Vector3.UnitY))
            {
                // Y軸からの視点（X-Z平面）
                labelCursorPositionX.Text = string.Format("X:{0:+0000.000;-0000.000; 0000.000}", modelCoords.X);
                labelCursorPositionY.Text = string.Format("Y: -------  ");
                labelCursorPositionZ.Text = string.Format("Z:{0:+0000.000;-0000.000; 0000.000}", modelCoords.Z);
            }
            else if (IsNear(axis, Vector3.UnitX) || IsNear(axis, -Vector3.UnitX))
            {
                // X軸からの視点（Y-Z平面）
                labelCursorPositionX.Text = string.Format("X: -------  ");
                labelCursorPositionY.Text = string.Format("Y:{0:+0000.000;-0000.000; 0000.000}", modelCoords.Y);
                labelCursorPositionZ.Text = string.Format("Z:{0:+0000.000;-0000.000; 0000.000}", modelCoords.Z);
            }
            else
            {
                // その他の任意の視点（全部非表示）
                labelCursorPositionX.Text = string.Format("X: -------  ");
                labelCursorPositionY.Text = string.Format("Y: -------  ");
                labelCursorPositionZ.Text = string.Format("Z: -------  ");
            }
        }
        //===================================================================
        // Vector3の各成分をある閾値（数度）以内で等しいかを判定
        //===================================================================
        private bool IsNear(Vector3 a, Vector3 b)
        {
            // Both vectors are normalized so their dot product is the cosine of the angle between
            // them. The test passes for angles up to 3 degrees, which is a dot of about 0.99863 or
            // more. For example, a 2 degree offset counts as near and 5 degrees does not.
            float thresholdDegree = 3;
            a = a.Normalized();
            b = b.Normalized();
            // 内積
            float dot = Vector3.Dot(a, b);
            // 誤差で＞1や＜-1になる場合も防止
            dot = Math.Max(-1, Math.Min(1, dot));
            // 角度（度数法）
            float angle = (float)(Math.Acos(dot) * (180.0 / Math.PI));

            return angle <= thresholdDegree;
        }
        private void GlControl1_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing a button ends only the drag or timer that button started.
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

        private void GlControl1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (MouseEnt)
            {
                // Each wheel event changes zoom by 0.5, whatever the size of e.Delta.
                if (e.Delta > 0)
                {
                    zoom += 0.5f;
                }
                else
                {
                    zoom -= 0.5f;
                }
                // zoom is clamped between 0.11 and 100. For example, 0.5 minus 0.5 becomes 0.11
                // instead of 0, which keeps the divisions by zoom in panning and MouseToWorld
                // finite. wheelPrevious is stored but not read in this handler.
                if (zoom > 100f) zoom = 100;
                if (zoom< 0.11f)zoom = 0.11f;
                wheelPrevious = e.Delta;
                Graphic_OpenTK_DXF();
            }
        }

        private void GlControl1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicks branch on the last pressed button and then on ShfitButton,
            // ContrlButton and AltButton, tested in that order, so Shift wins when several are
            // held. A left double-click resets the pan and sets a fixed orientation. A right
            // double-click fits the MaxV/MinV extents. A middle button (2) matches no branch.
            if (MouseButtan_select == 0 && ShfitButton)
            {
                iViewG17_19 = 18;
                current_Rotate = Vector2.Zero;
                previous_Rotate = Vector2.Zero;
                current_Move = Vector3.Zero;
                previous_Move = Vector3.Zero;
                delta_M = Vector3.Zero;
                // The Shift view turns -pi/2 radians about X and sets view 18, which the pan
                // mapping uses to move Z vertically. zoom is left unchanged.
                rotate = Matrix4.CreateRotationX(-1.5707963f);
                Graphic_OpenTK_DXF();
            }
            else if (MouseButtan_select == 1 && ShfitButton)
            {
                iViewG17_19 = 18;
                // The fit takes zoom from the largest extent, with ties going to X, then Y. For
                // example, extents of 200, 100 and 10 give zoom 2. delta_M is minus the box centre
                // divided by 100, so X from 20 to 220 gives -1.2.
                float delta_X = (float)Math.Abs(MaxV.x - MinV.x);
                float delta_Y = (float)Math.Abs(MaxV.y - MinV.y);
                float delta_Z = (float)Math.Abs(MaxV.z - MinV.z);
                if (delta_X != 0.0 || delta_Y != 0.0 || delta_Z != 0.0)
                {
                    if (delta_X >= delta_Y && delta_X >= delta_Z) zoom = 400.0f / delta_X;
                    else if (delta_Y >= delta_X && delta_Y >= delta_Z) zoom = 400.0f / delta_Y;
                    else if (delta_Z >= delta_X && delta_Z >= delta_Y) zoom = 400.0f / delta_Z;
                    delta_M = new Vector3(((MaxV.x + MinV.x) * -1) * 0.5f / 100.0f, ((MaxV.y + MinV.y) * -1) * 0.5f / 100.0f, ((MaxV.z + MinV.z) * -1) * 0.5f / 100.0f);
                    rotate = Matrix4.CreateRotationX(-1.5707963f);
                    Graphic_OpenTK_DXF();
                }
                else
                {
                    // When all three extents are zero, no fit is made. form3.F3CB_MaxMin is
                    // checked instead.
                    form3.F3CB_MaxMin.Checked = true;
                }
            }
            else if (MouseButtan_select == 0 && ContrlButton)
            {
                iViewG17_19 = 19;
                current_Rotate = Vector2.Zero;
                previous_Rotate = Vector2.Zero;
                current_Move = Vector3.Zero;
                previous_Move = Vector3.Zero;
                delta_M = Vector3.Zero;
                // The Ctrl view turns 4.712389 radians about X, then the same about Y, and sets
                // view 19.
                rotate = Matrix4.CreateRotationX(4.712389f) * Matrix4.CreateRotationY(4.712389f);
                Graphic_OpenTK_DXF();
            }
            else if (MouseButtan_select == 1 && ContrlButton)
            {
                iViewG17_19 = 19;
                // This is the same fit as the Shift case, applied with the Ctrl view's
                // orientation.
                float delta_X = (float)Math.Abs(MaxV.x - MinV.x);
                float delta_Y = (float)Math.Abs(MaxV.y - MinV.y);
                float delta_Z = (float)Math.Abs(MaxV.z - MinV.z);
                if (delta_X != 0.0 || delta_Y != 0.0 || delta_Z != 0.0)
                {
                    if (delta_X >= delta_Y && delta_X >= delta_Z) zoom = 400.0f / delta_X;
                    else if (delta_Y >= delta_X && delta_Y >= delta_Z) zoom = 400.0f / delta_Y;
                    else if (delta_Z >= delta_X && delta_Z >= delta_Y) zoom = 400.0f / delta_Z;
                    delta_M = new Vector3(((MaxV.x + MinV.x) * -1) * 0.5f / 100.0f, ((MaxV.y + MinV.y) * -1) * 0.5f / 100.0f, ((MaxV.z + MinV.z) * -1) * 0.5f / 100.0f);
                    rotate = Matrix4.CreateRotationX(4.712389f) * Matrix4.CreateRotationY(4.712389f);
                    Graphic_OpenTK_DXF();
                }
                else
                {
                    form3.F3CB_MaxMin.Checked = true;
                }
            }
            else if (MouseButtan_select == 0 && AltButton)
            {
                iViewG17_19 = 17;
                current_Rotate = Vector2.Zero;
                previous_Rotate = Vector2.Zero;
                current_Move = Vector3.Zero;
                previous_Move = Vector3.Zero;
                delta_M = Vector3.Zero;
                //------------
                Vector2 delta = new Vector2(-100, -100);
                delta /= (float)Math.Sqrt(Width * Width + Height * Height);

                float angle = delta.Length * (float)Math.PI;
                float s = (float)Math.Sin(angle) / delta.Length;
                Quaternion q = new Quaternion(delta.Y * s, delta.X * s, 0.0f, (float)Math.Cos(angle));
                rotate = Matrix4.Rotate(q);
                Graphic_OpenTK_DXF();
            }
            else if (MouseButtan_select == 1 && AltButton)
            {
                iViewG17_19 = 17;
                float delta_X = (float)Math.Abs(MaxV.x - MinV.x);
                float delta_Y = (float)Math.Abs(MaxV.y - MinV.y);
                float delta_Z = (float)Math.Abs(MaxV.z - MinV.z);
                if (delta_X != 0.0 || delta_Y != 0.0 || delta_Z != 0.0)
                {
                    if (delta_X >= delta_Y && delta_X >= delta_Z) zoom = 400.0f / delta_X;
                    else if (delta_Y >= delta_X && delta_Y >= delta_Z) zoom = 400.0f / delta_Y;
                    else if (delta_Z >= delta_X && delta_Z >= delta_Y) zoom = 400.0f / delta_Z;
                    delta_M = new Vector3(((MaxV.x + MinV.x) * -1) * 0.5f / 100.0f, ((MaxV.y + MinV.y) * -1) * 0.5f / 100.0f, ((MaxV.z + MinV.z) * -1) * 0.5f / 100.0f);
                    // The fitted Alt view rebuilds the same tilt from the form's current size.
                    Vector2 delta = new Vector2(-100, -100);
                    delta /= (float)Math.Sqrt(Width * Width + Height * Height);

                    float angle = delta.Length * (float)Math.PI;
                    float s = (float)Math.Sin(angle) / delta.Length;
                    Quaternion q = new Quaternion(delta.Y * s, delta.X * s, 0.0f, (float)Math.Cos(angle));
                    rotate = Matrix4.Rotate(q);
                    Graphic_OpenTK_DXF();
                }
                else
                {
                    form3.F3CB_MaxMin.Checked = true;
                }
            }
            else if (MouseButtan_select == 0)
            {
                // A plain left double-click restores the identity orientation, view 17, where
                // MouseToWorld shows X and Y.
                iViewG17_19 = 17;
                current_Rotate = Vector2.Zero;
                previous_Rotate = Vector2.Zero;
                current_Move = Vector3.Zero;
                previous_Move = Vector3.Zero;
                delta_M = Vector3.Zero;
                rotate = Matrix4.Identity;
                Graphic_OpenTK_DXF();
            }
            else if (MouseButtan_select == 1)
            {
                // A plain right double-click fits the extents with the identity orientation.
                iViewG17_19 = 17;
                float delta_X = (float)Math.Abs(MaxV.x - MinV.x);
                float delta_Y = (float)Math.Abs(MaxV.y - MinV.y);
                float delta_Z = (float)Math.Abs(MaxV.z - MinV.z);
                if (delta_X != 0.0 || delta_Y != 0.0 || delta_Z != 0.0)
                {
                    if (delta_X >= delta_Y && delta_X >= delta_Z) zoom = 400.0f / delta_X;
                    else if (delta_Y >= delta_X && delta_Y >= delta_Z) zoom = 400.0f / delta_Y;
                    else if (delta_Z >= delta_X && delta_Z >= delta_Y) zoom = 400.0f / delta_Z;
                    delta_M = new Vector3(((MaxV.x + MinV.x) * -1) * 0.5f / 100.0f, ((MaxV.y + MinV.y) * -1) * 0.5f / 100.0f, ((MaxV.z + MinV.z) * -1) * 0.5f / 100.0f);
                    rotate = Matrix4.Identity;
                    Graphic_OpenTK_DXF();
                }
                else
                {
                    form3.F3CB_MaxMin.Checked = true;
                }
            }
        }
    }
}
