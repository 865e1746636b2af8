/*
 * Sets the 3D view to a preset orientation when the GL control is double-clicked.
 * MouseButtan_select chooses between a reset view (0) and a fit-to-extents view (1). Whether
 * Shift, Ctrl or Alt is held chooses the rotate matrix and the iViewG17_19 value. Reset paths
 * clear the rotate and move accumulators and delta_M. Fit paths set zoom and delta_M from the
 * MinV/MaxV extents instead. Every path that changes the view ends with Graphic_OpenTK_DXF, so the
 * redraw always sees the new rotate, zoom and offset.
 */
using System;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Windows.Forms;
using OpenTK.Input;
using System.Media;
using System.Numerics;
using Vector2 = OpenTK.Vector2;
using Vector3 = OpenTK.Vector3;
using Vector4 = OpenTK.Vector4;
using Quaternion = OpenTK.Quaternion;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        private void GlControl1_DoubleClick(object sender, EventArgs e)  
        {
            // The modifiers are tested in order: Shift, then Ctrl, then Alt. With Shift and Ctrl
            // both held, the Shift view wins. The last two branches run only when none of the
            // three flags is set.
            if (MouseButtan_select == 0 && ShfitButton)  // 左鍵續視圖(xy平面視圖)
            {
                iViewG17_19 = 18;
                // Zeroing both the current and previous rotate and move values, and delta_M, makes
                // the view start from the bare preset rotation with no leftover offset.
                current_Rotate = Vector2.Zero;
                previous_Rotate = Vector2.Zero;
                current_Move = Vector3.Zero;
                previous_Move = Vector3.Zero;
                delta_M = Vector3.Zero;

                // This is a quarter turn (−90°) about X, giving the view that iViewG17_19 = 18
                // pairs with.
                rotate = Matrix4.CreateRotationX(-0.5f * (float)Math.PI);
                Graphic_OpenTK_DXF();
            }
            else if (MouseButtan_select == 1 && ShfitButton) // 右鍵續視圖(置中)
            {
                iViewG17_19 = 18;
                float maxX = Math.Abs(MaxV.x - MinV.x); // 取絕對值
                float maxY = Math.Abs(MaxV.y - MinV.y);
                float maxZ = Math.Abs(MaxV.z - MinV.z);
                // By De Morgan this is true unless all three spans are zero. Only an empty or
                // single-point extent skips the redraw, and that case checks F3CB_MaxMin on form3
                // instead.
                if (!(maxX == 0 && maxY == 0) || !(maxZ == 0))
                {
                    // Zoom is 400 divided by the largest span. For spans 200, 50 and 10 the zoom
                    // is 2. On a tie, the first matching axis wins. At least one span is nonzero,
                    // so this never divides by zero.
                    if (maxX >= maxY && maxX >= maxZ) zoom = 400 / maxX;
                    else if (maxY >= maxX && maxY >= maxZ) zoom = 400 / maxY;
                    else if (maxZ >= maxX && maxZ >= maxY) zoom = 400 / maxZ;
                    // The offset is −0.01 times the extent centre on each axis. For x from 0 to
                    // 200 the centre is 100, so delta_M.x is −1.
                    delta_M = new Vector3((MaxV.x + MinV.x) * -0.005f, (MaxV.y + MinV.y) * -0.005f, (MaxV.z + MinV.z) * -0.005f);

                    rotate = Matrix4.CreateRotationX(-0.5f * (float)Math.PI);

                    Graphic_OpenTK_DXF();
                }
                else form3.F3CB_MaxMin.Checked = true; // 預設置中
            }
            else if (MouseButtan_select == 0 && ContrlButton)
            {
                iViewG17_19 = 19;
                current_Rotate = Vector2.Zero;
                previous_Rotate = Vector2.Zero;
                current_Move = Vector3.Zero;
                previous_Move = Vector3.Zero;
                delta_M = Vector3.Zero;
                // In OpenTK's row-vector convention the X rotation (270°) is applied first, then
                // the Y rotation (270°).
                rotate = Matrix4.CreateRotationX(1.5f * (float)Math.PI) * Matrix4.CreateRotationY(1.5f * (float)Math.PI);
                Graphic_OpenTK_DXF();
            }
            else if (MouseButtan_select == 1 && ContrlButton) // 右鍵續視圖(置中)
            {
                iViewG17_19 = 19;
                float maxX = Math.Abs(MaxV.x - MinV.x); // 取絕對值
                float maxY = Math.Abs(MaxV.y - MinV.y);
                float maxZ = Math.Abs(MaxV.z - MinV.z);
                if (!(maxX == 0 && maxY == 0) || !(maxZ == 0))
                {
                    if (maxX >= maxY && maxX >= maxZ) zoom = 400 / maxX;
                    else if (maxY >= maxX && maxY >= maxZ) zoom = 400 / maxY;
                    else if (maxZ >= maxX && maxZ >= maxY) zoom = 400 / maxZ;
                    delta_M = new Vector3((MaxV.x + MinV.x) * -0.005f, (MaxV.y + MinV.y) * -0.005f, (MaxV.z + MinV.z) * -0.005f);
                    rotate = Matrix4.CreateRotationX(1.5f * (float)Math.PI) * Matrix4.CreateRotationY(1.5f * (float)Math.PI);

                    Graphic_OpenTK_DXF();
                }
                else form3.F3CB_MaxMin.Checked = true; // 預設置中
            }
            else if (MouseButtan_select == 0 && AltButton)  // 左鍵續視圖(Iso視圖)
            {
                iViewG17_19 = 17;
                current_Rotate = Vector2.Zero;
                previous_Rotate = Vector2.Zero;
                current_Move = Vector3.Zero;
                previous_Move = Vector3.Zero;
                delta_M = Vector3.Zero;

                Vector2 vecout = new Vector2(-100, -100);
                // The offset is normalised by the form's diagonal. On an 800×600 form the diagonal
                // is 1000, so the length becomes about 0.1414.
                vecout /= (float)Math.Sqrt(this.Width * this.Width + this.Height * this.Height);
                float phi = (float)Math.Sin(vecout.Length * (float)Math.PI) / vecout.Length;

                // x and y are swapped, so the offset's x becomes the y-axis component. Because the
                // axis part has size sin(Lπ) and w is cos(Lπ), the quaternion is a unit quaternion
                // turning 2Lπ. In the 800×600 example that is about 51°, so the tilt depends on
                // window size.
                Quaternion buffer = new Quaternion(vecout.Y * phi, vecout.X * phi, 0,
                            (float)Math.Cos(vecout.Length * (float)Math.PI));

                rotate = Matrix4.Rotate(buffer);

                Graphic_OpenTK_DXF();
            }
            else if (MouseButtan_select == 1 && AltButton) // 右鍵續視圖(置中)
            {
                iViewG17_19 = 17;
                float maxX = Math.Abs(MaxV.x - MinV.x); // 取絕對值
                float maxY = Math.Abs(MaxV.y - MinV.y);
                float maxZ = Math.Abs(MaxV.z - MinV.z);
                if (!(maxX == 0 && maxY == 0) || !(maxZ == 0))
                {
                    if (maxX >= maxY && maxX >= maxZ) zoom = 400 / maxX;
                    else if (maxY >= maxX && maxY >= maxZ) zoom = 400 / maxY;
                    else if (maxZ >= maxX && maxZ >= maxY) zoom = 400 / maxZ;
                    delta_M = new Vector3((MaxV.x + MinV.x) * -0.005f, (MaxV.y + MinV.y) * -0.005f, (MaxV.z + MinV.z) * -0.005f);

                    // This uses the same window-dependent tilt as the Alt reset view.
                    Vector2 vecout = new Vector2(-100, -100);
                    vecout /= (float)Math.Sqrt(this.Width * this.Width + this.Height * this.Height);
                    float phi = (float)Math.Sin(vecout.Length * (float)Math.PI) / vecout.Length;

                    Quaternion buffer = new Quaternion(vecout.Y * phi, vecout.X * phi, 0,
                                (float)Math.Cos(vecout.Length * (float)Math.PI));

                    rotate = Matrix4.Rotate(buffer);
                    Graphic_OpenTK_DXF();
                }
                else form3.F3CB_MaxMin.Checked = true; // 預設置中
            }
            else if (MouseButtan_select == 0) // zx平面試圖
            {
                iViewG17_19 = 17;
                current_Rotate = Vector2.Zero;
                previous_Rotate = Vector2.Zero;
                current_Move = Vector3.Zero;
                previous_Move = Vector3.Zero;
                delta_M = Vector3.Zero;

                rotate = Matrix4.Identity; //@"Z上視圖
                Graphic_OpenTK_DXF();
            }
            else if (MouseButtan_select == 1) // 右鍵續視圖(置中)
            {
                iViewG17_19 = 17;
                float maxX = Math.Abs(MaxV.x - MinV.x); // 取絕對值
                float maxY = Math.Abs(MaxV.y - MinV.y);
                float maxZ = Math.Abs(MaxV.z - MinV.z);
                if (!(maxX == 0 && maxY == 0) || !(maxZ == 0))
                {
                    if (maxX >= maxY && maxX >= maxZ) zoom = 400 / maxX;
                    else if (maxY >= maxX && maxY >= maxZ) zoom = 400 / maxY;
                    else if (maxZ >= maxX && maxZ >= maxY) zoom = 400 / maxZ;
                    delta_M = new Vector3((MaxV.x + MinV.x) * -0.005f, (MaxV.y + MinV.y) * -0.005f, (MaxV.z + MinV.z) * -0.005f);
                    // The identity matrix leaves the drawing in its own axes, matching the plain
                    // reset view.
                    rotate = Matrix4.Identity;

                    Graphic_OpenTK_DXF();
                }
                else form3.F3CB_MaxMin.Checked = true; // 預設置中
            }
        }
    }
}
