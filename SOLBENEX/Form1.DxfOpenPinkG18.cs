/*
 * Loads a DXF drawing with netDxf and draws its lines, arcs, circles, 2D polylines, ellipses and
 * splines as pink OpenGL line segments inside a single GL.Begin(Lines)/GL.End pair, so it needs a
 * current GL context. If netDxf rejects the file version, loading is retried through
 * DxfTextChange; any other load error shows a dialog and returns before any GL call. Every DXF
 * point is offset by the D_DxfX/D_DxfY/D_DxfZ settings and scaled by 0.01, with DXF Y going to GL
 * X and DXF X to GL Z, and all geometry lies in one horizontal plane. Curves are flattened into
 * chords: arcs and bulged polyline segments in 10-degree steps, circles in 36 steps, ellipses into
 * a settings-driven count, and splines by a parameter step from SplineStep.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Numerics;
using System.Windows.Forms;
using SOLBENEX.Properties;
using netDxf;
using OpenTK;
using Vector2 = OpenTK.Vector2;
using Vector3 = OpenTK.Vector3;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;


namespace SOLBENEX
{
    public partial class Form1 : Form
    {


        /// <summary>
        /// Re-reads and re-parses sFileName on every call and emits all vertices again; nothing
        /// from the document is kept after it returns. Line width and colour are changed here and
        /// not restored.
        /// </summary>
        public void DxfOpenPinkG18(string sFileName)
        {
            DxfDocument dxf;
            // The exception filter matches on message text, so only the version error reaches the
            // fallback; every other failure goes to the general handler below.
            try
            {
                dxf = DxfDocument.Load(sFileName);
            }
            catch (Exception ex) when (ex.Message.Contains("DXF file version not supported"))
            {
                // DxfTextChange supplies the document when netDxf reports an unsupported version;
                // an exception thrown from it is not caught here and leaves this method.
                dxf = DxfTextChange(sFileName);
            }
            catch (Exception ex)
            {
                // Returning here happens before GL.Begin, so a failed load leaves no open
                // Begin/End pair.
                MessageBox.Show($"DXF形式のファイルを読込む際にエラーが発生しました:\n{ex.Message}", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //=============================
            int iArcn; int iCnt;
            // fZ is used for the first vertex of most segments and fZZ for the second and for all
            // arc vertices; both stay 0, so every vertex ends up at GL Y = fD_DxfZ * 0.01.
            float fZ = 0;
            float fZZ = 0;
            //=============================

            float fD_DxfX = Settings.Default.D_DxfX;
            // Offsets are added in DXF units before the 0.01 scale, so an offset of 100 moves the
            // drawing by 1.0 GL unit.
            float fD_DxfY = Settings.Default.D_DxfY;
            float fD_DxfZ = Settings.Default.D_DxfZ;


            float Sx; float Sy; float Ex; float Ey;
            float OutSETA; float OutEDTA;
            float RR; float OxC; float OyC; float StA; float EdA;

            // Everything below goes into one Lines batch, where each consecutive pair of vertices
            // forms one segment; every branch emits vertices in pairs, and any added drawing code
            // must do the same or all later segments pair up wrongly.
            GL.LineWidth(1.0f);
            // Colour components are doubles in the 0 to 1 range; this one colour is used for every
            // entity type.
            GL.Color3(0.9, 0.5, 0.9);

            //1で線描
            GL.Begin(BeginMode.Lines);

            #region LINEの描画

            // Each LINE entity becomes a single segment from StartPoint to EndPoint; its Z values
            // are ignored.
            foreach (netDxf.Entities.Line Linee in dxf.Entities.Lines)
            {
                // Each coordinate whose magnitude is at most 1e-6 is snapped to exactly 0; the
                // same snapping pattern repeats for every entity type below.
                if (Math.Abs((float)Linee.StartPoint.X) <= 1E-06)
                {
                    Sx = 0;
                }
                else
                {
                    Sx = (float)Linee.StartPoint.X;
                }
                if (Math.Abs((float)Linee.StartPoint.Y) <= 1E-06)
                {
                    Sy = 0;
                }
                else
                {
                    Sy = (float)Linee.StartPoint.Y;
                }
                if (Math.Abs((float)Linee.EndPoint.X) <= 1E-06)
                {
                    Ex = 0;
                }
                else
                {
                    Ex = (float)Linee.EndPoint.X;
                }
                if (Math.Abs((float)Linee.EndPoint.Y) <= 1E-06)
                {
                    Ey = 0;
                }
                else
                {
                    Ey = (float)Linee.EndPoint.Y;
                }

                // Axis mapping: GL X = (DXF Y + offset Y) * 0.01, GL Y = (height + offset Z) *
                // 0.01, GL Z = (DXF X + offset X) * 0.01. With zero offsets, DXF (100, 50) becomes
                // GL (0.5, 0, 1.0).
                GL.Vertex3((Sy + fD_DxfY) * 0.01f, (fZ + fD_DxfZ) * 0.01f, (Sx + fD_DxfX) * 0.01f);
                GL.Vertex3((Ey + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (Ex + fD_DxfX) * 0.01f);

            }
            #endregion

            #region ARCの描画
            // ARC angles are in degrees and run counter-clockwise from StartAngle to EndAngle;
            // each arc is drawn as 10-degree chords plus one shorter closing chord.
            foreach (netDxf.Entities.Arc Arcc in dxf.Entities.Arcs)
            {
                if (Math.Abs((float)Arcc.Center.X) <= 1E-06)
                {
                    OxC = 0;
                }
                else
                {
                    OxC = (float)Arcc.Center.X;
                }
                if (Math.Abs((float)Arcc.Center.Y) <= 1E-06)
                {
                    OyC = 0;
                }
                else
                {
                    OyC = (float)Arcc.Center.Y;
                }
                // A radius within 1e-6 of zero becomes 0, which collapses every chord of the arc
                // onto the centre point.
                if (Math.Abs((float)Arcc.Radius) <= 1E-06)
                {
                    RR = 0;
                }
                else
                {
                    RR = (float)Arcc.Radius;
                }
                if (Math.Abs((float)Arcc.StartAngle) <= 1E-06)
                {
                    StA = 0;
                }
                else
                {
                    StA = (float)Arcc.StartAngle;
                }
                if (Math.Abs((float)Arcc.EndAngle) <= 1E-06)
                {
                    EdA = 0;
                }
                else
                {
                    EdA = (float)Arcc.EndAngle;
                }

                //始点

                Sx = OxC + RR * (float)Math.Cos(StA * Math.PI / 180);
                Sy = OyC + RR * (float)Math.Sin(StA * Math.PI / 180);
                Ex = OxC + RR * (float)Math.Cos(EdA * Math.PI / 180);
                Ey = OyC + RR * (float)Math.Sin(EdA * Math.PI / 180);

                if (Math.Abs(Sx) <= 1E-06)
                {
                    Sx = 0;
                }
                if (Math.Abs(Sy) <= 1E-06)
                {
                    Sy = 0;
                }
                if (Math.Abs(Ex) <= 1E-06)
                {
                    Ex = 0;
                }
                if (Math.Abs(Ey) <= 1E-06)
                {
                    Ey = 0;
                }


                // When StartAngle < EndAngle the sweep is EdA - StA; otherwise the arc crosses 0
                // degrees and the sweep is 360 - StA + EdA, so equal angles give a full 360-degree
                // circle.
                if (StA < EdA)
                {
                    // iCnt is the number of whole 10-degree steps in the sweep, truncated.
                    // Example: StA = 30, EdA = 75 gives 45 / 10 = 4, drawn as 30–40 here, then
                    // 40–50, 50–60 and 60–70 from the loop, then a closing chord 70–75.
                    iCnt = (int)((EdA - StA) / 10);
                    // A sweep under 10 degrees gives iCnt = 0 and is drawn as one straight chord
                    // from start to end in the else branch.
                    if (iCnt != 0)
                    {
                        // Angles are converted with 3.14159/180, and 0.1745329 radians is the
                        // 10-degree step; sin feeds GL X and cos feeds GL Z, matching the DXF Y to
                        // X and X to Z swap used for lines.
                        GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                        GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f) + OxC + fD_DxfX) * 0.01f);

                        // The first chord is already emitted, so the loop starts at step 1 and
                        // stops before iCnt.
                        iArcn = 1;
                        while (iArcn < iCnt)
                        {
                            GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OxC + fD_DxfX) * 0.01f);
                            GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f * (iArcn + 1)) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f * (iArcn + 1)) + OxC + fD_DxfX) * 0.01f);
                            iArcn++;
                        }
                        // After the loop iArcn equals iCnt, so this chord runs from StA + 10·iCnt
                        // degrees to the exact end angle, covering the remainder below 10 degrees.
                        GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OxC + fD_DxfX) * 0.01f);
                        GL.Vertex3((RR * (float)Math.Sin(EdA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(EdA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                    }
                    else
                    {
                        GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                        GL.Vertex3((RR * (float)Math.Sin(EdA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(EdA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                    }

                }
                else
                {
                    // Wrap-around example: StA = 350, EdA = 25 gives 360 - 350 + 25 = 35, so iCnt
                    // = 3 and the chords run 350–360, 360–370, 370–380, then from 380 (the same
                    // point as 20) to 25; sin and cos accept angles past 360.
                    iCnt = (int)((360 - StA + EdA) / 10);
                    if (iCnt != 0)
                    {
                        GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                        GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f) + OxC + fD_DxfX) * 0.01f);
                        iArcn = 1;
                        while (iArcn < iCnt)
                        {
                            GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OxC + fD_DxfX) * 0.01f);
                            GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f * (iArcn + 1)) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f * (iArcn + 1)) + OxC + fD_DxfX) * 0.01f);
                            iArcn++;
                        }
                        GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OxC + fD_DxfX) * 0.01f);
                        GL.Vertex3((RR * (float)Math.Sin(EdA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(EdA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                    }
                    else
                    {
                        GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                        GL.Vertex3((RR * (float)Math.Sin(EdA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(EdA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                    }

                }

            }
            #endregion

            #region CIRCLEの描画
            // Circles have no angles; each is drawn as 36 fixed 10-degree chords starting at angle
            // 0, whatever its radius.
            foreach (netDxf.Entities.Circle Circlee in dxf.Entities.Circles)
            {
                if (Math.Abs((float)Circlee.Center.X) <= 1E-06)
                {
                    OxC = 0;
                }
                else
                {
                    OxC = (float)Circlee.Center.X;
                }
                if (Math.Abs((float)Circlee.Center.Y) <= 1E-06)
                {
                    OyC = 0;
                }
                else
                {
                    OyC = (float)Circlee.Center.Y;
                }
                if (Math.Abs((float)Circlee.Radius) <= 1E-06)
                {
                    RR = 0;
                }
                else
                {
                    RR = (float)Circlee.Radius;
                }

                //円の始点   
                Sx = OxC + RR * (float)Math.Cos(0 * Math.PI / 180);
                Sy = OyC + RR * (float)Math.Sin(0 * Math.PI / 180);
                iArcn = 0;


                // The last chord ends at 0.1745329 * 36 ≈ 6.2832 rad, one full turn, so the
                // outline closes on its start point.
                while (iArcn < 36)
                {
                    GL.Vertex3((RR * (float)Math.Sin(0.1745329f * iArcn) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(0.1745329f * iArcn) + OxC + fD_DxfX) * 0.01f);
                    GL.Vertex3((RR * (float)Math.Sin(0.1745329f * (iArcn + 1)) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(0.1745329f * (iArcn + 1)) + OxC + fD_DxfX) * 0.01f);
                    iArcn += 1;
                }
            }
            #endregion

            #region LWPOLYLINE の描画

            // Each 2D polyline is walked vertex by vertex, drawing vertex i to vertex i + 1 as a
            // straight segment, or as an arc when vertex i has a bulge.
            foreach (netDxf.Entities.Polyline2D LWP in dxf.Entities.Polylines2D)
            {

                float StX = 0;
                float StY = 0;
                // blLastPath is true only for a closed polyline; it decides below whether the
                // straight segment from the last vertex back to the first is drawn.
                System.Boolean blLastPath = true;
                if (LWP.IsClosed == false) blLastPath = false;


                // With no vertices the loop body never runs, so the modulo by Count below is never
                // evaluated.
                for (int i = 0; i < LWP.Vertexes.Count; i++)
                {

                    // 各線分の始点と終点を取得
                    netDxf.Entities.Polyline2DVertex vertex1 = LWP.Vertexes[i];
                    // The modulo makes the last iteration pair the final vertex with vertex 0, so
                    // the loop covers Count segments including the closing one.
                    netDxf.Entities.Polyline2DVertex vertex2 = LWP.Vertexes[(i + 1) % LWP.Vertexes.Count];


                    if (Math.Abs((float)vertex1.Position.X) <= 1E-06)
                    {
                        Sx = 0;
                    }
                    else
                    {
                        Sx = (float)vertex1.Position.X;
                    }
                    if (Math.Abs((float)vertex1.Position.Y) <= 1E-06)
                    {
                        Sy = 0;
                    }
                    else
                    {
                        Sy = (float)vertex1.Position.Y;
                    }
                    if (Math.Abs((float)vertex2.Position.X) <= 1E-06)
                    {
                        Ex = 0;
                    }
                    else
                    {
                        Ex = (float)vertex2.Position.X;
                    }
                    if (Math.Abs((float)vertex2.Position.Y) <= 1E-06)
                    {
                        Ey = 0;
                    }
                    else
                    {
                        Ey = (float)vertex2.Position.Y;
                    }

                    // For an open polyline the first vertex's snapped position is saved so the
                    // last iteration can recognise its end point.
                    if (!blLastPath && i == 0)
                    {
                        StX = Sx;
                        StY = Sy;
                    }

                    // A bulge of exactly 0 means a straight segment; any other value, positive or
                    // negative, takes the arc branch.
                    if (vertex1.Bulge == 0)
                    {
                        //バルジを使用していない時

                        if (blLastPath)
                        {
                            GL.Vertex3((Sy + fD_DxfY) * 0.01f, (fZ + fD_DxfZ) * 0.01f, (Sx + fD_DxfX) * 0.01f);
                            GL.Vertex3((Ey + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (Ex + fD_DxfX) * 0.01f);
                        }
                        else
                        {
                            // On an open polyline the last iteration's end point is vertex 0,
                            // which equals the saved StX/StY, so that straight closing segment is
                            // not emitted; every earlier segment passes through i < Count - 1.
                            if (Ex != StX || Ey != StY || i < LWP.Vertexes.Count - 1)
                            {
                                GL.Vertex3((Sy + fD_DxfY) * 0.01f, (fZ + fD_DxfZ) * 0.01f, (Sx + fD_DxfX) * 0.01f);
                                GL.Vertex3((Ey + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (Ex + fD_DxfX) * 0.01f);
                            }
                        }
                    }
                    else
                    {
                        //バルジを使用する時

                        double dblBuldge = vertex1.Bulge;

                        // 始点と終点の距離を計算
                        double dist = Math.Sqrt(Math.Pow(Ex - Sx, 2) + Math.Pow(Ey - Sy, 2));

                        // バルジの絶対値から円弧の中心からの距離を計算
                        double arcHeight = (Math.Abs(dblBuldge) * dist) / 2;

                        // Bulge is tan(included angle / 4), so the sagitta arcHeight is |bulge| ·
                        // dist / 2, and the radius follows as R = dist² / (8h) + h / 2. Example: a
                        // semicircle with bulge 1 and dist 10 gives h = 5 and R = 100 / 40 + 2.5 =
                        // 5.
                        RR = (float)((Math.Pow(dist, 2) / (8.0 * arcHeight)) + (arcHeight * 0.5));

                        // 円弧の中心位置の計算
                        double mx = ((Sx + Ex) / 2);
                        double my = ((Sy + Ey) / 2);
                        // (-(Ey - Sy), Ex - Sx) / dist is the unit left-hand normal of the chord,
                        // scaled by the centre's distance from the chord midpoint, sqrt(R² -
                        // (dist/2)²); Math.Max keeps rounding from producing a negative root
                        // argument.
                        double offsetX = -(Ey - Sy) * (Math.Sqrt(Math.Max(0, RR * RR - dist / 2 * (dist / 2))) / dist);
                        double offsetY = (Ex - Sx) * (Math.Sqrt(Math.Max(0, RR * RR - dist / 2 * (dist / 2))) / dist);
                        // The centre lies left of the chord for a positive bulge up to 1 and right
                        // for a negative one; with |bulge| > 1 the arc exceeds 180 degrees and the
                        // centre moves to the other side, so the sign is flipped again.
                        double s = (dblBuldge < 0) ? -1 : 1;

                        if (Math.Abs(dblBuldge) > 1)
                        {
                            s *= -1;

                        }

                        // Example: S = (0, 0), E = (10, 0), bulge 0.5 gives dist 10, h = 2.5, R =
                        // 6.25, offset (0, 3.75), so the centre is (5, 3.75).
                        OxC = (float)(mx + offsetX * s);
                        OyC = (float)(my + offsetY * s);

                        // 描画するための始点と終点の角度を計算
                        if (dblBuldge < 0)
                        {
                            // A negative bulge means a clockwise arc; swapping start and end gives
                            // the same arc traced counter-clockwise, the direction the 10-degree
                            // stepping below assumes.
                            Single Wk = Sx;
                            Sx = Ex;
                            Ex = Wk;
                            Wk = Sy;
                            Sy = Ey;
                            Ey = Wk;

                        }

                        // Atan2 gives each endpoint's angle about the centre in radians, in the
                        // range -π to π.
                        double StRD = Math.Atan2(Sy - OyC, Sx - OxC);
                        double EdRD = Math.Atan2(Ey - OyC, Ex - OxC);

                        // ラジアンを度に変換
                        OutSETA = (float)(StRD * 180.0 / Math.PI);
                        OutEDTA = (float)(EdRD * 180.0 / Math.PI);

                        // 角度が負の値を取る場合は正の角度に変換
                        if (OutSETA < 0) OutSETA += 360;
                        // After adding 360 to negative results both angles lie in [0, 360), so the
                        // wrap test below works as it does for ARC entities.
                        if (OutEDTA < 0) OutEDTA += 360;

                        // Continuing the bulge 0.5 example: the angles are about 216.87 and 323.13
                        // degrees, a sweep of about 106.26, so iCnt = 10 chords of 10 degrees plus
                        // a closing chord of about 6.26 degrees, passing through 270 degrees below
                        // the chord.
                        StA = OutSETA;
                        EdA = OutEDTA;

                        // The stepping from here on repeats the ARC case, using the computed
                        // centre, radius and angles.
                        if (StA < EdA)
                        {
                            iCnt = (int)((EdA - StA) / 10);
                            if (iCnt != 0)
                            {
                                GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                                GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f) + OxC + fD_DxfX) * 0.01f);

                                iArcn = 1;

                                while (iArcn < iCnt)
                                {
                                    GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OxC + fD_DxfX) * 0.01f);
                                    GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f * (iArcn + 1)) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f * (iArcn + 1)) + OxC + fD_DxfX) * 0.01f);
                                    iArcn++;
                                }
                                GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OxC + fD_DxfX) * 0.01f);
                                GL.Vertex3((RR * (float)Math.Sin(EdA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(EdA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                            }
                            else
                            {
                                GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                                GL.Vertex3((RR * (float)Math.Sin(EdA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(EdA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                            }

                        }
                        else
                        {
                            // Semicircle example: S = (0, 0), E = (10, 0), bulge 1 puts the centre
                            // at (5, 0) with StA = 180 and EdA = 0, so this branch gives 360 - 180
                            // + 0 = 180 and iCnt = 18, tracing the half below the chord.
                            iCnt = (int)((360 - StA + EdA) / 10);
                            if (iCnt != 0)
                            {
                                GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                                GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f) + OxC + fD_DxfX) * 0.01f);
                                iArcn = 1;
                                while (iArcn < iCnt)
                                {
                                    GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OxC + fD_DxfX) * 0.01f);
                                    GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f * (iArcn + 1)) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f * (iArcn + 1)) + OxC + fD_DxfX) * 0.01f);
                                    iArcn++;
                                }
                                GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f + 0.1745329f * iArcn) + OxC + fD_DxfX) * 0.01f);
                                GL.Vertex3((RR * (float)Math.Sin(EdA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(EdA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                            }
                            else
                            {

                                GL.Vertex3((RR * (float)Math.Sin(StA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(StA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                                GL.Vertex3((RR * (float)Math.Sin(EdA * 3.14159f / 180f) + OyC + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (RR * (float)Math.Cos(EdA * 3.14159f / 180f) + OxC + fD_DxfX) * 0.01f);
                            }
                        }
                    }
                }
            }
            #endregion

            #region Ellipse
            // Each ellipse is split into iDivisions equal slices of 360 / iDivisions degrees; each
            // slice's bounds go through EllipseAngle, and the points returned by GetEllipsePoint
            // are joined by one straight segment.
            foreach (netDxf.Entities.Ellipse Elea in dxf.Entities.Ellipses)
            {
                // Only X and Y of the centre are taken, so the ellipse's points are worked out in
                // the XY plane before the usual axis swap and scale.
                netDxf.Vector2 Center = new netDxf.Vector2(Elea.Center.X, Elea.Center.Y);
                // D_F1tELL is a string setting read with int.Parse, which throws FormatException
                // for non-numeric text; a value of 0 or less skips the loop, so nothing is drawn
                // for the ellipse.
                int iDivisions = int.Parse(Settings.Default.D_F1tELL);

                for (int iii = 0; iii < iDivisions; iii++)
                {
                    // Example: with 36 divisions, slice 5 spans 50 to 60 degrees before
                    // EllipseAngle is applied.
                    StA = (float)(iii * 360.0 / iDivisions);
                    EdA = (float)((iii + 1) * 360.0 / iDivisions);
                    StA = EllipseAngle(Elea, StA); EdA = EllipseAngle(Elea, EdA);   // 楕円弧は始点〜終点

                    netDxf.Vector2 startPoint = GetEllipsePoint(Center, Elea.MajorAxis, Elea.MinorAxis, StA, Elea.Rotation);

                    netDxf.Vector2 endPoint = GetEllipsePoint(Center, Elea.MajorAxis, Elea.MinorAxis, EdA, Elea.Rotation);
                    if (Math.Abs((float)startPoint.X) <= 1E-06)
                    {
                        Sx = 0;
                    }
                    else
                    {
                        Sx = (float)startPoint.X;
                    }
                    if (Math.Abs((float)startPoint.Y) <= 1E-06)
                    {
                        Sy = 0;
                    }
                    else
                    {
                        Sy = (float)startPoint.Y;
                    }
                    if (Math.Abs((float)endPoint.X) <= 1E-06)
                    {
                        Ex = 0;
                    }
                    else
                    {
                        Ex = (float)endPoint.X;
                    }
                    if (Math.Abs((float)endPoint.Y) <= 1E-06)
                    {
                        Ey = 0;
                    }
                    else
                    {
                        Ey = (float)endPoint.Y;
                    }
                    // Each slice emits its own start and end vertex, so points shared between
                    // slices are emitted twice, as Lines mode needs.
                    GL.Vertex3((Sy + fD_DxfY) * 0.01f ,
                        (fZ + fD_DxfZ) * 0.01f ,
                        (Sx + fD_DxfX) * 0.01f   );
                    GL.Vertex3((Ey + fD_DxfY) * 0.01f,
                        (fZZ + fD_DxfZ) * 0.01f,
                        (Ex + fD_DxfX) * 0.01f);

                }
            }


            #endregion

            #region スプラインの描画
            // Each spline is sampled by parameter from its first knot to its last in steps of
            // SplineStep(), and the kept samples are joined by straight segments.
            foreach (netDxf.Entities.Spline Spline in dxf.Entities.Splines)
            {
                // divisionLength is in knot-parameter units, not drawing units, so the sample
                // count depends on the knot range: a range of 0 to 1 with a step of 0.1 gives 10
                // steps.
                double divisionLength = SplineStep(); // 1つの区切りの長さ
                List<netDxf.Vector2> vertices = new List<netDxf.Vector2>();
                double startT = Spline.Knots[0];
                double endT = Spline.Knots[Spline.Knots.Length - 1];

                // 始点をリストに追加
                netDxf.Vector3 startPoint = EvaluateSplinePoint(Spline, startT);
                // Only X and Y are stored; the spline's Z is dropped, so it lies in the same plane
                // as the other entities.
                vertices.Add(new netDxf.Vector2(startPoint.X, startPoint.Y));
                double currentT = startT;
                netDxf.Vector3? previousPoint = startPoint;

                // The last step is clamped to endT, so the final sample lands exactly on the end
                // of the range and the loop then stops.
                while (currentT < endT)
                {
                    currentT += divisionLength;
                    if (currentT > endT) currentT = endT;

                    netDxf.Vector3 nextPoint = EvaluateSplinePoint(Spline, currentT);
                    // A sample is kept only when DistanceBetweenPoints reports more than 1e-6 from
                    // the last kept point, which drops repeats where the curve barely moves;
                    // previousPoint always has a value here, since it starts at the first sample.
                    if (!previousPoint.HasValue || DistanceBetweenPoints(previousPoint.Value, nextPoint) > 1e-6)
                    {
                        vertices.Add(new netDxf.Vector2(nextPoint.X, nextPoint.Y));
                        previousPoint = nextPoint;
                    }
                }

                // 終点をリストに追加
                netDxf.Vector3 endPoint = EvaluateSplinePoint(Spline, endT);
                // The end point is appended only when it is more than 1e-6 from the last kept
                // sample, so it is not added twice.
                if (DistanceBetweenPoints(previousPoint.Value, endPoint) > 1e-6)
                {
                    vertices.Add(new netDxf.Vector2(endPoint.X, endPoint.Y));
                }
                

                // 折れ線描画のためのループ
                for (int i = 0; i < vertices.Count - 1; i++)
                {
                    // Consecutive kept vertices form the segments; pairs that compare equal are
                    // skipped, so n vertices give at most n - 1 segments and a single vertex draws
                    // nothing.
                    netDxf.Vector2 startVertex = vertices[i];
                    netDxf.Vector2 endVertex = vertices[i + 1];

                    // 点が同じ位置でないことを確認して描画する
                    if (!startVertex.Equals(endVertex))
                    {
                        // 線分の描画処理
                        GL.Vertex3((startVertex.Y + fD_DxfY) * 0.01f, (fZ + fD_DxfZ) * 0.01f, (startVertex.X + fD_DxfX) * 0.01f);
                        GL.Vertex3((endVertex.Y + fD_DxfY) * 0.01f, (fZZ + fD_DxfZ) * 0.01f, (endVertex.X + fD_DxfX) * 0.01f);

                    }
                }
            }
            #endregion


            // Closes the single Lines batch opened before the LINE section, after every entity
            // type has been emitted.
            GL.End();
        }


    }

}
