/*
 * Reads a DXF drawing with netDxf and previews it as OpenGL line segments, all inside one method
 * of Form1. When marker checking is enabled in the settings, the first circle whose layer name
 * contains the configured marker name becomes the marker. That marker is drawn in dark red, its
 * centre is negated into an offset, and lines, arcs, 2D polylines, ellipses and splines are then
 * drawn in dark red at their file coordinates. A second pass always runs and draws lines, arcs,
 * circles, polylines, ellipses and splines in white with that offset added, so the marker centre
 * lands on (0,0); with no marker the offset is zero. Every batch uses BeginMode.Lines, so vertices
 * are always emitted in pairs, each scaled by 0.01 with z = 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SOLBENEX.Properties;
using System.Data.OleDb;
using Microsoft.VisualBasic;

using OpenTK.Graphics.OpenGL;
using netDxf;
using netDxf.Entities;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        #region DXFファイルを開く
        //******************************************************************************
        //Sub DxfFileOpen
        //引  数：sFileName
        //戻 り 値：なし
        //処理説明：DXFファイルの読み込み、演算子座標原点処理（オプション）
        //******************************************************************************
        public void DxfFileOpen (string sFileName)
        {
            //DXFファイルを開く
            if (sFileName == "" || fileKind != 2) return;
            // iFor serves both as the count of whole 10-degree steps and as the loop counter, and
            // the arc code reads its value after the loop ends, so it must stay a single variable
            // shared by both roles.
            int iFor;
            // Scratch values shared by every entity loop below: fsx/fsy/fradius hold a centre and
            // radius, fx0..fy1 the two ends of a segment, and fst_angle/fed_angle angles in
            // degrees; each loop overwrites them before it reads them.
            float fx, fy, fx0, fy0, fx1, fy1, fsx, fsy, fradius, fst_angle, fed_angle;
            // fofx/fofy are added to every coordinate in the white pass; they stay 0 unless a
            // marker circle is found, so without a marker the white drawing sits at the file's own
            // coordinates.
            float fofx = 0; // initialize offset X to 0
            float fofy = 0; // initialize offset Y to 0
            // Decides below whether the red pass at file coordinates runs at all.
            bool bHasOp = false; // set default to false (not found)

            // Declared outside the try so that both the direct load and the fallback can assign it
            // before drawing starts.
            DxfDocument dxf;
            try
            {
                // Loads sDXFfileName. The exception filter sends only the unsupported-version
                // error to the fallback; an exception thrown inside that fallback is not caught by
                // the second catch clause and leaves this method.
                dxf = DxfDocument.Load(sDXFfileName);
            }
            catch (Exception ex) when (ex.Message.Contains("DXF file version not supported"))
            {
                // Fallback: change header version and retry
                dxf = DxfTextChange(sDXFfileName);
            }
            catch (Exception ex)
            {
                // Any other load failure shows the message and returns before any GL call, so
                // nothing is drawn and no Begin is left without its End.
                MessageBox.Show(
                    "DXF形式のファイルを読込む際にエラーが発生しました:\n" + ex.Message,
                    "エラー",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // finding of the design of the origin of operator for ooENGRAVE・ROUTER
            var circles = dxf.Entities.Circles;
            // Marker search: only the first circle that passes the test below counts, because of
            // the break; when D_F2OriginCheck is false no circle passes and bHasOp stays false.
            foreach (Circle item in circles)
            {
                // Values within 0.000001 of zero are snapped to exactly 0, e.g. a centre X of 3e-7
                // becomes 0; every coordinate read in this method goes through the same snapping.
                fsx = Math.Abs((float)item.Center.X) <= .000001 ? 0 : (float)item.Center.X;
                fsy = Math.Abs((float)item.Center.Y) <= .000001 ? 0 : (float)item.Center.Y;
                fradius = Math.Abs((float)item.Radius) <= .000001 ? 0 : (float)item.Radius;
                fx0 = fsx + fradius * (float)Math.Cos(0 * Math.PI / 180);
                fy0 = fsy + fradius * (float)Math.Sin(0 * Math.PI / 180);
                // The layer test is a case-sensitive substring match, so any layer whose name
                // contains D_tOriginName qualifies, not only an exact name.
                if (Settings.Default.D_F2OriginCheck == true && 
                    // netDxf 2.x: item.Layer is a TableObject, compare its Name
                    item.Layer.Name.Contains(Settings.Default.D_tOriginName))
                {
                    // Width and colour are set before Begin, because OpenGL does not accept a
                    // line-width change between Begin and End.
                    GL.LineWidth(1f);
                    GL.Color3(0.7, 0.0, 0.0);

                    GL.Begin(BeginMode.Lines);

                    // 36 steps of 10 degrees trace the circle as a polygon: step i pairs the
                    // points at i·10 and (i+1)·10 degrees, and the last pair ends at 360 degrees,
                    // which meets the first point.
                    for (iFor = 0; iFor < 36; iFor++)
                    {
                        GL.Vertex3((fradius * (float)Math.Cos(10 * (Math.PI / 180) * iFor) + fsx) * .01, (fradius * (float)Math.Sin(10 * (Math.PI / 180) * iFor) + fsy) * .01, 0);
                        GL.Vertex3((fradius * (float)Math.Cos(10 * (Math.PI / 180) * (iFor + 1)) + fsx) * .01, (fradius * (float)Math.Sin(10 * (Math.PI / 180) * (iFor + 1)) + fsy) * .01, 0);
                        // Each step also emits two pairs spanning the horizontal and vertical
                        // diameters, drawing a cross through the centre; six vertices per step
                        // keep the Lines pairing intact.
                        GL.Vertex3((fsx + fradius) * .01, fsy * .01, 0);
                        GL.Vertex3((fsx - fradius) * .01, fsy * .01, 0);
                        GL.Vertex3(fsx * .01, (fsy + fradius) * .01, 0);
                        GL.Vertex3(fsx * .01, (fsy - fradius) * .01, 0);
                    }
                    // The marker batch is closed here because Begin calls cannot nest and the red
                    // pass below opens its own batch.
                    GL.End();

                    bHasOp = true; // set true when the design of the origin is found
                    // The offset is the negated marker centre. Example: a marker at (120, 45)
                    // gives fofx = -120 and fofy = -45, so a white point at (220, 45) is drawn at
                    // (100, 0), i.e. GL (1.0, 0).
                    fofx = -1 * fsx; // save difference of coordinate value of origin
                    fofy = -1 * fsy;
                    // Stops at the first marker; later circles on a matching layer are treated as
                    // ordinary circles in the white pass.
                    break;
                }
            }

            // The red pass runs only when a marker exists and adds no offset, so the view shows
            // the drawing in red where the file puts it and in white shifted to the marker.
            if (bHasOp == true)
            {
                GL.LineWidth(1f);
                GL.Color3(0.7, 0.0, 0.0);
                // One Begin/End spans every red entity type; circles are not part of this batch,
                // the marker circle alone having been drawn red above.
                GL.Begin(BeginMode.Lines);

                // LINE entities
                var lines = dxf.Entities.Lines;
                // Each line becomes one vertex pair scaled by 0.01, e.g. a start point of (250,
                // -100) goes out as (2.5, -1.0).
                foreach (Line item in lines)
                {
                    fx0 = Math.Abs((float)item.StartPoint.X) <= .000001 ? 0 : (float)item.StartPoint.X;
                    fy0 = Math.Abs((float)item.StartPoint.Y) <= .000001 ? 0 : (float)item.StartPoint.Y;
                    fx1 = Math.Abs((float)item.EndPoint.X) <= .000001 ? 0 : (float)item.EndPoint.X;
                    fy1 = Math.Abs((float)item.EndPoint.Y) <= .000001 ? 0 : (float)item.EndPoint.Y;

                    GL.Vertex3(fx0 * .01, fy0 * .01, 0);
                    GL.Vertex3(fx1 * .01, fy1 * .01, 0);
                }

                // ARC entities
                var arcs = dxf.Entities.Arcs;
                foreach (Arc item in arcs)
                {
                    // Arc start and end angles are in degrees, and the arc runs counter-clockwise
                    // from start to end; the drawing below works only from centre, radius and
                    // these two angles.
                    fsx = Math.Abs((float)item.Center.X) <= .000001 ? 0 : (float)item.Center.X;
                    fsy = Math.Abs((float)item.Center.Y) <= .000001 ? 0 : (float)item.Center.Y;
                    fradius = Math.Abs((float)item.Radius) <= .000001 ? 0 : (float)item.Radius;
                    fst_angle = Math.Abs((float)item.StartAngle) <= .000001 ? 0 : (float)item.StartAngle;
                    fed_angle = Math.Abs((float)item.EndAngle) <= .000001 ? 0 : (float)item.EndAngle;
                    fx0 = fsx + fradius * (float)Math.Cos(fst_angle * Math.PI / 180);
                    fy0 = fsy + fradius * (float)Math.Sin(fst_angle * Math.PI / 180);
                    fx1 = fsx + fradius * (float)Math.Cos(fed_angle * Math.PI / 180);
                    fy1 = fsy + fradius * (float)Math.Sin(fed_angle * Math.PI / 180);
                    fx0 = Math.Abs(fx0) <= .000001 ? 0 : fx0;
                    fy0 = Math.Abs(fy0) <= .000001 ? 0 : fy0;
                    fx1 = Math.Abs(fx1) <= .000001 ? 0 : fx1;
                    fy1 = Math.Abs(fy1) <= .000001 ? 0 : fy1;

                    // Picks the sweep: when start < end it is end - start; otherwise the arc
                    // passes through 0 degrees and the sweep is 360 - start + end. Equal angles
                    // take the else branch and give a full 360-degree sweep.
                    if (fst_angle < fed_angle)
                    {
                        // Whole 10-degree steps in the sweep, truncated; e.g. start 30 and end 95
                        // give a sweep of 65 and iFor = 6.
                        iFor = (int)((fed_angle - fst_angle) / 10f);
                        if (iFor != 0f)
                        {
                            // The first chord runs from the start angle to start + 10 degrees (30
                            // to 40 in the example).
                            GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                            GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsy) * .01, 0);
                            // Steps i = 1 .. n-1 draw start + 10·i to start + 10·(i+1); in the
                            // example that is 40-50 through 80-90.
                            for (iFor = 1; iFor < (int)((fed_angle - fst_angle) / 10); iFor++)
                            {
                                GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                                GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsy) * .01, 0);
                            }
                            // After the loop iFor equals n, so this pair joins start + 10·n to the
                            // true end angle: 90 to 95 in the example. When the sweep is an exact
                            // multiple of 10 this last chord collapses to almost nothing.
                            GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                            GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                        }
                        else
                        {
                            // Sweep under 10 degrees (iFor is 0): the arc becomes a single chord
                            // from start to end, e.g. 30 to 37.
                            GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                            GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                        }
                    }
                    else
                    {
                        // Wrapped sweep example: start 350 and end 20 give (360 - 350 + 20) / 10 =
                        // 3 steps, at 350, 360 and 370 degrees, then the final chord from 380 to
                        // 20, which name the same point.
                        iFor = (int)((360 - fst_angle + fed_angle) / 10);
                        if (iFor != 0f)
                        {
                            GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                            GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsy) * .01, 0);
                            // Angles past 360 need no reduction here, because cosine and sine
                            // repeat every 360 degrees.
                            for (iFor = 1; iFor < (int)((360 - fst_angle + fed_angle) / 10); iFor++)
                            {
                                GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                                GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsy) * .01, 0);
                            }
                            GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                            GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                        }
                        else
                        {
                            // A wrapped sweep under 10 degrees, e.g. 355 to 3, is likewise drawn
                            // as one chord.
                            GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                            GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                        }
                    }
                }

                // LWPOLYLINE entities
                var polylines = dxf.Entities.Polylines2D;
                // Vertex i pairs with vertex (i+1) mod Count, so with 4 vertices the segments are
                // 0-1, 1-2, 2-3 and 3-0; the last one closes the shape and is filtered out below
                // for open polylines. No vertices draw nothing, and a single vertex pairs with
                // itself.
                foreach (Polyline2D item in polylines)
                {
                    float fxpolyl_start = 0;
                    float fypolyl_start = 0;
                    bool bClosed = true; // set true when closed LWPOLYLINE
                    if (item.IsClosed == false) bClosed = false;

                    for (int ii = 0; ii < item.Vertexes.Count; ii++)
                    {
                        Polyline2DVertex vertex = item.Vertexes[ii];
                        Polyline2DVertex nextVertex = item.Vertexes[(ii + 1) % item.Vertexes.Count];

                        fx0 = Math.Abs((float)vertex.Position.X) <= .000001 ? 0 : (float)vertex.Position.X;
                        fy0 = Math.Abs((float)vertex.Position.Y) <= .000001 ? 0 : (float)vertex.Position.Y;
                        fx1 = Math.Abs((float)nextVertex.Position.X) <= .000001 ? 0 : (float)nextVertex.Position.X;
                        fy1 = Math.Abs((float)nextVertex.Position.Y) <= .000001 ? 0 : (float)nextVertex.Position.Y;

                        // For an open polyline the first vertex is remembered at ii == 0, before
                        // any segment is compared with it.
                        if (bClosed == false)
                        {
                            if (ii == 0)
                            {
                                fxpolyl_start = fx0;
                                fypolyl_start = fy0;
                            }
                        }
                        // A bulge of 0 is a straight segment; any other value makes the segment
                        // from this vertex to the next an arc.
                        if (vertex.Bulge == 0)
                        {
                            if (bClosed == true)
                            {
                                // A closed polyline draws every straight segment, including the
                                // closing edge from the last vertex back to the first.
                                GL.Vertex3(fx0 * .01f, fy0 * .01f, 0);
                                GL.Vertex3(fx1 * .01f, fy1 * .01f, 0);
                            }
                            else
                            {
                                // An open polyline drops only its last straight segment, whose end equals the
                                // first vertex; this removes the wrap-around edge made by the
                                // modulo, but not an inner straight edge that returns exactly to
                                // the start point. Arc segments are not tested this way.
                                if (fx1 != fxpolyl_start || fy1 != fypolyl_start || ii < item.Vertexes.Count - 1)
                                {
                                    GL.Vertex3(fx0 * .01f, fy0 * .01f, 0);
                                    GL.Vertex3(fx1 * .01f, fy1 * .01f, 0);
                                }
                            }
                        }
                        else
                        {
                            // In DXF the bulge is the tangent of a quarter of the arc's included
                            // angle, and a positive sign means counter-clockwise from this vertex
                            // to the next.
                            double dBulge = vertex.Bulge;
                            double dChord = Math.Sqrt(Math.Pow(fx1 - fx0, 2) + Math.Pow(fy1 - fy0, 2));
                            // Sagitta s = |bulge|·chord/2 and radius r = chord²/(8s) + s/2.
                            // Example: chord (0,0)-(10,0) with bulge 0.5 gives chord 10, s = 2.5
                            // and r = 100/20 + 1.25 = 6.25; a bulge of 1 (half circle) gives s = 5
                            // and r = 5.
                            double dSagitta = Math.Abs(dBulge) * dChord / 2;
                            fradius = (float)(Math.Pow(dChord, 2) / (8 * dSagitta) + dSagitta * 0.5);
                            double dMidPointX = (fx0 + fx1) / 2;
                            double dMidPointY = (fy0 + fy1) / 2;
                            // (-dy, dx) is the chord turned 90 degrees to the left, with the
                            // chord's own length; scaling it by sqrt(r² - (chord/2)²)/chord leaves
                            // the distance from the midpoint to the centre. Example: sqrt(39.0625
                            // - 25) = 3.75, giving the vector (0, 3.75).
                            double dDirectionX = -(fy1 - fy0) * (Math.Sqrt(Math.Max(0, (fradius) * (fradius) - (dChord / 2) * (dChord / 2))) / dChord) ;
                            double dDirectionY = (fx1 - fx0) * (Math.Sqrt(Math.Max(0, (fradius) * (fradius) - (dChord / 2) * (dChord / 2))) / dChord);
                            // A positive bulge below a half circle keeps the centre on the left of
                            // the chord; |bulge| > 1 means more than a half circle and moves it to
                            // the other side, and a negative bulge mirrors both cases. The example
                            // centre is (5, 3.75), which is 6.25 from (0,0).
                            double dSign = dBulge < 0 ? -1 : 1;
                            if (Math.Abs(dBulge) > 1) dSign = dSign * -1;
                            fsx = (float)(dMidPointX + dDirectionX * dSign);
                            fsy = (float)(dMidPointY + dDirectionY * dSign);

                            double dStartAngle, dEndAngle;
                            // For a negative bulge the ends are swapped, so the same curve can
                            // always be drawn counter-clockwise from fx0 to fx1, as the ARC code
                            // expects.
                            if (dBulge < 0)
                            {
                                float fswap_x = fx0;
                                float fswap_y = fy0;
                                fx0 = fx1;
                                fy0 = fy1;
                                fx1 = fswap_x;
                                fy1 = fswap_y;
                            }

                            // Atan2 gives -180..180 degrees; negatives are shifted into 0..360 to
                            // match the ARC logic. Example: the start becomes about 216.87 and the
                            // end about 323.13, a sweep of about 106.26 that passes 270, so the
                            // arc bulges below the chord and reaches y = 3.75 - 6.25 = -2.5.
                            dStartAngle = Math.Atan2(fy0 - fsy, fx0 - fsx);
                            dEndAngle = Math.Atan2(fy1 - fsy, fx1 - fsx);
                            fst_angle = (float)(dStartAngle * 180 / Math.PI);
                            fed_angle = (float)(dEndAngle * 180 / Math.PI);
                            if (fst_angle < 0) fst_angle = fst_angle + 360;
                            if (fed_angle < 0) fed_angle = fed_angle + 360;
                            // From here the tessellation repeats the ARC code, using the radius
                            // and centre just derived from the bulge.
                            if (fst_angle < fed_angle)
                            {
                                // In the bulge example n = 10: chords from 216.87 in 10-degree
                                // steps up to 316.87, then a final chord to 323.13.
                                iFor = (int)((fed_angle - fst_angle) / 10);
                                if (iFor != 0f)
                                {
                                    GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                                    GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsy) * .01, 0);
                                    for (iFor = 1; iFor < (int)((fed_angle - fst_angle) / 10); iFor++)
                                    {
                                        GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                                        GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsy) * .01, 0);
                                    }
                                    GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                                    GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                                }
                                else
                                {
                                    GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                                    GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                                }
                            }
                            else
                            {
                                // This branch handles bulge arcs that pass 0 degrees, e.g. from
                                // 300 to 40, a sweep of 100.
                                iFor = (int)((360 - fst_angle + fed_angle) / 10);
                                if (iFor != 0f)
                                {
                                    GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                                    GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsy) * .01, 0);
                                    for (iFor = 1; iFor < (int)((360 - fst_angle + fed_angle) / 10); iFor++)
                                    {
                                        GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                                        GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsy) * .01, 0);
                                    }
                                    GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                                    GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                                }
                                else
                                {
                                    GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                                    GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                                }
                            }
                        }
                    }
                }

                // ELLIPSE entities
                var ellipses = dxf.Entities.Ellipses;

                // Each ellipse is split into numPoints chords, with D_F1tELL read again for every
                // ellipse; int.Parse throws on text that is not an integer, and nothing here
                // catches it. Chord i runs from i/n·360 to (i+1)/n·360 degrees, so n = 72 gives
                // 5-degree steps ending at 360.
                foreach (var item in ellipses)
                {
                    // Only X and Y of the centre are kept; everything is drawn flat at z = 0.
                    netDxf.Vector2 center = new netDxf.Vector2(item.Center.X, item.Center.Y);
                    int numPoints = int.Parse(Settings.Default.D_F1tELL);
                    for (int i = 0; i < numPoints; i++)
                    {
                        fst_angle = (float)((double)i / numPoints * 360);
                        fed_angle = (float)((double)(i + 1) / numPoints * 360);
                        // 楕円弧では、その 0〜360° を弧の始点〜終点へ写す
                        fst_angle = EllipseAngle(item, fst_angle); fed_angle = EllipseAngle(item, fed_angle);
                        // Both ends of each chord come from GetEllipsePoint, given the centre,
                        // both axes, the angle in degrees and item.Rotation.
                        netDxf.Vector2 point1 = GetEllipsePoint(center, item.MajorAxis, item.MinorAxis, fst_angle, item.Rotation);
                        netDxf.Vector2 point2 = GetEllipsePoint(center, item.MajorAxis, item.MinorAxis, fed_angle, item.Rotation);

                        fx0 = Math.Abs((float)point1.X) <= .000001 ? 0 : (float)point1.X;
                        fy0 = Math.Abs((float)point1.Y) <= .000001 ? 0 : (float)point1.Y;
                        fx1 = Math.Abs((float)point2.X) <= .000001 ? 0 : (float)point2.X;
                        fy1 = Math.Abs((float)point2.Y) <= .000001 ? 0 : (float)point2.Y;

                        GL.Vertex3(fx0 * .01, fy0 * .01, 0);
                        GL.Vertex3(fx1 * .01, fy1 * .01, 0);
                    }
                }

                // SPLINE entities
                var splines = dxf.Entities.Splines;

                // The step size comes from D_F1tSPL through double.Parse, which reads it using the
                // current culture's number format. Sampling runs over the parameter range from the
                // first knot to the last.
                foreach (var item in splines)
                {
                    double t = SplineStep();
                    List<netDxf.Vector2> splinePoints = new List<netDxf.Vector2>();
                    double startTime = item.Knots[0];
                    double endTime = item.Knots[item.Knots.Length - 1];
                    netDxf.Vector3 startPoint = EvaluateSplinePoint(item, startTime);
                    splinePoints.Add(new netDxf.Vector2(startPoint.X, startPoint.Y));
                    double currentTime = startTime;
                    netDxf.Vector3? lastValidPoint = startPoint;
                    // Example: knots 0..1 with a step of 0.3 evaluate 0.3, 0.6, 0.9, then 1.2
                    // clamped to 1.0; the loop ends because currentTime now equals endTime.
                    while (currentTime < endTime)
                    {
                        currentTime += t;
                        if (currentTime > endTime) currentTime = endTime;
                        netDxf.Vector3 point = EvaluateSplinePoint(item, currentTime);
                        // A sample is kept only if it lies more than 0.000001 from the last kept
                        // point; lastValidPoint always holds a value here, having started at
                        // startPoint.
                        if (lastValidPoint.HasValue && DistanceBetweenPoints(lastValidPoint.Value, point) > 0.000001)
                        {
                            splinePoints.Add(new netDxf.Vector2(point.X, point.Y));
                            lastValidPoint = point;
                        }
                    }
                    // The end point is added only if it is not already the last kept point; the
                    // clamped final step normally added it, so this matters when that step was
                    // dropped as too close.
                    netDxf.Vector3 endPoint = EvaluateSplinePoint(item, endTime);
                    if (DistanceBetweenPoints(lastValidPoint.Value, endPoint) > 0.000001)
                    {
                        splinePoints.Add(new netDxf.Vector2(endPoint.X, endPoint.Y));
                    }
                    // n kept points give n - 1 chords, each from one kept point to the next.
                    for (int i = 0; i < splinePoints.Count - 1; i++)
                    {
                        netDxf.Vector2 p1 = splinePoints[i];
                        netDxf.Vector2 p2 = splinePoints[i + 1];
                        // Exact equality check; a pair of identical points would otherwise emit a
                        // zero-length line.
                        if (!p1.Equals(p2))
                        {
                            GL.Vertex3(p1.X * .01, p1.Y * .01, 0);
                            GL.Vertex3(p2.X * .01, p2.Y * .01, 0);
                        }
                    }
                }

                // Closes the red batch opened before the LINE loop.
                GL.End();
            }

            // Move drawing
            GL.LineWidth(1f);
            GL.Color3(1.0, 1.0, 1.0);
            GL.Begin(BeginMode.Lines);

            // LINE entities (offset version)
            var lines2 = dxf.Entities.Lines;
            foreach (Line item in lines2)
            {
                fx0 = Math.Abs((float)item.StartPoint.X) <= .000001 ? 0 : (float)item.StartPoint.X;
                fy0 = Math.Abs((float)item.StartPoint.Y) <= .000001 ? 0 : (float)item.StartPoint.Y;
                fx1 = Math.Abs((float)item.EndPoint.X) <= .000001 ? 0 : (float)item.EndPoint.X;
                fy1 = Math.Abs((float)item.EndPoint.Y) <= .000001 ? 0 : (float)item.EndPoint.Y;
                // Shift first, then scale. Example with marker (120, 45): the line
                // (120,45)-(220,45) is emitted as (0,0)-(1.0,0).
                fx0 = fx0 + fofx; fy0 = fy0 + fofy; fx1 = fx1 + fofx; fy1 = fy1 + fofy;

                GL.Vertex3(fx0 * .01, fy0 * .01, 0);
                GL.Vertex3(fx1 * .01, fy1 * .01, 0);
            }

            // ARC entities (offset version)
            var arcs2 = dxf.Entities.Arcs;
            foreach (Arc item in arcs2)
            {
                // Only the centre is shifted below; the angles stay as read, because a translation
                // does not change them.
                fsx = Math.Abs((float)item.Center.X) <= .000001 ? 0 : (float)item.Center.X;
                fsy = Math.Abs((float)item.Center.Y) <= .000001 ? 0 : (float)item.Center.Y;
                fradius = Math.Abs((float)item.Radius) <= .000001 ? 0 : (float)item.Radius;
                fst_angle = Math.Abs((float)item.StartAngle) <= .000001 ? 0 : (float)item.StartAngle;
                fed_angle = Math.Abs((float)item.EndAngle) <= .000001 ? 0 : (float)item.EndAngle;
                fx0 = fsx + fradius * (float)Math.Cos(fst_angle * Math.PI / 180);
                fy0 = fsy + fradius * (float)Math.Sin(fst_angle * Math.PI / 180);
                fx1 = fsx + fradius * (float)Math.Cos(fed_angle * Math.PI / 180);
                fy1 = fsy + fradius * (float)Math.Sin(fed_angle * Math.PI / 180);
                fx0 = Math.Abs(fx0) <= .000001 ? 0 : fx0;
                fy0 = Math.Abs(fy0) <= .000001 ? 0 : fy0;
                fx1 = Math.Abs(fx1) <= .000001 ? 0 : fx1;
                fy1 = Math.Abs(fy1) <= .000001 ? 0 : fy1;

                fsx = fsx + fofx;
                fsy = fsy + fofy;
                // Same sweep choice and 10-degree stepping as the red ARC code, now around the
                // shifted centre.
                if (fst_angle < fed_angle)
                {
                    iFor = (int)((fed_angle - fst_angle) / 10f);
                    if (iFor != 0f)
                    {
                        GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                        GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsy) * .01, 0);
                        for (iFor = 1; iFor < (int)((fed_angle - fst_angle) / 10); iFor++)
                        {
                            GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                            GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsy) * .01, 0);
                        }
                        GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                        GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                    }
                    else
                    {
                        GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                        GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                    }
                }
                else
                {
                    // Wrapped sweep through 0 degrees, computed as in the red pass.
                    iFor = (int)((360 - fst_angle + fed_angle) / 10);
                    if (iFor != 0f)
                    {
                        GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                        GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsy) * .01, 0);
                        for (iFor = 1; iFor < (int)((360 - fst_angle + fed_angle) / 10); iFor++)
                        {
                            GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                            GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsy) * .01, 0);
                        }
                        GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                        GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                    }
                    else
                    {
                        GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                        GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                    }
                }
            }

            // CIRCLE entities (offset version)
            var circles2 = dxf.Entities.Circles;
            // Every circle is drawn here, the marker included, as 36 chords without the cross; the
            // marker circle ends up centred on (0,0).
            foreach (Circle item in circles2)
            {
                fsx = Math.Abs((float)item.Center.X) <= .000001 ? 0 : (float)item.Center.X;
                fsy = Math.Abs((float)item.Center.Y) <= .000001 ? 0 : (float)item.Center.Y;
                fradius = Math.Abs((float)item.Radius) <= .000001 ? 0 : (float)item.Radius;
                fx0 = fsx + fradius * (float)Math.Cos(0 * Math.PI / 180);
                fy0 = fsy + fradius * (float)Math.Sin(0 * Math.PI / 180);
                // Shifts the centre; the radius is not affected.
                fsx = fsx + fofx;
                fsy = fsy + fofy;
                for (iFor = 0; iFor < 36; iFor++)
                {
                    GL.Vertex3((fradius * (float)Math.Cos(10 * (Math.PI / 180) * iFor) + fsx) * .01, (fradius * (float)Math.Sin(10 * (Math.PI / 180) * iFor) + fsy) * .01, 0);
                    GL.Vertex3((fradius * (float)Math.Cos(10 * (Math.PI / 180) * (iFor + 1)) + fsx) * .01, (fradius * (float)Math.Sin(10 * (Math.PI / 180) * (iFor + 1)) + fsy) * .01, 0);
                }
            }

            // LWPOLYLINE entities (offset version)
            var polylines2 = dxf.Entities.Polylines2D;
            // Same vertex pairing and open/closed handling as the red polyline pass.
            foreach (Polyline2D item in polylines2)
            {
                float fxpolyl_start = 0;
                float fypolyl_start = 0;
                bool bClosed = true; // set true when closed LWPOLYLINE
                if (item.IsClosed == false) bClosed = false;

                for (int ii = 0; ii < item.Vertexes.Count; ii++)
                {
                    Polyline2DVertex vertex = item.Vertexes[ii];
                    Polyline2DVertex nextVertex = item.Vertexes[(ii + 1) % item.Vertexes.Count];

                    fx0 = Math.Abs((float)vertex.Position.X) <= .000001 ? 0 : (float)vertex.Position.X;
                    fy0 = Math.Abs((float)vertex.Position.Y) <= .000001 ? 0 : (float)vertex.Position.Y;
                    fx1 = Math.Abs((float)nextVertex.Position.X) <= .000001 ? 0 : (float)nextVertex.Position.X;
                    fy1 = Math.Abs((float)nextVertex.Position.Y) <= .000001 ? 0 : (float)nextVertex.Position.Y;
                    // The offset is added before the first vertex is recorded, so the test at the
                    // straight-segment branch compares shifted values with shifted values.
                    fx0 = fx0 + fofx; fy0 = fy0 + fofy; fx1 = fx1 + fofx; fy1 = fy1 + fofy;

                    if (bClosed == false)
                    {
                        if (ii == 0)
                        {
                            fxpolyl_start = fx0;
                            fypolyl_start = fy0;
                        }
                    }
                    if (vertex.Bulge == 0)
                    {
                        if (bClosed == true)
                        {
                            GL.Vertex3(fx0 * .01, fy0 * .01, 0);
                            GL.Vertex3(fx1 * .01, fy1 * .01, 0);
                        }
                        else
                        {
                            if (fx1 != fxpolyl_start || fy1 != fypolyl_start || ii < item.Vertexes.Count - 1)
                            {
                                GL.Vertex3(fx0 * .01, fy0 * .01, 0);
                                GL.Vertex3(fx1 * .01, fy1 * .01, 0);
                            }
                        }
                    }
                    else
                    {
                        // Chord, radius and centre come from endpoints that are already shifted,
                        // so fsx/fsy need no further offset.
                        double dBulge = vertex.Bulge;
                        double dChord = Math.Sqrt(Math.Pow(fx1 - fx0, 2) + Math.Pow(fy1 - fy0, 2));
                        double dSagitta = Math.Abs(dBulge) * dChord / 2;
                        fradius = (float)(Math.Pow(dChord, 2) / (8 * dSagitta) + dSagitta * 0.5);

                        double dMidPointX = (fx0 + fx1) / 2;
                        double dMidPointY = (fy0 + fy1) / 2;
                        double dDirectionX = -(fy1 - fy0) * (Math.Sqrt(Math.Max(0, fradius * fradius - (dChord / 2) * (dChord / 2))) / dChord) ;
                        double dDirectionY = (fx1 - fx0) * (Math.Sqrt(Math.Max(0, fradius * fradius - (dChord / 2) * (dChord / 2))) / dChord);
                        double dSign = dBulge < 0 ? -1 : 1;
                        if (Math.Abs(dBulge) > 1) dSign = dSign * -1;
                        fsx = (float)(dMidPointX + dDirectionX * dSign);
                        fsy = (float)(dMidPointY + dDirectionY * dSign);

                        double dStartAngle, dEndAngle;
                        if (dBulge < 0)
                        {
                            float fswap_x = fx0;
                            float fswap_y = fy0;
                            fx0 = fx1;
                            fy0 = fy1;
                            fx1 = fswap_x;
                            fy1 = fswap_y;
                        }
                        dStartAngle = Math.Atan2(fy0 - fsy, fx0 - fsx);
                        dEndAngle = Math.Atan2(fy1 - fsy, fx1 - fsx);
                        fst_angle = (float)(dStartAngle * 180 / Math.PI);
                        fed_angle = (float)(dEndAngle * 180 / Math.PI);
                        if (fst_angle < 0) fst_angle = fst_angle + 360;
                        if (fed_angle < 0) fed_angle = fed_angle + 360;
                        // Same 10-degree tessellation as the red bulge arcs.
                        if (fst_angle < fed_angle)
                        {
                            iFor = (int)((fed_angle - fst_angle) / 10);
                            if (iFor != 0f)
                            {
                                GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                                GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsy) * .01, 0);
                                for (iFor = 1; iFor < (int)((fed_angle - fst_angle) / 10); iFor++)
                                {
                                    GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                                    GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsy) * .01, 0);
                                }
                                GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                                GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                            }
                            else
                            {
                                GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                                GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                            }
                        }
                        else
                        {
                            // Bulge arc passing 0 degrees, drawn as in the red pass.
                            iFor = (int)((360 - fst_angle + fed_angle) / 10);
                            if (iFor != 0f)
                            {
                                GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                                GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180))) + fsy) * .01, 0);
                                for (iFor = 1; iFor < (int)((360 - fst_angle + fed_angle) / 10); iFor++)
                                {
                                    GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                                    GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * (iFor + 1)) + fsy) * .01, 0);
                                }
                                GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180 + (10 * (Math.PI / 180)) * iFor) + fsy) * .01, 0);
                                GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                            }
                            else
                            {
                                GL.Vertex3((fradius * (float)Math.Cos((fst_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fst_angle) * 3.14159 / 180) + fsy) * .01, 0);
                                GL.Vertex3((fradius * (float)Math.Cos((fed_angle) * 3.14159 / 180) + fsx) * .01, (fradius * (float)Math.Sin((fed_angle) * 3.14159 / 180) + fsy) * .01, 0);
                            }
                        }
                    }
                }
            }

            // ELLIPSE entities (offset version)
            var ellipses2 = dxf.Entities.Ellipses;
            // Sampled exactly as in the red pass; the offset is added only to the finished chord
            // ends.
            foreach (var item in ellipses2)
            {
                netDxf.Vector2 center = new netDxf.Vector2(item.Center.X, item.Center.Y);
                int numPoints = int.Parse(Settings.Default.D_F1tELL);
                for (int i = 0; i < numPoints; i++)
                {
                    fst_angle = (float)((double)i / numPoints * 360);
                    fed_angle = (float)((double)(i + 1) / numPoints * 360);
                    fst_angle = EllipseAngle(item, fst_angle); fed_angle = EllipseAngle(item, fed_angle);
                    netDxf.Vector2 point1 = GetEllipsePoint(center, item.MajorAxis, item.MinorAxis, fst_angle, item.Rotation);
                    netDxf.Vector2 point2 = GetEllipsePoint(center, item.MajorAxis, item.MinorAxis, fed_angle, item.Rotation);

                    fx0 = Math.Abs((float)point1.X) <= .000001 ? 0 : (float)point1.X;
                    fy0 = Math.Abs((float)point1.Y) <= .000001 ? 0 : (float)point1.Y;
                    fx1 = Math.Abs((float)point2.X) <= .000001 ? 0 : (float)point2.X;
                    fy1 = Math.Abs((float)point2.Y) <= .000001 ? 0 : (float)point2.Y;
                    // The offset is added after snapping, so the snapping tests the file
                    // coordinates, not the shifted ones.
                    fx0 = fx0 + fofx; fy0 = fy0 + fofy; fx1 = fx1 + fofx; fy1 = fy1 + fofy;

                    GL.Vertex3(fx0 * .01, fy0 * .01, 0);
                    GL.Vertex3(fx1 * .01, fy1 * .01, 0);
                }
            }

            // SPLINE entities (offset version)
            var splines2 = dxf.Entities.Splines;
            // Sampling, deduplication and end handling match the red spline pass and work on file
            // coordinates.
            foreach (var item in splines2)
            {
                double t = SplineStep();
                List<netDxf.Vector2> splinePoints = new List<netDxf.Vector2>();

                double startTime = item.Knots[0];
                double endTime = item.Knots[item.Knots.Length - 1];

                netDxf.Vector3 startPoint = EvaluateSplinePoint(item, startTime);
                splinePoints.Add(new netDxf.Vector2(startPoint.X, startPoint.Y));

                double currentTime = startTime;
                netDxf.Vector3? lastValidPoint = startPoint;

                while (currentTime < endTime)
                {
                    currentTime += t;
                    if (currentTime > endTime)
                        currentTime = endTime;

                    netDxf.Vector3 point = EvaluateSplinePoint(item, currentTime);

                    if (lastValidPoint.HasValue && DistanceBetweenPoints(lastValidPoint.Value, point) > 0.000001)
                    {
                        splinePoints.Add(new netDxf.Vector2(point.X, point.Y));
                        lastValidPoint = point;
                    }
                }

                netDxf.Vector3 endPoint = EvaluateSplinePoint(item, endTime);
                if (DistanceBetweenPoints(lastValidPoint.Value, endPoint) > 0.000001)
                {
                    splinePoints.Add(new netDxf.Vector2(endPoint.X, endPoint.Y));
                }

                for (int i = 0; i < splinePoints.Count - 1; i++)
                {
                    netDxf.Vector2 p1 = splinePoints[i];
                    netDxf.Vector2 p2 = splinePoints[i + 1];
                    // The equality test uses the unshifted points, so the same pairs are skipped
                    // as in the red pass.
                    if (!p1.Equals(p2))
                    {
                        // The offset is added to p1 and p2 only at output time; the sampled points
                        // in splinePoints keep their file coordinates.
                        p1.X = p1.X + fofx;
                        p1.Y = p1.Y + fofy;
                        p2.X = p2.X + fofx;
                        p2.Y = p2.Y + fofy;
                        GL.Vertex3(p1.X * .01, p1.Y * .01, 0);
                        GL.Vertex3(p2.X * .01, p2.Y * .01, 0);
                    }
                }
            }
            // Closes the white batch; every path that reaches this line opened it with the Begin
            // before the LINE loop.
            GL.End();
        }
        #endregion // DXF読込み処理
    }
}
