/*
 * Draws the viewer (glControl1): the projection shows 2/zoom units above and below the centre,
 * the view is the 0.01-scaled drawing moved by delta_M and turned by rotate (MouseToWorld reverses
 * the same). On it: the loaded DXF drawing, the generated gear or text outline (dxfAText), the
 * offset path (LdxfOffset) and the analysed NC tool path, the line at index_Now highlighted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// ビューワタブの glControl1 に描画
        /// </summary>
        private void Graphic_OpenTK_DXF()
        {
            glControl1.MakeCurrent();
            GL.Viewport(0, 0, glControl1.Width, glControl1.Height);
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

            //投影: 縦 ±2/zoom、横はアスペクト比倍
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Ortho(-2.0 / zoom * glControl1.AspectRatio, 2.0 / zoom * glControl1.AspectRatio, -2.0 / zoom, 2.0 / zoom, -1000, 1000);
            //視点: delta_M 移動 → rotate 回転 (座標は描画時に 0.01 倍)
            Matrix4 view = Matrix4.CreateTranslation(delta_M) * rotate;
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref view);

            //読み込んだ DXF (ピンクを先に)
            if (sDXFfileName != "" && fileKind == 2)
            {
                if (iViewG17_19 == 18) DxfOpenPinkG18(sDXFfileName);
                else if (iViewG17_19 == 19) DxfOpenPinkG19(sDXFfileName);
                else DxfOpenPinkG17(sDXFfileName);
                DxfFileOpen(sDXFfileName);
            }

            GL.LineWidth(1f);
            GL.Begin(BeginMode.Lines);
            //歯車、文字のアウトライン
            GL.Color3(0.9, 0.5, 0.9);
            foreach (var l in dxfAText.Entities.Lines)
                Segment(new Vector3((float)l.StartPoint.X, (float)l.StartPoint.Y, 0), new Vector3((float)l.EndPoint.X, (float)l.EndPoint.Y, 0));
            foreach (var a in dxfAText.Entities.Arcs)
                ArcSegments((float)a.Center.X, (float)a.Center.Y, (float)a.Radius, (float)(a.StartAngle * Math.PI / 180), (float)((a.EndAngle - a.StartAngle + 360) % 360 * Math.PI / 180));
            foreach (var c in dxfAText.Entities.Circles)
                ArcSegments((float)c.Center.X, (float)c.Center.Y, (float)c.Radius, 0, 2 * (float)Math.PI);

            //オフセット経路 (lac 0 直線, 1 切断直線, 2 CW 円弧, 3 CCW 円弧, 4 円)
            foreach (DXFdata d in LdxfOffset)
            {
                if (d.lac == 0) GL.Color3(0.4, 0.4, 0.4); else GL.Color3(0.0, 0.8, 0.0);
                if (d.lac <= 1) Segment(new Vector3(d.sx, d.sy, 0), new Vector3(d.ex, d.ey, 0));
                else if (d.lac == 4) ArcSegments(d.cx, d.cy, d.r, 0, 2 * (float)Math.PI);
                else
                {
                    float a0 = (float)Math.Atan2(d.sy - d.cy, d.sx - d.cx), sweep = (float)Math.Atan2(d.ey - d.cy, d.ex - d.cx) - a0;
                    if (d.lac == 3 && sweep <= 0) sweep += 2 * (float)Math.PI;
                    if (d.lac == 2 && sweep >= 0) sweep -= 2 * (float)Math.PI;
                    ArcSegments(d.cx, d.cy, (float)Math.Sqrt((d.sx - d.cx) * (d.sx - d.cx) + (d.sy - d.cy) * (d.sy - d.cy)), a0, sweep);
                }
            }

            //NC の工具経路 (早送り 黄, 切削 シアン)
            lock (NCpFanuc.Path)
            {
                foreach (NcMove m in NCpFanuc.Path)
                {
                    if (m.type == 0) GL.Color3(0.8, 0.8, 0.0); else GL.Color3(0.0, 1.0, 1.0);
                    List<Vector3> pts = m.Points();
                    for (int i = 1; i < pts.Count; i++) Segment(pts[i - 1], pts[i]);
                }
                GL.End();
                //index_Now の行を強調
                GL.LineWidth(3f);
                GL.Begin(BeginMode.Lines);
                GL.Color3(1.0, 0.3, 0.0);
                foreach (NcMove m in NCpFanuc.Path)
                {
                    if (m.line != index_Now) continue;
                    List<Vector3> pts = m.Points();
                    for (int i = 1; i < pts.Count; i++) Segment(pts[i - 1], pts[i]);
                }
            }
            GL.End();
            GL.LineWidth(1f);

            F2labelMagentaXYZmax.Text = string.Format("Max X:{0:0.000} Y:{1:0.000} Z:{2:0.000}", MaxV.x, MaxV.y, MaxV.z);
            F2labelMagentaXYZmin.Text = string.Format("Min X:{0:0.000} Y:{1:0.000} Z:{2:0.000}", MinV.x, MinV.y, MinV.z);
            glControl1.SwapBuffers();
        }

        //線分 1 本 (GL.Begin(Lines) の中で、座標は 0.01 倍)
        private static void Segment(Vector3 a, Vector3 b)
        {
            GL.Vertex3(a * 0.01f);
            GL.Vertex3(b * 0.01f);
        }

        //XY 平面の円弧を 10 度刻みで (sweep: 正 CCW, 負 CW)
        private static void ArcSegments(float cx, float cy, float r, float a0, float sweep)
        {
            int n = Math.Max(1, (int)Math.Ceiling(Math.Abs(sweep) / (Math.PI / 18)));
            for (int i = 0; i < n; i++)
                Segment(new Vector3(cx + r * (float)Math.Cos(a0 + sweep * i / n), cy + r * (float)Math.Sin(a0 + sweep * i / n), 0),
                        new Vector3(cx + r * (float)Math.Cos(a0 + sweep * (i + 1) / n), cy + r * (float)Math.Sin(a0 + sweep * (i + 1) / n), 0));
        }
    }
}
