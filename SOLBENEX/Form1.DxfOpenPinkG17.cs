/*
 * Loads a DXF file through netDxf and emits its lines, arcs, circles, 2D polyline segments,
 * ellipses and splines as pink vertex pairs inside one OpenGL Lines batch. If loading fails with a
 * version-unsupported message, the document returned by DxfTextChange is used instead. Any other
 * load error shows a message box and returns before any GL call. Each entity type is turned into
 * straight chords in its own loop, and the loops share the scratch coordinates l_tmpX1 to l_tmpY2.
 * Points are snapped to 0 when within 0.000001 of zero, the DxfX, DxfY and DxfZ settings are
 * added, and the sum is multiplied by 0.01. The caller must have a current GL context where
 * immediate-mode drawing is allowed, since this method issues GL.Begin and GL.End itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SOLBENEX.Properties;
using OpenTK.Graphics.OpenGL;
using netDxf;
using netDxf.Entities;

namespace SOLBENEX
{
    /// ///////////////////////////////////////////////////////////////////////////////////
    /// フォームメイン部
    /// ///////////////////////////////////////////////////////////////////////////////////

    public partial class Form1 : Form
    {
        /// <summary>
        ///     <para>GRBL_G17ピンクを先に描画」する前提で作成</para>
        /// </summary>
        public void DxfOpenPinkG17(string sFileName)
        {
            netDxf.DxfDocument Dxf;

            // Load is tried first. The exception filter sends only exceptions whose message
            // contains the version-unsupported text to the DxfTextChange fallback, so every other
            // load failure reaches the message-box branch. An exception thrown by DxfTextChange
            // itself is not handled by the following catch clause and leaves this method.
            try
            {
                Dxf = netDxf.DxfDocument.Load(sFileName);

            }
            catch (Exception ex1) when (ex1.Message.Contains("DXF file version not supported"))
            {
                Dxf = DxfTextChange(sFileName);

            }
            catch (Exception ex2)
            {
                // Any other load failure ends the method here, before GL state is touched, so
                // nothing is drawn and the line width and color stay as they were.
                MessageBox.Show($"DXF形式のファイルを読込む際にエラーが発生しました:\n{ex2.Message}", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // This is the pi used to convert every sampled arc angle from degrees to radians
            // below. The step between samples is the separate constant 0.1745329, which is 10° in
            // radians.
            const float l_m_Pi = 3.14159f;

            // These scratch endpoints are shared by all entity loops and overwritten for each
            // segment; every loop assigns them before it draws with them.
            float l_tmpX1 = 0;
            float l_tmpY1 = 0;
            float l_tmpX2 = 0;
            float l_tmpY2 = 0;
            // k1 is the number of whole 10° steps in an arc's sweep, and sig1 counts those steps
            // and is read again after its loop has ended.
            int sig1;
            int k1;

            // These are never reassigned, so every vertex gets Z = DxfZ × 0.01 and the entities'
            // own Z values are ignored.
            float l_tmpZ1 = 0;
            float l_tmpZ2 = 0;

            // These are user offsets in drawing units, added to each coordinate before the 0.01
            // scale. For example, a point (100, 50) with DxfX = 10 and DxfY = 0 is drawn at (1.1,
            // 0.5).
            float DxfX = Settings.Default.D_DxfX;
            float DxfY = Settings.Default.D_DxfY;
            float DxfZ = Settings.Default.D_DxfZ;

            // LineWidth has to be set outside Begin/End. The color set here applies to every
            // vertex of the batch and stays current after return until other code changes it.
            GL.LineWidth(1);
            GL.Color3(0.9, 0.5, 0.9);      //ピンクに変更して描画を促す
            // In Lines mode every two vertices form one independent segment, so each branch below
            // emits vertices strictly in pairs; one unpaired vertex would shift every later
            // segment.
            GL.Begin(BeginMode.Lines);

            //直線部分
            foreach (Line l_line in Dxf.Entities.Lines)
            {
                //NET7処理時浮動小数点演算に於ける許容誤差を実施 -0.000001 > x > 0.000001 以内は 0とする 0.000001はDxf座標書込み時に.xx以下を省略して1μ単位に変換しているのに合わせた
                l_tmpX1 = (Math.Abs((float)l_line.StartPoint.X) <= 0.000001f) ? (0) : ((float)l_line.StartPoint.X);
                l_tmpY1 = (Math.Abs((float)l_line.StartPoint.Y) <= 0.000001f) ? (0) : ((float)l_line.StartPoint.Y);

                l_tmpX2 = (Math.Abs((float)l_line.EndPoint.X) <= 0.000001f) ? (0) : ((float)l_line.EndPoint.X);
                l_tmpY2 = (Math.Abs((float)l_line.EndPoint.Y) <= 0.000001f) ? (0) : ((float)l_line.EndPoint.Y);

                // Only the line's X and Y are used; both ends share the Z taken from DxfZ.
                GL.Vertex3((l_tmpX1 + DxfX) * 0.01f, (l_tmpY1 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                GL.Vertex3((l_tmpX2 + DxfX) * 0.01f, (l_tmpY2 + DxfY) * 0.01f, (l_tmpZ2 + DxfZ) * 0.01f);

            }

            //円弧部
            foreach (Arc l_arc in Dxf.Entities.Arcs)
            {
                // Radius and angles pass through the same near-zero snap as the coordinates.
                // StartAngle and EndAngle are in degrees, and a DXF arc runs counterclockwise from
                // start to end.
                float l_tmpX3 = (Math.Abs((float)l_arc.Center.X) <= 0.000001f) ? (0) : ((float)l_arc.Center.X);
                float l_tmpY3 = (Math.Abs((float)l_arc.Center.Y) <= 0.000001f) ? (0) : ((float)l_arc.Center.Y);
                float l_tmpR1 = (Math.Abs((float)l_arc.Radius) <= 0.000001f) ? (0) : ((float)l_arc.Radius);
                float l_tmpStaAng = (Math.Abs((float)l_arc.StartAngle) <= 0.000001f) ? (0) : ((float)l_arc.StartAngle);
                float l_tmpEndAng = (Math.Abs((float)l_arc.EndAngle) <= 0.000001f) ? (0) : ((float)l_arc.EndAngle);



                l_tmpX1 = l_tmpX3 + l_tmpR1 * (float)Math.Cos(l_tmpStaAng * Math.PI / 180.0);
                l_tmpY1 = l_tmpY3 + l_tmpR1 * (float)Math.Sin(l_tmpStaAng * Math.PI / 180.0);

                l_tmpX2 = l_tmpX3 + l_tmpR1 * (float)Math.Cos(l_tmpEndAng * Math.PI / 180.0);
                l_tmpY2 = l_tmpY3 + l_tmpR1 * (float)Math.Sin(l_tmpEndAng * Math.PI / 180.0);


                //念のため -0.000001 > x > 0.000001を 0に補正
                l_tmpX1 = (Math.Abs(l_tmpX1) <= 0.000001f) ? (0) : (l_tmpX1);
                l_tmpY1 = (Math.Abs(l_tmpY1) <= 0.000001f) ? (0) : (l_tmpY1);

                l_tmpX2 = (Math.Abs(l_tmpX2) <= 0.000001f) ? (0) : (l_tmpX2);
                l_tmpY2 = (Math.Abs(l_tmpY2) <= 0.000001f) ? (0) : (l_tmpY2);



                //左回転部分
                if (l_tmpStaAng < l_tmpEndAng)
                {
                    // k1 is the sweep in whole 10° steps, truncated; for example, start 0° and end
                    // 95° give k1 = 9.
                    k1 = (int)((l_tmpEndAng - l_tmpStaAng) / 10f);

                    if (k1 != 0)
                    {
                        // The chords are start to start+10°, then each further whole 10° step,
                        // then a last chord from the last whole step to the exact end angle. With
                        // 0° to 95° that is 0-10, 10-20, …, 80-90, 90-95. When the sweep is an
                        // exact multiple of 10° the last chord has zero length.
                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpStaAng * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpStaAng * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);

                        // The loop starts at 1 because the first step was emitted above. After the
                        // loop sig1 equals k1, or it stays 1 when k1 is 1.
                        for (sig1 = 1; sig1 < k1; sig1++)
                        {
                            GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                            GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f * (float)(sig1 + 1)) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f * (float)(sig1 + 1)) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                        }

                        // sig1 is read after the loop to join the last whole step to EndAngle;
                        // with k1 = 1, for example 0° to 15°, this is the 10°-15° chord.
                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpEndAng * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpEndAng * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                    }
                    else
                    {
                        // A sweep under 10° is drawn as one chord straight from the start angle to
                        // the end angle.
                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpStaAng * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpStaAng * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpEndAng * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpEndAng * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                    }
                }
                else // 右回転した場合
                {
                    // This branch is reached when StartAngle is not below EndAngle, meaning the
                    // arc passes through 0°, so 360° is added to the sweep. Start 350° and end 20°
                    // give k1 = 3 and the chords 350-360, 360-370, 370-380, then 380° to 20°,
                    // which is the same point, so that last chord is empty. Equal start and end
                    // angles give k1 = 36, a full circle. Angles above 360° work because cos and
                    // sin are periodic.
                    k1 = (int)((360f - l_tmpStaAng + l_tmpEndAng) / 10f);

                    if (k1 != 0)
                    {
                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpStaAng * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpStaAng * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);

                        for (sig1 = 1; sig1 < k1; sig1++)
                        {
                            GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                            GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f * (float)(sig1 + 1)) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f * (float)(sig1 + 1)) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                        }

                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpStaAng * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpEndAng * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpEndAng * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                    }
                    else
                    {
                        // Only sweeps under 10° that cross 0° reach this branch; they are drawn as
                        // a single chord.
                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpStaAng * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpStaAng * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpEndAng * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpEndAng * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);

                    }
                }


            }


            //円部分
            foreach (Circle l_Circle in Dxf.Entities.Circles)
            {
                // Circles use only the center and radius and are always drawn as complete 36-chord
                // polygons.
                float l_tmpX3 = (Math.Abs((float)l_Circle.Center.X) <= 0.000001f) ? (0) : ((float)l_Circle.Center.X);
                float l_tmpY3 = (Math.Abs((float)l_Circle.Center.Y) <= 0.000001f) ? (0) : ((float)l_Circle.Center.Y);
                float l_tmpR1 = (Math.Abs((float)l_Circle.Radius) <= 0.000001f) ? (0) : ((float)l_Circle.Radius);

                l_tmpX1 = l_tmpX3 + l_tmpR1 * (float)Math.Cos(0d);
                l_tmpY1 = l_tmpY3 + l_tmpR1 * (float)Math.Sin(0d);

                // sig1 runs from 0 to 35, giving 36 chords of 10° each. The last chord ends at 36
                // × 0.1745329 rad, which is the first point to within float precision.
                for (sig1 = 0; sig1 <= 35; sig1++)
                {
                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(0.1745329f * (float)sig1) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(0.1745329f * (float)sig1) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(0.1745329f * (float)(sig1 + 1)) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(0.1745329f * (float)(sig1 + 1)) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                }
            }


            //ポリライン2D部
            foreach (netDxf.Entities.Polyline2D l_polyline2D in Dxf.Entities.Polylines2D)
            {
                // These hold the first vertex of an open polyline; for a closed polyline they stay
                // 0 and are never read.
                float startX = 0f, startY = 0f; // 始点を追跡

                bool l_Closed = true;

                // The closed state decides below whether the wrap-around segment from the last
                // vertex back to the first is drawn.
                if (l_polyline2D.IsClosed == false) { l_Closed = false; }
                //ポリライン始点追跡用フラグ　最後にポリライン最終行が指定終了点になるように

                for (int sig = 0; sig < l_polyline2D.Vertexes.Count; sig++)
                {
                    Polyline2DVertex vertex = l_polyline2D.Vertexes[sig];
                    // The modulo pairs the last vertex with vertex 0, so n vertices yield n
                    // segments; for a closed polyline this last one is the closing edge.
                    Polyline2DVertex nextVertex = l_polyline2D.Vertexes[(sig + 1) % l_polyline2D.Vertexes.Count];

                    //NET7処理時浮動小数点演算に於ける許容誤差を実施 -0.000001 > x > 0.000001 以内は 0とする 0.000001はDxf座標書込み時に.xx以下を省略して1μ単位に変換しているのに合わせた
                    l_tmpX1 = (Math.Abs((float)vertex.Position.X) <= 0.000001f) ? (0) : ((float)vertex.Position.X);
                    l_tmpY1 = (Math.Abs((float)vertex.Position.Y) <= 0.000001f) ? (0) : ((float)vertex.Position.Y);

                    l_tmpX2 = (Math.Abs((float)nextVertex.Position.X) <= 0.000001f) ? (0) : ((float)nextVertex.Position.X);
                    l_tmpY2 = (Math.Abs((float)nextVertex.Position.Y) <= 0.000001f) ? (0) : ((float)nextVertex.Position.Y);

                    if ((l_Closed == false) && (sig == 0)) // 非閉曲線の始点を記録
                    {
                        startX = l_tmpX1;
                        startY = l_tmpY1;
                    }

                    // A DXF bulge is the tangent of a quarter of the segment's included angle and
                    // is positive for counterclockwise travel; 0 means a straight segment.
                    double bulge = vertex.Bulge;
                    {
                        if (bulge == 0) //直線または閉ポリラインの(ラインフェーズ)
                        {
                            // A closed polyline draws every straight segment, including the
                            // wrap-around one.
                            if (l_Closed == true) //閉曲線で描画
                            {
                                GL.Vertex3((l_tmpX1 + DxfX) * 0.01f, (l_tmpY1 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                GL.Vertex3((l_tmpX2 + DxfX) * 0.01f, (l_tmpY2 + DxfY) * 0.01f, (l_tmpZ2 + DxfZ) * 0.01f);
                            }
                            else //非閉曲線で描画 ポインタを 終点にあわせていきます
                            {
                                // Only the last straight segment, ending exactly at the recorded start, is
                                // skipped, which drops the wrap-around edge of an open polyline.
                                // For example, an open A-B-C draws A-B and B-C but not C-A. Exact
                                // float equality works because both sides come from the same cast
                                // and snap of the same vertex.
                                if ((l_tmpX2 != startX) || (l_tmpY2 != startY) || (sig < l_polyline2D.Vertexes.Count - 1))
                                {
                                    GL.Vertex3((l_tmpX1 + DxfX) * 0.01f, (l_tmpY1 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                    GL.Vertex3((l_tmpX2 + DxfX) * 0.01f, (l_tmpY2 + DxfY) * 0.01f, (l_tmpZ2 + DxfZ) * 0.01f);
                                }
                            }
                        }
                        else//wメントがゼロではない場合、つまり凸線または凹線 曲線で描画
                        {
                            // The arc is rebuilt from the chord and the bulge: the sagitta is h =
                            // |bulge| × chord / 2 and the radius is r = chord² / (8h) + h / 2.
                            // Vertices (0,0) and (10,0) with bulge 0.5 give chord 10, h = 2.5 and
                            // r = 6.25, while bulge 1 gives h = 5 and r = 5, a semicircle.
                            double l_tmpBulge = bulge;

                            // ピタゴラスの定理を使って、2つの頂点間の距離を計算
                            double distance = Math.Sqrt(Math.Pow(l_tmpX2 - l_tmpX1, 2) + Math.Pow(l_tmpY2 - l_tmpY1, 2));

                            // 弦の中点から円弧の中心までの距離を計算
                            double h = Math.Abs(l_tmpBulge) * distance / 2;

                            // 円弧の半径を計算
                            float l_tmpR1 = (float)(Math.Pow(distance, 2) / (8 * h) + h * 0.5);

                            // 弦の中点を計算
                            double midX = (l_tmpX1 + l_tmpX2) / 2;
                            // The center lies on the perpendicular to the chord through this
                            // midpoint.
                            double midY = (l_tmpY1 + l_tmpY2) / 2;

                            // 弦の中点から円弧の中心までの周方向の距離を計算
                            double delta = Math.Sqrt(Math.Max(0, l_tmpR1 * l_tmpR1 - distance / 2 * (distance / 2)));
                            // (dx, dy) is the chord direction turned 90° counterclockwise and
                            // scaled to delta, the center's distance from the midpoint. In the 0.5
                            // example, delta = √(6.25² − 5²) = 3.75, so (dx, dy) = (0, 3.75).
                            double dx = -(l_tmpY2 - l_tmpY1) * (delta / distance);
                            double dy = (l_tmpX2 - l_tmpX1) * (delta / distance);

                            // 図面档Bulge属性の向きを考慮
                            double direction = bulge < 0 ? -1 : 1;
                            // For a positive bulge below 1 the center lies left of the direction
                            // of travel. A negative sign mirrors it to the right, and |bulge| > 1,
                            // an arc of more than half a circle, mirrors it again because the
                            // center then lies across the chord from the arc.
                            if (Math.Abs(bulge) > 1)
                                direction *= -1;

                            // In the 0.5 example the center comes out at (5, 3.75).
                            float l_tmpX3 = (float)(midX + dx * direction);
                            float l_tmpY3 = (float)(midY + dy * direction);

                            // A negative bulge means clockwise travel. Swapping the endpoints
                            // gives the same arc traversed counterclockwise, which is the only
                            // direction the chord stepping below draws.
                            if (bulge < 0)
                            {
                                //XY点入れ替え
                                float l_temp0;
                                //1回めのXY
                                l_temp0 = l_tmpX1;
                                l_tmpX1 = l_tmpX2;
                                l_tmpX2 = l_temp0;

                                l_temp0 = l_tmpY1;
                                l_tmpY1 = l_tmpY2;
                                l_tmpY2 = l_temp0;
                            }

                            // もし始点や終点の角度がマイナス値に成っている場合は加算し調整する        絶対値角度で0～360°で求める

                            double l_tmpST_rad, l_tmpTA_rad; //ATAN2 は結果がラジアンで返されます。つまり、-π（負の円周率）から π（円周率）のラジアン値を返します。
                            float l_tmpST_ang, l_tmpTA_ang; //計算用変数 セグメントやスパンの位相角

                            // Atan2 gives each endpoint's angle about the center in radians,
                            // within −π to π; in the 0.5 example (0,0) is at −143.13° and (10,0)
                            // at −36.87°.
                            l_tmpST_rad = Math.Atan2(l_tmpY1 - l_tmpY3, l_tmpX1 - l_tmpX3);
                            l_tmpTA_rad = Math.Atan2(l_tmpY2 - l_tmpY3, l_tmpX2 - l_tmpX3);

                            //ラジアンを度に変換
                            l_tmpST_ang = (float)(l_tmpST_rad * 180d / Math.PI);
                            l_tmpTA_ang = (float)(l_tmpTA_rad * 180d / Math.PI);

                            //変換
                            if (l_tmpST_ang < 0f) { l_tmpST_ang = l_tmpST_ang + 360f; }
                            // Negative angles get 360° added so both lie in 0 to 360; the example
                            // becomes 216.87° and 323.13°.
                            if (l_tmpTA_ang < 0f) { l_tmpTA_ang = l_tmpTA_ang + 360f; }


                            //左回転部分
                            if (l_tmpST_ang < l_tmpTA_ang)
                            {
                                // This is the same chord stepping as for Arc entities. The
                                // example's sweep of 106.26° gives k1 = 10 and ends with a chord
                                // from 316.87° to 323.13°.
                                k1 = (int)((l_tmpTA_ang - l_tmpST_ang) / 10f);

                                if (k1 != 0)
                                {
                                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpST_ang * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpST_ang * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);

                                    for (sig1 = 1; sig1 < k1; sig1++)
                                    {
                                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f * (float)(sig1 + 1)) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f * (float)(sig1 + 1)) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                    }

                                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpTA_ang * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpTA_ang * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                }
                                else //10°未満の場合
                                {
                                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpST_ang * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpST_ang * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpTA_ang * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpTA_ang * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                }
                            }
                            else // 右回転した場合
                            {
                                // A start at or above the end means the counterclockwise sweep
                                // passes 0°, so 360° is added, as for Arc entities.
                                k1 = (int)((360f - l_tmpST_ang + l_tmpTA_ang) / 10f);

                                if (k1 != 0)
                                {
                                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpST_ang * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpST_ang * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);

                                    for (sig1 = 1; sig1 < k1; sig1++)
                                    {
                                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                        GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f * (float)(sig1 + 1)) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f * (float)(sig1 + 1)) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                    }

                                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpST_ang * l_m_Pi / 180f + 0.1745329f * (float)sig1) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpTA_ang * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpTA_ang * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                }
                                else //10°未満の場合
                                {
                                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpST_ang * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpST_ang * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                    GL.Vertex3((l_tmpR1 * (float)Math.Cos(l_tmpTA_ang * l_m_Pi / 180f) + l_tmpX3 + DxfX) * 0.01f, (l_tmpR1 * (float)Math.Sin(l_tmpTA_ang * l_m_Pi / 180f) + l_tmpY3 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                                }
                            }


                        }
                    }


                }


            } //foreach (Polyline2D l_polyline2D in Dxf.Entities.Polylines2D)



            // 楕円（Ellipse）の描画部分（補間点を手動計算）
            foreach (netDxf.Entities.Ellipse l_Ellipse in Dxf.Entities.Ellipses)
            {
                // 楕円の中心座標
                netDxf.Vector2 center = new netDxf.Vector2(l_Ellipse.Center.X, l_Ellipse.Center.Y);

                // 楕円の分割数（等間隔に分割するポイント数）
                int num_divisions = int.Parse(Settings.Default.D_F1tELL);

                // 楕円の描画ループ
                for (int sig = 0; sig < num_divisions; sig++)
                {
                    // 楕円上の始点と終点を計算する (円周角を等間隔で計算)
                    float l_tmpStaAng = (float)(sig * 360.0 / num_divisions);  // 現在の角度（degree）
                    // Each pass covers one equal slice of 0 to 360°; D_F1tELL = 36 gives 10°
                    // slices. int.Parse throws on a non-integer setting, and a value of 0 or less
                    // draws nothing for the ellipse.
                    float l_tmpEndAng = (float)((sig + 1) * 360.0 / num_divisions);  // 次の角度（degree）
                    // 楕円弧では、その 0〜360° を弧の始点〜終点へ写す
                    l_tmpStaAng = EllipseAngle(l_Ellipse, l_tmpStaAng); l_tmpEndAng = EllipseAngle(l_Ellipse, l_tmpEndAng);

                    // 楕円の点をラジアンから計算（回転した場合はRotationプロパティを考慮）
                    netDxf.Vector2 point1 = GetEllipsePoint(center, l_Ellipse.MajorAxis, l_Ellipse.MinorAxis, l_tmpStaAng, l_Ellipse.Rotation);
                    // GetEllipsePoint gets only the center's X and Y, the axes, the angle in
                    // degrees and the rotation. Point2 of one slice uses the same inputs as point1
                    // of the next, so the chords connect.
                    netDxf.Vector2 point2 = GetEllipsePoint(center, l_Ellipse.MajorAxis, l_Ellipse.MinorAxis, l_tmpEndAng, l_Ellipse.Rotation);

                    // Ellipse points are snapped like the other entities before the offset and
                    // scale are applied.
                    l_tmpX1 = (Math.Abs((float)point1.X) <= 0.000001f) ? (0) : ((float)point1.X);
                    l_tmpY1 = (Math.Abs((float)point1.Y) <= 0.000001f) ? (0) : ((float)point1.Y);

                    l_tmpX2 = (Math.Abs((float)point2.X) <= 0.000001f) ? (0) : ((float)point2.X);
                    l_tmpY2 = (Math.Abs((float)point2.Y) <= 0.000001f) ? (0) : ((float)point2.Y);

                    // 線分を描く
                    GL.Vertex3((l_tmpX1 + DxfX) * 0.01f, (l_tmpY1 + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                    GL.Vertex3((l_tmpX2 + DxfX) * 0.01f, (l_tmpY2 + DxfY) * 0.01f, (l_tmpZ2 + DxfZ) * 0.01f);

                }

            }


            // スプライン（Spline）の描画部分（完全手動対応、NURBS曲線の補間）
            foreach (Spline l_Spline in Dxf.Entities.Splines)
            {
                // This is the parameter step between samples, parsed from the settings string with
                // the current culture. It must be positive, because the loop below reaches uEnd
                // only by adding this step.
                double m_Sdiv = SplineStep();
                // 制御点情報を取得
                List<netDxf.Vector2> controlPoints = new List<netDxf.Vector2>();

                //開始パラメータ値:u開始 と　u終了値
                double uStart = l_Spline.Knots[0];
                // Sampling spans the whole knot vector, from its first value to its last.
                double uEnd = l_Spline.Knots[l_Spline.Knots.Length - 1];

                //始点の描画準備
                netDxf.Vector3 v_point0 = EvaluateSplinePoint(l_Spline, uStart); //まづ始点を記録㊎
                // controlPoints holds evaluated points on the curve in parameter order, not the
                // spline's control points; the first entry is the point at uStart.
                controlPoints.Add(new netDxf.Vector2(v_point0.X, v_point0.Y));

                double currentU = uStart;
                // This is the last point kept; a new sample closer to it than 0.000001 is dropped.
                netDxf.Vector3? vp0_prev = v_point0; //前描画点

                {
                    //u幅 m_Sdiv 毎に補間点を求めて直線でつなぐ
                    while (currentU < uEnd)
                    {
                        // The clamp makes the final pass evaluate exactly uEnd, which also ends
                        // the loop. Knots from 0 to 1 with step 0.3 sample u ≈ 0.3, 0.6, 0.9 and
                        // then 1.0.
                        currentU += m_Sdiv;  //Settings.Default.D_F1tSPL

                        if (currentU > uEnd) currentU = uEnd;  // uEndを超えないように調整

                        //制御点追加
                        netDxf.Vector3 v_cpoint = EvaluateSplinePoint(l_Spline, currentU);

                        // 重複チェック: 前の点と距離が近すぎる場合は補間点を追加しない
                        if (vp0_prev == null || DistanceBetweenPoints(vp0_prev.Value, v_cpoint) > 0.000001)
                        {
                            controlPoints.Add(new netDxf.Vector2(v_cpoint.X, v_cpoint.Y));
                            vp0_prev = v_cpoint;
                        }
                    }
                }

                // 終点の制御点追加
                netDxf.Vector3 v_point = EvaluateSplinePoint(l_Spline, uEnd);
                // The point at uEnd is added only if it is more than 0.000001 from the last kept
                // point; when the loop has already kept its sample at uEnd, this adds nothing.
                if (DistanceBetweenPoints(vp0_prev.Value, v_point) > 0.000001)
                {
                    controlPoints.Add(new netDxf.Vector2(v_point.X, v_point.Y));
                }

                // GLでスプラインに沿って線を描く
                {
                    // Each kept point is paired with the next, so n points give at most n − 1
                    // chords, and identical neighbours are skipped. Spline points skip the
                    // near-zero snap and use only X and Y.
                    for (int i = 0; i < controlPoints.Count - 1; i++)
                    {
                        netDxf.Vector2 point1 = controlPoints[i];
                        netDxf.Vector2 point2 = controlPoints[i + 1];
                        if (!point1.Equals(point2)) //二点の位置が同じ場合は実施しない
                        {
                            // それぞれの点をGLで描く
                            GL.Vertex3((point1.X + DxfX) * 0.01f, (point1.Y + DxfY) * 0.01f, (l_tmpZ1 + DxfZ) * 0.01f);
                            GL.Vertex3((point2.X + DxfX) * 0.01f, (point2.Y + DxfY) * 0.01f, (l_tmpZ2 + DxfZ) * 0.01f);
                        }
                    }
                }
            }


            //ここまでDXF読込み部
            GL.End();

        }
    }
}
