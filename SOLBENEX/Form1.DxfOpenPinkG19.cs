/*
 * Reads a DXF drawing with netDxf and emits every line, arc, circle, 2D polyline, ellipse and
 * spline as flat line segments inside one GL.Begin(Lines)/GL.End batch. The drawing method must
 * therefore run while an OpenGL context is current, and every entity must add its vertices in
 * pairs. All geometry shares one mapping: a drawing point (x, y) becomes GL (Z offset, x + X
 * offset, y + Y offset) scaled by 0.01, with the offsets read from application settings. Curves
 * are flattened into chords, mostly in 10-degree steps, while ellipses and splines take their
 * resolution from settings. Two static helpers shift a line sideways or change an arc's radius by
 * an offset, and the remaining handlers toggle machining option controls by tab and radio button,
 * open the replace window with the current program text, and rewrite that text through
 * NC_G0203chengeG01.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform;


using System.IO.Ports;



//よくわからない↓
using System.Security.Cryptography;

using Microsoft.VisualBasic; // XMLファイルから言語ファイルを読み込むときに必要

//Dxf.netを使用するために追加
using netDxf;
using netDxf.Blocks;
using netDxf.Entities;
using netDxf.Tables;
using Point=System.Drawing.Point;
using Vector2 = netDxf.Vector2;
using Vector3 = netDxf.Vector3;


namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Draws the whole DXF file into the current GL line batch in pink. On any load failure
        /// other than an unsupported version, it shows an error box and returns before GL.Begin, so
        /// no half-open batch is left behind.
        /// </summary>
        public void DxfOpenPinkG19(string sFileName)
        {

            // i holds the number of whole 10-degree steps in the current arc sweep and j is the
            // step counter; j is read again after each stepping loop to place the last full step.
            int i, j;
            float startX, startY;
            float endX = 0, endY = 0;
            float center_x, center_y;
            float radius, start_angle, end_angle;
            // Never reassigned, so GL X is always R_offsetZ * 0.01 and the whole preview lies in
            // one plane.
            float drawZ = 0.0F;
            // Offsets are in drawing units and are added before the 0.01 scale; R_offsetX moves
            // drawing X, which lands on GL Y, and R_offsetY moves drawing Y, which lands on GL Z.
            float R_offsetX = Properties.Settings.Default.D_DxfX;
            float R_offsetY = Properties.Settings.Default.D_DxfY;
            float R_offsetZ = Properties.Settings.Default.D_DxfZ;
            // DXFファイルを読み込む
            DxfDocument doc;
            // The netDxf failure for an unsupported version is recognised only by its message
            // text; that case falls back to DxfTextChange, whose result becomes the document used
            // below.
            try
            {
                doc = DxfDocument.Load(sFileName);
            }
            catch (Exception ex) when (ex.Message.Contains("DXF file version not supported"))
            {
                doc = DxfTextChange(sFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("DXF形式のファイルを読込む際にエラーが発生しました:\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //ピンクマジック
            GL.LineWidth(1.0f);
            // GL.LineWidth may not be called between GL.Begin and GL.End, so both state calls come
            // first; the colour then applies to every vertex emitted below.
            GL.Color3(0.9F, 0.5F, 0.9F);

            //ピンクマジック
            GL.Begin(BeginMode.Lines);
            //■DXF内に直線のみだった場合
            foreach (Line line in doc.Entities.Lines)
            {

                // Coordinates within 1e-6 of zero are snapped to exactly 0, so a value such as
                // 1e-9 becomes 0; larger values are kept as they are.
                startX = (float)line.StartPoint.X;
                startY = (float)line.StartPoint.Y;
                //3位以下切り捨て
                if (Math.Abs(startX) <= 0.000001f) startX = 0.0f;
                if (Math.Abs(startY) <= 0.000001f) startY = 0.0f;

                endX = (float)line.EndPoint.X;
                endY = (float)line.EndPoint.Y;
                //3位以下切り捨て
                if (Math.Abs(endX) <= 0.000001f) endX = 0.0f;
                if (Math.Abs(endY) <= 0.000001f) endY = 0.0f;

                //256段階の255 = Z0 の計算式↓
                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (startX + R_offsetX) * 0.01f, (startY + R_offsetY) * 0.01f);
                // Each Lines-mode segment takes exactly two vertices. With all offsets 0, a line
                // from (100, 50) to (200, 50) becomes GL (0, 1.0, 0.5) to (0, 2.0, 0.5).
                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (endX + R_offsetX) * 0.01f, (endY + R_offsetY) * 0.01f);


            }

            //■DXF内にアークが存在した場合
            foreach (Arc arc in doc.Entities.Arcs)
            {

                // Arc angles are in degrees, and the arc runs counter-clockwise from StartAngle to
                // EndAngle, as in DXF.
                center_x = (float)arc.Center.X;
                center_y = (float)arc.Center.Y;
                radius = (float)arc.Radius;
                start_angle = (float)arc.StartAngle;
                end_angle = (float)arc.EndAngle;
                //3位以下切り捨て
                if (Math.Abs(center_x) <= 0.000001f) center_x = 0.0f;
                if (Math.Abs(center_y) <= 0.000001f) center_y = 0.0f;
                if (Math.Abs(radius) <= 0.000001f) radius = 0.0f;
                if (Math.Abs(start_angle) <= 0.000001f) start_angle = 0.0f;
                if (Math.Abs(end_angle) <= 0.000001f) end_angle = 0.0f;

                startX = center_x + radius * (float)(Math.Cos(start_angle * Math.PI / 180.0));
                startY = center_y + radius * (float)(Math.Sin(start_angle * Math.PI / 180.0));
                endX = center_x + radius * (float)(Math.Cos(end_angle * Math.PI / 180.0));
                endY = center_y + radius * (float)(Math.Sin(end_angle * Math.PI / 180.0));

                //3位以下切り捨て
                if (Math.Abs(startX) <= 0.000001f) startX = 0.0f;
                if (Math.Abs(startY) <= 0.000001f) startY = 0.0f;
                if (Math.Abs(endX) <= 0.000001f) endX = 0.0f;
                if (Math.Abs(endY) <= 0.000001f) endY = 0.0f;

                //半時計回りの場合
                if (start_angle < end_angle)
                {
                    // Whole 10-degree steps in a sweep that does not cross 0 degrees. For start 30
                    // and end 75, 45 / 10 gives 4, so chords 30-40, 40-50, 50-60 and 60-70 are
                    // drawn, followed by one closing chord from 70 to 75.
                    i = (int)((end_angle - start_angle) / 10);
                    //----------------------------------------------------------------------------------------------------
                    if (i != 0)//≒10°未満の角度の場合1回目
                    {
                        // Angles are turned into radians with 3.14159F, and 0.17453290 rad is one
                        // 10-degree step, which is added j times.
                        GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                        GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F)) + center_y + R_offsetY) * 0.01f);
                        //途中の1回目以降
                        for (j = 1; j < i; j++)
                        {
                            // Chord j runs from start + 10j to start + 10(j+1) degrees; the loop
                            // leaves j equal to i, which the closing chord below reuses.
                            GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_y + R_offsetY) * 0.01f);
                            GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F * (j + 1))) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F * (j + 1))) + center_y + R_offsetY) * 0.01f);
                        }
                        //1周し終わったら同じ終点で終了
                        GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_y + R_offsetY) * 0.01f);
                        // Closing chord from the last whole step to the true end angle. When the
                        // sweep is an exact multiple of 10 it has zero length, but it still keeps
                        // the vertex count even.
                        GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(end_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(end_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                    }
                    //----------------------------------------------------------------------------------------------------
                    //インクリメントしたときに終点が計算するまでもなく0なら（開始角度も0でないと成立しない）
                    else
                    {
                        // A sweep under 10 degrees, such as 30 to 35, makes i zero and is drawn as
                        // one straight chord from start to end.
                        GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                        GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(end_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(end_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                    }
                }//左右回りの場合
                else
                {
                    // This branch covers an arc that crosses 0 degrees, or one where start equals
                    // end. For start 350 and end 20, (360 - 350 + 20) / 10 gives 3, and the angles
                    // keep rising past 360 (350, 360, 370, 380, then end at 20, which equals 380)
                    // because cos and sin repeat. Equal angles give a sweep of 360 and a full
                    // 36-step circle.
                    i = (int)((360 + -1 * start_angle + end_angle) / 10);
                    //----------------------------------------------------------------------------------------------------
                    if (i != 0)//≒10°未満の角度の場合1回目
                    {
                        GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                        GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F)) + center_y + R_offsetY) * 0.01f);
                        //途中の1回目以降
                        for (j = 1; j < i; j++)
                        {
                            GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_y + R_offsetY) * 0.01f);
                            GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F * (j + 1))) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F * (j + 1))) + center_y + R_offsetY) * 0.01f);
                        }
                        //1周し終わったら同じ終点で終了
                        GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_y + R_offsetY) * 0.01f);
                        GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(end_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(end_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                    }
                    //----------------------------------------------------------------------------------------------------
                    //インクリメントしたときに終点が計算するまでもなく0なら（開始角度も0でないと成立しない）
                    else
                    {
                        GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                        GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(end_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(end_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                    }
                }

            }


            //■DXF内に円が存在した場合
            foreach (Circle circle in doc.Entities.Circles)
            {

                // Circles have no angles, so they are always drawn as 36 chords of 10 degrees,
                // starting at angle 0 (the point centre + (radius, 0)); when j + 1 reaches 36 the
                // last chord returns to that start point.
                center_x = (float)circle.Center.X;
                center_y = (float)circle.Center.Y;
                radius = (float)circle.Radius;
                //3位以下切り捨て
                if (Math.Abs(center_x) <= 0.000001f) center_x = 0.0f;
                if (Math.Abs(center_y) <= 0.000001f) center_y = 0.0f;
                if (Math.Abs(radius) <= 0.000001f) radius = 0.0f;

                startX = center_x + radius * (float)(Math.Cos(0));
                startY = center_y + radius * (float)(Math.Sin(0));

                for (j = 0; j < 36; j++)
                {
                    //入れ子対策で頭5桁の+alphaを設定（%cos値は360周の角度で10°刻み）
                    GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(0.17453290F * j)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(0.17453290F * j)) + center_y + R_offsetY) * 0.01f);
                    GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(0.17453290F * (j + 1))) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(0.17453290F * (j + 1))) + center_y + R_offsetY) * 0.01f);
                }

            }

            //■DXF内にポリラインが存在した場合
            foreach (Polyline2D polyline in doc.Entities.Polylines2D)
            {
                // firstX and firstY remember the first vertex of an open polyline, so that its
                // wrap-around segment can be recognised and skipped.
                float firstX = 0, firstY = 0;
                bool isFirst = true;
                // Starts from the entity's IsClosed flag; an open polyline takes the filtered path
                // below.
                bool isClosed = true;//始点と終点が同じでグレーアウトするバグを解消するのに使用
                if (polyline.IsClosed == false)
                {
                    isClosed = false;
                }
                for (int i1 = 0; i1 < polyline.Vertexes.Count; i1++)
                {
                    Polyline2DVertex startVertex = polyline.Vertexes[i1];
                    // The modulo wraps the last vertex back to vertex 0, so a polyline with n
                    // vertices always yields n segments, the last one joining end to start.
                    Polyline2DVertex endVertex = polyline.Vertexes[(i1 + 1) % polyline.Vertexes.Count];

                    startX = (float)startVertex.Position.X;
                    startY = (float)startVertex.Position.Y;
                    endX = (float)endVertex.Position.X;
                    endY = (float)endVertex.Position.Y;

                    //3位以下切り捨て
                    if (Math.Abs(startX) <= 0.000001f) startX = 0.0f;
                    if (Math.Abs(startY) <= 0.000001f) startY = 0.0f;
                    if (Math.Abs(endX) <= 0.000001f) endX = 0.0f;
                    if (Math.Abs(endY) <= 0.000001f) endY = 0.0f;
                    //始点と終点が同じでグレーアウトするバグを解消するのに使用
                    if (isClosed == false && i1 == 0)
                    {
                        firstX = startX;
                        firstY = startY;
                    }

                    // Bulge 0 means a straight segment from this vertex to the next; any other
                    // value makes the segment an arc, with the sign giving its direction.
                    if ((startVertex.Bulge == 0))
                    {
                        //3位以下切り捨て
                        if (Math.Abs(startX) <= 0.000001f) startX = 0.0f;
                        if (Math.Abs(startY) <= 0.000001f) startY = 0.0f;
                        if (Math.Abs(endX) <= 0.000001f) endX = 0.0f;
                        if (Math.Abs(endY) <= 0.000001f) endY = 0.0f;
                        //始点と終点が同じならisClosed==false(開いている)
                        if (isClosed)
                        {
                            GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (startX + R_offsetX) * 0.01f, (startY + R_offsetY) * 0.01f);
                            GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (endX + R_offsetX) * 0.01f, (endY + R_offsetY) * 0.01f);
                        }
                        else
                        {
                            // For an open polyline, the last straight segment, ending on the first
                            // vertex is dropped, which removes the wrap-around segment created by
                            // the modulo above. With vertices (0,0), (10,0) and (10,5), the
                            // segment from (10,5) to (0,0) is skipped.
                            if (endX != firstX || endY != firstY || i1 < polyline.Vertexes.Count - 1)//終点と始点が違うか最後の線分でないとき
                            {
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (startX + R_offsetX) * 0.01f, (startY + R_offsetY) * 0.01f);
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (endX + R_offsetX) * 0.01f, (endY + R_offsetY) * 0.01f);
                            }
                        }
                    }
                    else//bulgeが設定されている場合
                    {
                        // Bulge is the tangent of a quarter of the included angle, so |bulge| *
                        // chord / 2 is the arc's sagitta (stored in angle), and radius = chord² /
                        // (8 * sagitta) + sagitta / 2. For a chord from (0,0) to (10,0) with bulge
                        // 0.5: distance 10, sagitta 2.5, radius 100 / 20 + 1.25 = 6.25. Bulge 1
                        // gives radius 5, a half circle.
                        double bulge = startVertex.Bulge;
                        double distance = Math.Sqrt(Math.Pow(endX - startX, 2) + Math.Pow(endY - startY, 2));

                        // 弧の半径を計算
                        double angle = Math.Abs(bulge) * distance / 2;
                        radius = (float)(Math.Pow(distance, 2) / (8 * angle) + angle * 0.5);
                        // Calculate arc center coordinates
                        double midPointX = (startX + endX) / 2;
                        double midPointY = (startY + endY) / 2;
                        // The centre lies on the chord's perpendicular bisector, at a distance of
                        // sqrt(r² - (d/2)²) from the midpoint along the left normal (-dy, dx) / d.
                        // Continuing the example, sqrt(39.0625 - 25) = 3.75, so the offset is (0,
                        // 3.75).
                        double perpendicularOffsetX = -(endY - startY) * (Math.Sqrt(Math.Max(0, radius * radius - ((distance / 2) * (distance / 2)))) / distance);
                        double perpendicularOffsetY = (endX - startX) * (Math.Sqrt(Math.Max(0, radius * radius - ((distance / 2) * (distance / 2)))) / distance);
                        // A positive bulge keeps the left side and a negative one the right. Above
                        // |bulge| 1 the arc exceeds a half circle and the centre moves to the
                        // other side of the chord. The example centre becomes (5, 3.75).
                        double direction = (bulge < 0) ? -1 : 1;
                        if (Math.Abs(bulge) > 1) direction *= -1;
                        center_x = (float)(midPointX + perpendicularOffsetX * direction);
                        center_y = (float)(midPointY + perpendicularOffsetY * direction);

                        // Half Arc Calculate start and end angles
                        double startRadians, endRadians;
                        // Swapping the endpoints for a negative bulge turns a clockwise arc into
                        // the same arc traversed counter-clockwise, so the stepping code below
                        // only ever walks angles upward.
                        if (bulge < 0)
                        {
                            (startX, endX) = (endX, startX);
                            (startY, endY) = (endY, startY);
                        }

                        // Atan2 returns -180 to 180 degrees, which is normalised to 0 to 360
                        // below. In the example, the start (0,0) lies at 216.87 and the end (10,0)
                        // at 323.13, a sweep of 106.26 drawn as 10 full chords plus a closing one.
                        startRadians = Math.Atan2(startY - center_y, startX - center_x);
                        endRadians = Math.Atan2(endY - center_y, endX - center_x);
                        start_angle = (float)(startRadians * 180.0 / Math.PI);
                        end_angle = (float)(endRadians * 180.0 / Math.PI);

                        //角度を0-360度に正規化
                        if (start_angle < 0) start_angle += 360;
                        if (end_angle < 0) end_angle += 360;

                        //半時計回りの場合
                        if (start_angle < end_angle)
                        {

                            // Same 10-degree stepping as for Arc entities, here using the computed
                            // centre, radius and angles.
                            i = (int)((end_angle - start_angle) / 10);
                            //----------------------------------------------------------------------------------------------------
                            if (i != 0)//≒10°未満の角度の場合1回目
                            {
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F)) + center_y + R_offsetY) * 0.01f);
                                //途中の1回目以降
                                for (j = 1; j < i; j++)
                                {
                                    GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_y + R_offsetY) * 0.01f);
                                    GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F * (j + 1))) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F * (j + 1))) + center_y + R_offsetY) * 0.01f);
                                }
                                //1周し終わったら同じ終点で終了
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_y + R_offsetY) * 0.01f);
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(end_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(end_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                            }
                            //----------------------------------------------------------------------------------------------------
                            //インクリメントしたときに終点が計算するまでもなく0なら（開始角度も0でないと成立しない）
                            else
                            {
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(end_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(end_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                            }
                        }//左右回りの場合
                        else
                        {
                            // Sweep that crosses 0 degrees: start 300 and end 30 give (360 - 300 +
                            // 30) / 10 = 9 whole steps.
                            i = (int)((360 + -1 * start_angle + end_angle) / 10);
                            //----------------------------------------------------------------------------------------------------
                            if (i != 0)//≒10°未満の角度の場合1回目
                            {
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F)) + center_y + R_offsetY) * 0.01f);
                                //途中の1回目以降
                                for (j = 1; j < i; j++)
                                {
                                    GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_y + R_offsetY) * 0.01f);
                                    GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F * (j + 1))) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F * (j + 1))) + center_y + R_offsetY) * 0.01f);
                                }
                                //1周し終わったら同じ終点で終了
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180 + 0.17453290F * j)) + center_y + R_offsetY) * 0.01f);
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(end_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(end_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                            }
                            //----------------------------------------------------------------------------------------------------
                            //インクリメントしたときに終点が計算するまでもなく0なら（開始角度も0でないと成立しない）
                            else
                            {
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(start_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(start_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                                GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (radius * (float)(Math.Cos(end_angle * 3.14159F / 180)) + center_x + R_offsetX) * 0.01f, (radius * (float)(Math.Sin(end_angle * 3.14159F / 180)) + center_y + R_offsetY) * 0.01f);
                            }
                        }
                    }
                }
            }
            //楕円
            foreach (Ellipse ellipse in doc.Entities.Ellipses)
            {
                // Ellipses are flattened into D_F1tELL chords of equal angle, from the entity's
                // start parameter to its end (0-360 for a full ellipse).
                Vector2 center = new Vector2(ellipse.Center.X, ellipse.Center.Y);
                // int.Parse throws a FormatException if the setting is not an integer, and a count
                // of 0 or less draws nothing. With 72, each chord spans 5 degrees.
                for (int chordCount = int.Parse(Properties.Settings.Default.D_F1tELL), k7 = 0; k7 < chordCount; k7++)
                {
                    start_angle = (float)(k7 * 360d / chordCount);
                    end_angle = (float)((k7 + 1) * 360d / chordCount);
                    start_angle = EllipseAngle(ellipse, start_angle); end_angle = EllipseAngle(ellipse, end_angle);
                    // GetEllipsePoint receives the centre, both axes, the angle in degrees and the
                    // rotation; the returned points go through the same snapping and mapping as
                    // lines.
                    Vector2 startPoint = GetEllipsePoint(center, ellipse.MajorAxis, ellipse.MinorAxis, start_angle, ellipse.Rotation);
                    Vector2 endPoint = GetEllipsePoint(center, ellipse.MajorAxis, ellipse.MinorAxis, end_angle, ellipse.Rotation);

                    startX = (float)startPoint.X;
                    startY = (float)startPoint.Y;
                    endX = (float)endPoint.X;
                    endY = (float)endPoint.Y;

                    //3位以下切り捨て
                    if (Math.Abs(startX) <= 0.000001f) startX = 0.0f;
                    if (Math.Abs(startY) <= 0.000001f) startY = 0.0f;
                    if (Math.Abs(endX) <= 0.000001f) endX = 0.0f;
                    if (Math.Abs(endY) <= 0.000001f) endY = 0.0f;
                    //↓256段階の255 = Z0 の計算式
                    GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (startX + R_offsetX) * 0.01f, (startY + R_offsetY) * 0.01f);
                    GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (endX + R_offsetX) * 0.01f, (endY + R_offsetY) * 0.01f);

                }
            }
            foreach (Spline spline in doc.Entities.Splines)
            {
                // 固定の分割数で補間を行う 
                double dT = SplineStep();

                List<Vector2> interpolatedPoints = new List<Vector2>();
                // The evaluated range runs from the first knot value to the last.
                double uStart = spline.Knots[0];
                double uEnd = spline.Knots[spline.Knots.Length - 1];

                // 開始点を追加
                Vector3 startPoint = EvaluateSplinePoint(spline, uStart);
                interpolatedPoints.Add(new Vector2(startPoint.X, startPoint.Y));

                // 等間隔のパラメータで補間を行う（補間点の重複を防ぐ） 
                double u = uStart;
                Vector3? lastPoint = startPoint;

                // With knots 0 to 1 and dT 0.25, u takes 0.25, 0.5, 0.75 and 1.0, giving five
                // points including the start. The clamp makes the last step land exactly on uEnd:
                // steps of 0.3 give 0.3, 0.6, 0.9 and then 1.0.
                while (u < uEnd)
                {
                    u += dT;
                    if (u > uEnd) u = uEnd; // 最後の補間点が補間範囲を超えないように調整 

                    Vector3 point = EvaluateSplinePoint(spline, u);
                    // A point is kept only if it lies more than 1e-6 from the last kept one, so
                    // parameters that evaluate to the same position add no zero-length segment.
                    if (lastPoint == null || DistanceBetweenPoints(lastPoint.Value, point) > 1e-6)
                    {
                        interpolatedPoints.Add(new Vector2(point.X, point.Y));
                        lastPoint = point;
                    }
                }

                // 終点を追加（既に追加されていない場合） 
                Vector3 endPoint = EvaluateSplinePoint(spline, uEnd);
                // The loop already ends at u equal to uEnd, so this check normally finds the end
                // point present and adds nothing.
                if (DistanceBetweenPoints(lastPoint.Value, endPoint) > 1e-6)
                {
                    interpolatedPoints.Add(new Vector2(endPoint.X, endPoint.Y));
                }

                // 補間点を連続した線分として描画 
                for (int jS = 0; jS < interpolatedPoints.Count - 1; jS++)
                {
                    // Only the X and Y of spline points are drawn, and each pair of consecutive
                    // kept points becomes one chord.
                    Vector2 startV = interpolatedPoints[jS];
                    Vector2 endV = interpolatedPoints[jS + 1];

                    if (startV.Equals(endV))
                    {
                        continue; // 重複する点がある場合は描画をスキップ 
                    }

                    GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (startV.X + R_offsetX) *0.01f, (startV.Y + R_offsetY) * 0.01f);
                    GL.Vertex3((drawZ + R_offsetZ) * 0.01f, (endV.X + R_offsetX) * 0.01f, (endV.Y + R_offsetY) * 0.01f);
                }
            }

            // Closes the single batch opened before the line loop; every entity type above must
            // have emitted an even number of vertices.
            GL.End();
        }

        //Dxf.net
        #region OffsetCalclation
        // 直線のオフセット計算
        public static void OffsetLine(float sx, float sy, float ex, float ey, float offset, out float osx, out float osy, out float oex, out float oey)
        {
            // 直線の方向ベクトルを計算
            double dx = ex - sx;
            // Shifts the segment by offset along its left normal (-dy, dx) / len, so a positive
            // offset moves it to the left of the start-to-end direction: (0,0)-(10,0) with offset
            // 2 gives (0,2)-(10,2). Start and end must differ, because a zero len makes the
            // division produce NaN coordinates.
            double dy = ey - sy;
            double len = Math.Sqrt(dx * dx + dy * dy);

            // 法線ベクトルを計算
            double nx = -dy / len * offset;
            double ny = dx / len * offset;

            // オフセットされた線分の座標を計算
            osx = (float)(sx + nx);
            osy = (float)(sy + ny);
            oex = (float)(ex + nx);
            oey = (float)(ey + ny);
        }

        // 円弧のオフセット計算
        public static void OffsetArc(float cx, float cy, float radius, float startAngle, float endAngle, float offset, out float startX, out float startY, out float endX, out float endY, out float newRadius)
        {
            // Only the radius changes, and the endpoints are placed at the original start and end
            // angles (in degrees) on radius + offset. Centre (0,0), radius 5, offset -1 and start
            // 90 give (0, 4). An offset below -radius makes newRadius negative, which puts the
            // points on the opposite side of the centre.
            newRadius = radius + offset;
            startX = cx + newRadius * (float)Math.Cos(startAngle * Math.PI / 180.0);
            startY = cy + newRadius * (float)Math.Sin(startAngle * Math.PI / 180.0);
            endX = cx + newRadius * (float)Math.Cos(endAngle * Math.PI / 180.0);
            endY = cy + newRadius * (float)Math.Sin(endAngle * Math.PI / 180.0);
        }
        #endregion
        //Dxf.net_End
        private void radioButtonCAM_Cen_CheckedChanged(object sender, EventArgs e)
        {
            // Visibility follows radioButtonCAM_Cir.Checked rather than the sender, so the result
            // is the same whichever radio button raised the event.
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
        }

        private void 置換ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // One Form6 instance is reused; a new one is made only when none exists or the
            // previous window was closed and disposed.
            if (form6 == null || form6.IsDisposed)
            {
                form6 = new Form6();
                form6.MaximizeBox = false;
            }
            // Activate brings an already open window to the front. The current textBox1 text is
            // then copied into it, kept in Settings as D_F6textBox1First, and Form1Instance is
            // pointed at this form on every use of the menu item.
            form6.Show();
            form6.Activate();

            //置換2
            //置換2-表示
            form6.F6textBox1.Text = textBox1.Text;
            //置換2-値の保持
            Properties.Settings.Default.D_F6textBox1First = textBox1.Text;
            //置換2-Form1ポインタ
            Form1Instance = this;
        }

        private void buttonAtoL_Click(object sender, EventArgs e)
        {
            // The whole program text is passed through NC_G0203chengeG01 with 0.5f and replaced by
            // the result in one assignment.
            textBox1.Text = NC_G0203chengeG01(textBox1.Text, 0.5f);

        }
    }
}
