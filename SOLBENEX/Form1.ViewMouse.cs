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
            float aspectRatio = glControl1.AspectRatio;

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
            Vector4 viewCoords = new Vector4(viewX, viewY, viewZ, 1.0f);
            // The view-space Z shift becomes the axis that faces the viewer after the inverse
            // rotation. In the three aligned views, that axis's label shows dashes.
            viewCoords.Z += 10.0f / zoom; // 見かけの位置差を補正

            // 現状のモデル変換の逆行列で変換
            Matrix4 invRotation = Matrix4.Invert(rotate);
            // Applying the inverse of rotate turns the view-space point back into model
            // orientation.
            Vector4 modelCoords = Vector4.Transform(viewCoords, invRotation);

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

    }
}
