/*
 * Builds laser G-code from a DXF drawing in one long method, Scanning1, and puts the program into
 * textBox1. It loads the document or takes one from the caller, then flattens lines, arcs, 2D
 * polylines, ellipses, splines and circles into DXFdata segments shifted by an origin offset. It
 * reads power, feed, pass count, dwell and offset distance from the form. One of three branches
 * then runs: closed-contour offset, open-path offset, or plain tracing; each links segments end to
 * end within a small tolerance, builds a path list and writes repeated passes. The time estimate
 * label is filled last, from the finished program text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;
using netDxf.Tables;

namespace SOLBENEX
{


    /// <summary>
    /// DXFファイルを読み込んでレーザートレース用のNCデータを作る
    /// </summary>

    public partial class Form1 : Form
    {
        /// <summary>
        /// Takes a loaded document, or null to load sDXFfileName, asking for a file first when that
        /// name is empty. It returns early in several cases: the dialog is cancelled, FileCheck
        /// reports something other than 2, loading fails, no closed loop exists and the user
        /// chooses, or an offset corner fails. In the last two cases DXFDataGcordOut is handed the
        /// unoffset segments. Otherwise textBox1 ends holding header, passes and footer, and
        /// labelTotalD holds the estimate.
        /// </summary>
        public void Scanning1(DxfDocument dxf = null)
        {
            // Cleared first, so a run that returns early leaves no estimate from the previous file
            // on screen.
            labelTotalD.Text = "";

            float xs1, ys1, xe1, ye1, x, y, icx, icy, ir;
            string NCprA = "", NCprB = "";
            // Ld collects every segment to trace. Ldc receives circles small enough for the circle
            // option and is always linked before Ld. Ldp is reused: first as the scratch chain,
            // then as the offset path that is written out.
            List<DXFdata> Ld, Ldc, Ldp;
            float lSpace;
            float dr;
            float sa, ea, iex, cr, cx, cy;
            string strO, strC;
            int L_nPass, F_nFre, nPass;
            float Dw;
            bool offN, originFound;
            float offX;
            int laserPower;
            // NCprXY is the current chain end during linking and the start of the current loop
            // during output. cNCprXY is the previous chain end, used to choose the next chain.
            // eNCprXY holds an arc centre kept for a deferred move.
            PointF NCprXY, eNCprXY, cNCprXY;
            int gLac;
            // n1 means the next pass still needs its opening rapid move. n2 means the next element
            // starts a new loop, so it must be entered with the laser off.
            bool n1, n2;



            // A document passed in by the caller skips all file handling and goes straight to
            // cleaning and extraction.
            if (dxf == null)
            {


                // An empty stored name means no file has been chosen yet, so a dialog is shown. A
                // stored name is simply loaded again.
                if (sDXFfileName == "")
                {
                    try
                    {
                        // The dialog starts with no file name and only offers DXF files. The catch
                        // shows its message and resets sDXFfileName to empty.
                        openFileDialog1.FileName = "";
                        openFileDialog1.Filter = "DXFファイル(*.DXF *.dxf)|*.DXF;*.dxf";

                    }
                    catch
                    {
                        MessageBox.Show(sDXFfileName + " は、\n別のプロセスで使用されているため、アクセスできませんでした。");
                        sDXFfileName = "";
                    }

                    // Cancelling the dialog returns without loading anything and without touching
                    // the text box.
                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        sDXFfileName = openFileDialog1.FileName;

                        this.Text = "LGrbl - " + Path.GetFileName(sDXFfileName);

                        // fileKind keeps the FileCheck result. Any value other than 2 makes the
                        // method show the file's raw text instead of converting it.
                        fileKind = FileCheck(sDXFfileName);
                        if (fileKind != 2)
                        {
                            /////////////////////Dxfテキの表示


                            textBox1.Clear();
                            // The raw text is read with code page 932 rather than the default
                            // encoding, and replaces whatever textBox1 held.
                            using (StreamReader sr2 = new StreamReader(sDXFfileName, System.Text.Encoding.GetEncoding(932)))
                            {
                                this.textBox1.Text = sr2.ReadToEnd();
                            }
                            // Returns right after the text dump, so no G-code is produced for this
                            // file.
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                // A load error whose message names an unsupported DXF version is retried through
                // DxfTextChange. Any other error shows a dialog and ends the method with no
                // output.
                try
                {
                    dxf = DxfDocument.Load(sDXFfileName);
                }
                catch (System.Exception ex) when (ex.Message.Contains("DXF file version not supported"))
                {
                    // The document from DxfTextChange is used exactly like one loaded directly.
                    dxf = DxfTextChange(sDXFfileName);
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show($"DXF形式のファイルを読込む際にエラーが発生しました:\n{ex.Message}", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
            }




            //// DXFファイルからCLWデータを抽出
            if (Properties.Settings.Default.D_checkBoxDxfClean)
                CleanDxfGeometry(dxf, 1e-6, 0.01, 1e-3);

            // Scratch coordinates and both text buffers are reset before extraction starts.
            xs1 = ys1 = xe1 = ye1 = 0;
            NCprA = NCprB = "";
            // lSpace is the join tolerance. Two ends link when both |dx| and |dy| are at most
            // 0.001, so a gap of 0.0005 joins and a gap of 0.002 does not.
            lSpace = 0.001f;
            // dr is the circle size limit and is read only when radioButtonCAM_Cir is checked.
            // Text that does not parse falls back to 5.0 and is written back into the box.
            dr = 5.0f;

            if (radioButtonCAM_Cir.Checked)
            {
                try
                {
                    dr = float.Parse(textBoxCAM_Cir.Text);
                }
                catch
                {
                    dr = 5.0f;
                    textBoxCAM_Cir.Text = "5.0";
                }
            }

            Ld = new List<DXFdata>();

            // Ldc stays empty unless the circle option sends small circles to it in the main
            // circle loop.
            Ldc = new List<DXFdata>();
            Ldp = new List<DXFdata>();

            // Emptied so that only this run's path is appended to it later. When it is null,
            // nothing is cleared here.
            if (LdxfOffset != null)
                LdxfOffset.Clear();

            // The move offsets on the form are copied into settings first. The origin-layer search
            // may overwrite them, and the else branch reads them back.
            Properties.Settings.Default.D_F1tMovX = F1tMovX.Text;
            Properties.Settings.Default.D_F1tMovY = F1tMovY.Text;
            icx = 0;
            icy = 0;
            // originFound becomes true once an origin circle has set the offset. It also stops the main
            // circle loop, so circles are never added twice.
            originFound = false;  ///原点情報の移動済み情報

            //////原点位置が「原点レイヤー」にある場合は、取込みcsvのP2相対位置になるように
            //////「原点レイヤー」が円の場合は、RawDxfデータの原点を算出し、P2の座標になるよう移動
            if (checkBox2.Checked)
            {
                // Each circle's layer name is tested with a substring match against the origin
                // name. Only the first match sets the offset. Every other circle is added here as
                // two half arcs, shifted by the origin offset once it is found.
                foreach (var ci in dxf.Entities.Circles)
                {
                    if (ci.Layer.Name.Contains(Properties.Settings.Default.D_tOriginName) && !originFound)
                    {
                        // The offset is the negated centre, so that centre lands on (0,0). A
                        // centre at (12.5, -3) stores -12.50000 and 3.00000. A coordinate within
                        // 1e-6 of zero is stored as 0.
                        Properties.Settings.Default.D_F1tMovX = (Math.Abs(ci.Center.X) <= 0.000001 ? 0f : -1d * ci.Center.X).ToString("F5");
                        Properties.Settings.Default.D_F1tMovY = (Math.Abs(ci.Center.Y) <= 0.000001 ? 0f : -1d * ci.Center.Y).ToString("F5");

                        // The offsets are parsed back from the F5 text, so they carry at most five
                        // decimals.
                        icx = float.Parse(Properties.Settings.Default.D_F1tMovX);
                        icy = float.Parse(Properties.Settings.Default.D_F1tMovY);
                        // Circles added before this one are shifted by the same offset now.
                        foreach (var d in Ld) { d.sx += icx; d.sy += icy; d.ex += icx; d.ey += icy; d.cx += icx; d.cy += icy; }

                        originFound = true;
                    }
                    else
                    {
                        xs1 = (Math.Abs(ci.Center.X) <= 0.000001 ? 0f : (float)ci.Center.X);
                        ys1 = (Math.Abs(ci.Center.Y) <= 0.000001 ? 0f : (float)ci.Center.Y);
                        ir = (Math.Abs(ci.Radius) <= 0.000001 ? 0f : (float)ci.Radius);
                        x = xs1 + ir * (float)Math.Cos(0f);
                        y = ys1 + ir * (float)Math.Sin(0f);
                        // A circle becomes two lac 3 half arcs: one from (cx+r, cy) to (cx-r, cy),
                        // one back again, both with sa = ea = 0. A circle at (0,0) with radius 2
                        // gives (2,0)→(-2,0) and (-2,0)→(2,0). Each piece therefore has distinct
                        // ends that the linking step can join.
                        DXFdata LP = new DXFdata(3, (xs1 + ir + icx), (ys1 + icy), (xs1 - ir + icx), (ys1 + icy), (xs1 + icx), (ys1 + icy), ir, 0, 0);

                        Ld.Add(LP);
                        LP = new DXFdata(3, (xs1 - ir + icx), (ys1 + icy), (xs1 + ir + icx), (ys1 + icy), (xs1 + icx), (ys1 + icy), ir, 0, 0);

                        Ld.Add(LP);
                    }
                }

                // No matching circle: the user is told and both stored offsets become 0. icx and
                // icy also stay 0 from their initial values.
                if (!originFound)
                {
                    MessageBox.Show("原点レイヤ名： " + Properties.Settings.Default.D_tOriginName + " の円がありませんでした。");
                    Properties.Settings.Default.D_F1tMovX = "0";
                    Properties.Settings.Default.D_F1tMovY = "0";
                    // The circles added above are dropped; the main circle pass adds them once.
                    Ld.Clear();
                }
            }
            else
            {
                // Without the origin-layer option, the offsets come from the values just copied
                // out of F1tMovX and F1tMovY. Text that is not a number counts as 0, and "0" is
                // written back into its box.
                if (!float.TryParse(Properties.Settings.Default.D_F1tMovX, out icx))
                    F1tMovX.Text = "0";
                if (!float.TryParse(Properties.Settings.Default.D_F1tMovY, out icy))
                    F1tMovY.Text = "0";
            }


            // Lines: any coordinate within 1e-6 of zero is snapped to exactly 0, so the exact
            // equality tests below treat tiny residues as zero.
            foreach (var li in dxf.Entities.Lines)
            {
                xs1 = (Math.Abs(li.StartPoint.X) <= 0.000001 ? 0f : (float)li.StartPoint.X);
                ys1 = (Math.Abs(li.StartPoint.Y) <= 0.000001 ? 0f : (float)li.StartPoint.Y);
                xe1 = (Math.Abs(li.EndPoint.X) <= 0.000001 ? 0f : (float)li.EndPoint.X);
                ye1 = (Math.Abs(li.EndPoint.Y) <= 0.000001 ? 0f : (float)li.EndPoint.Y);

                // A line with both ends at the origin is skipped, and so is any zero-length line.
                // Every kept line is stored as lac 0 with the origin offset added to both ends.
                if (!(xs1 == 0 && ys1 == 0 && xe1 == 0 && ye1 == 0))
                {
                    if (xs1 != xe1 || ys1 != ye1)
                    {
                        var ll = new DXFdata(0, (xs1 + icx), (ys1 + icy), (xe1 + icx), (ye1 + icy), 0, 0, 0, 0, 0);
                        Ld.Add(ll);
                    }
                }
            }

            // Arcs: each end point is centre + r·(cos, sin) of its angle in degrees. Centre
            // (10,0), r 5, sa 0, ea 90 gives start (15,0) and end (10,5).
            foreach (var ai in dxf.Entities.Arcs)
            {
                cx = (Math.Abs(ai.Center.X) <= 0.000001 ? 0f : (float)ai.Center.X);
                cy = (Math.Abs(ai.Center.Y) <= 0.000001 ? 0f : (float)ai.Center.Y);
                ir = (Math.Abs(ai.Radius) <= 0.000001 ? 0f : (float)ai.Radius);
                sa = (Math.Abs(ai.StartAngle) <= 0.000001 ? 0f : (float)ai.StartAngle);
                ea = (Math.Abs(ai.EndAngle) <= 0.000001 ? 0f : (float)ai.EndAngle);

                xs1 = cx + ir * (float)Math.Cos(sa * Math.PI / 180f);
                ys1 = cy + ir * (float)Math.Sin(sa * Math.PI / 180f);
                xe1 = cx + ir * (float)Math.Cos(ea * Math.PI / 180f);
                ye1 = cy + ir * (float)Math.Sin(ea * Math.PI / 180f);

                // End points are snapped again because cos and sin leave tiny non-zero residues at
                // angles such as 90 or 180 degrees.
                xs1 = (Math.Abs(xs1) <= 0.000001 ? 0f : xs1);
                ys1 = (Math.Abs(ys1) <= 0.000001 ? 0f : ys1);
                xe1 = (Math.Abs(xe1) <= 0.000001 ? 0f : xe1);
                ye1 = (Math.Abs(ye1) <= 0.000001 ? 0f : ye1);

                // An arc whose computed ends coincide is dropped. A kept arc is lac 3 with centre,
                // radius and both angles, and its points and centre are shifted by the offset.
                if (xs1 != xe1 || ys1 != ye1)
                {
                    var aa = new DXFdata(3, (xs1 + icx), (ys1 + icy), (xe1 + icx), (ye1 + icy), (cx + icx), (cy + icy), ir, sa, ea);
                    Ld.Add(aa);
                }
            }

            // 2D polylines: each vertex pairs with the next one, and the modulo pairs the last
            // vertex with the first.
            foreach (var pi in dxf.Entities.Polylines2D)
            {
                float xe = 0f, ye = 0f;
                // l records whether the polyline is closed. For an open polyline, xe and ye keep
                // the first vertex so the wrap-around segment can be recognised.
                bool l = true;

                // ポリラインが閉じているかをチェック
                if (!pi.IsClosed)
                {
                    l = false;
                }

                // Each vertex's bulge decides whether the step to the next vertex is straight or
                // an arc.
                for (int j = 0; j < pi.Vertexes.Count; j++)
                {
                    var vertexi = pi.Vertexes[j];
                    var vertexh = pi.Vertexes[(j + 1) % pi.Vertexes.Count];

                    xs1 = (Math.Abs(vertexi.Position.X) <= 0.000001 ? 0f : (float)vertexi.Position.X);
                    ys1 = (Math.Abs(vertexi.Position.Y) <= 0.000001 ? 0f : (float)vertexi.Position.Y);
                    xe1 = (Math.Abs(vertexh.Position.X) <= 0.000001 ? 0f : (float)vertexh.Position.X);
                    ye1 = (Math.Abs(vertexh.Position.Y) <= 0.000001 ? 0f : (float)vertexh.Position.Y);

                    if (!l)
                    {
                        if (j == 0)
                        {
                            xe = xs1; ye = ys1;

                        }
                    }

                    // Bulge 0 means a straight segment from this vertex to the next.
                    if (vertexi.Bulge == 0)
                    {
                        // For a closed polyline, every non-degenerate straight segment is kept,
                        // including the one back to the first vertex.
                        if (l)
                        {
                            if (xs1 != xe1 || ys1 != ye1)
                            {
                                var v = new DXFdata(0, (xs1 + icx), (ys1 + icy), (xe1 + icx), (ye1 + icy), 0, 0, 0, 0, 0);
                                Ld.Add(v);
                            }
                        }
                        else
                        {
                            // For an open polyline, a straight segment is skipped when its end
                            // equals the first vertex. This removes the wrap-around step from the
                            // last vertex back to the first.
                            if ((xs1 != xe1 || ys1 != ye1)
                                && ((xe1 != xe || ye1 != ye)))
                            {
                                var v = new DXFdata(0, (xs1 + icx), (ys1 + icy), (xe1 + icx), (ye1 + icy), 0, 0, 0, 0, 0);
                                Ld.Add(v);
                            }
                        }
                    }
                    else
                    {
                        // A nonzero bulge makes an arc. With chord c and sagitta s = |bulge|·c/2,
                        // the radius is c²/(8s) + s/2. Bulge 0.5 on a chord of 4 gives s = 1 and
                        // radius 2.5.
                        double bulge = vertexi.Bulge;
                        var chord = Math.Sqrt(Math.Pow(xe1 - xs1, 2) + Math.Pow(ye1 - ys1, 2)); // 弦の長さを計算
                        var sagitta = Math.Abs(bulge) * chord / 2; // 矢高を計算
                        ir = (float)(Math.Pow(chord, 2) / (8 * sagitta) + (sagitta * 0.5)); // 半径を計算
                        var midX = (xs1 + xe1) / 2.0;
                        var midY = (ys1 + ye1) / 2.0;
                        // (dx, dy) is the chord's normal, scaled to the centre's distance from the
                        // chord midpoint, √(r² − (c/2)²). In the example above that distance is
                        // √(6.25 − 4) = 1.5.
                        var dx = -(ye1 - ys1) * (Math.Sqrt(ir * ir - (chord / 2) * (chord / 2)) / chord);
                        var dy = (xe1 - xs1) * (Math.Sqrt(ir * ir - (chord / 2) * (chord / 2)) / chord);
                        // b chooses the side of the chord. The bulge sign sets it, and it is
                        // flipped again when |bulge| > 1, because the arc then spans more than
                        // half a circle and the centre lies on the other side.
                        double b = bulge < 0 ? -1 : 1;

                        if (Math.Abs(bulge) > 1)
                            b = b * -1.0;

                        // The centre is the chord midpoint moved along the normal. Bulge 1 (a half
                        // circle) gives a distance of 0, so the centre is the midpoint itself.
                        cx = (float)(midX + dx * b);
                        cy = (float)(midY + dy * b);

                        // Start and end angles come from atan2 around the new centre and are moved
                        // into the range 0 to 360 degrees; -90 becomes 270.
                        var startAngle = Math.Atan2(ys1 - cy, xs1 - cx);
                        var endAngle = Math.Atan2(ye1 - cy, xe1 - cx);

                        sa = (float)(startAngle * 180f / Math.PI);
                        ea = (float)(endAngle * 180f / Math.PI);

                        if (sa < 0) sa += 360;
                        if (ea < 0) ea += 360;

                        if (xs1 != xe1 || ys1 != ye1)
                        {
                            // A negative bulge gives lac 2 and a positive one lac 3. These numbers
                            // are later written straight after "G0", giving G02 or G03.
                            var a = new DXFdata(bulge < 0 ? 2 : 3, (xs1 + icx), (ys1 + icy), (xe1 + icx), (ye1 + icy), (cx + icx), (cy + icy), ir, sa, ea);
                            Ld.Add(a);
                        }
                    }
                }
            }

            // Ellipses become straight lac 0 chords. D_F1tELL sets how many; 36 gives a chord
            // every 10 degrees of the parameter angle. GetEllipsePoint supplies each end point.
            foreach (var ei in dxf.Entities.Ellipses)
            {
                Vector2 center = new Vector2(ei.Center.X, ei.Center.Y);
                // The count is parsed on every ellipse. A count of 0 adds no chords at all.
                int resolution = int.Parse(Properties.Settings.Default.D_F1tELL); // Number of segments to approximate the ellipse

                for (int j = 0; j < resolution; j++)
                {
                    sa = (float)(j * 360.0 / resolution);
                    ea = (float)((j + 1) * 360.0 / resolution);
                    // 楕円弧では、その 0〜360° を弧の始点〜終点へ写す
                    sa = EllipseAngle(ei, sa); ea = EllipseAngle(ei, ea);

                    Vector2 start = GetEllipsePoint(center, ei.MajorAxis, ei.MinorAxis, sa, ei.Rotation);
                    Vector2 end = GetEllipsePoint(center, ei.MajorAxis, ei.MinorAxis, ea, ei.Rotation);

                    var ell = new DXFdata(0, (float)start.X + icx, (float)start.Y + icy, (float)end.X + icx, (float)end.Y + icy, 0, 0, 0, 0, 0);
                    Ld.Add(ell);
                }
            }

            // Splines are sampled along the knot parameter in steps of D_F1tSPL. Knots from 0 to 1
            // with a step of 0.25 evaluate t = 0, 0.25, 0.5, 0.75 and 1.
            foreach (var si in dxf.Entities.Splines)
            {
                double delta;
                List<Vector2> discretizedPoints = new List<Vector2>();

                delta = SplineStep();


                // The walk runs from the first knot value to the last. EvaluateSplinePoint gives
                // the 3D point at each parameter, and only X and Y are kept.
                double start = si.Knots[0];
                double end = si.Knots[si.Knots.Length - 1];

                Vector3 currentPoint = EvaluateSplinePoint(si, start);
                discretizedPoints.Add(new Vector2(currentPoint.X, currentPoint.Y));

                double t = start;
                // lastPoint is the last kept sample. It is nullable, but it holds a value from the
                // start.
                Vector3? lastPoint = currentPoint;

                // Each step is clamped to the end, so the last sample is exactly the final knot. A
                // step is always positive here, so this loop ends.
                while (t < end)
                {
                    t += delta; // ステップ幅を小さく設定

                    // 終端を超えないように調整
                    if (t > end)
                        t = end;

                    currentPoint = EvaluateSplinePoint(si, t);

                    // 点の重複を避けるために、直前の点と異なる場合のみ追加
                    if (!lastPoint.HasValue || DistanceBetweenPoints(lastPoint.Value, currentPoint) > 1e-6)
                    {
                        // A sample is kept only when it lies more than 1e-6 from the last kept
                        // one. This drops repeats on flat parameter spans and at the clamped end.
                        discretizedPoints.Add(new Vector2(currentPoint.X, currentPoint.Y));
                        lastPoint = currentPoint;
                    }
                }

                // 終端に確実に到達していない場合には追加
                currentPoint = EvaluateSplinePoint(si, end);
                // The final knot's point is added unless the last kept sample already lies within
                // 1e-6 of it.
                if (DistanceBetweenPoints(lastPoint.Value, currentPoint) > 1e-6)
                {
                    discretizedPoints.Add(new Vector2(currentPoint.X, currentPoint.Y));
                }

                // 離散化された点をDXFdataのリストに変換
                for (int j = 0; j < discretizedPoints.Count - 1; j++)
                {
                    // Consecutive samples become lac 0 chords, shifted by the offset. Identical
                    // neighbours are skipped.
                    Vector2 startPoint = discretizedPoints[j];
                    Vector2 endPoint = discretizedPoints[j + 1];

                    if (!startPoint.Equals(endPoint))
                    {
                        var spl = new DXFdata(0, (float)startPoint.X + icx, (float)startPoint.Y + icy, (float)endPoint.X + icx, (float)endPoint.Y + icy, 0, 0, 0, 0, 0);
                        Ld.Add(spl);
                    }
                }
            }

            // Main circle pass. It is skipped for every circle once an origin circle was found,
            // because the origin-layer loop has already added the other circles.
            foreach (var ci in dxf.Entities.Circles)
            {
                if (!originFound)
                {
                    xs1 = (Math.Abs(ci.Center.X) <= 0.000001 ? 0f : (float)ci.Center.X);
                    ys1 = (Math.Abs(ci.Center.Y) <= 0.000001 ? 0f : (float)ci.Center.Y);
                    ir = (Math.Abs(ci.Radius) <= 0.000001 ? 0f : (float)ci.Radius);
                    x = xs1 + ir * (float)Math.Cos(0f);
                    y = ys1 + ir * (float)Math.Sin(0f);
                    var sc = new DXFdata(3, (xs1 + ir + icx), (ys1 + icy), (xs1 - ir + icx), (ys1 + icy), (xs1 + icx), (ys1 + icy), ir, 0, 0);
                    // With the circle option on, a circle of radius up to dr/2 (diameter up to dr)
                    // goes to Ldc. With dr 5, radius 2.5 goes there and 2.6 does not. All other
                    // circles go to Ld.
                    if (!(radioButtonCAM_Cir.Checked && (ir <= dr * 0.5)))
                        Ld.Add(sc);
                    else
                        Ldc.Add(sc);
                    sc = new DXFdata(3, (xs1 - ir + icx), (ys1 + icy), (xs1 + ir + icx), (ys1 + icy), (xs1 + icx), (ys1 + icy), ir, 0, 0);
                    if (!(radioButtonCAM_Cir.Checked && (ir <= dr * 0.5)))
                        Ld.Add(sc);
                    else
                        Ldc.Add(sc);
                }
            }
            // Defaults set before the machining fields are read.
            strO = "";
            strC = "";
            offX = 0.5f;
            nPass = 0;
            // Tab index 2 reads the A-suffixed fields; every other tab reads the plain ones. Both
            // sides apply the same limits and defaults.
            if (tabControl1.SelectedIndex != 2)
            {
                try
                {
                    // Laser power below 2 is refused with a message and replaced by 50. Text that
                    // does not parse also becomes 50, without a message.
                    laserPower = int.Parse(textBoxCAM_L.Text);
                    if (laserPower < 2)
                    {
                        MessageBox.Show("レーザ出力　は　2 ( ～1000 )　を超えて下さい");
                        laserPower = 50;
                        textBoxCAM_L.Text = "50";
                    }
                }
                catch
                {
                    laserPower = 50;
                    textBoxCAM_L.Text = "50";
                }

                try
                {
                    // Feed must be positive; 0, a negative number or unparsable text becomes 100.
                    // F_nFre also divides the length in the final time estimate, so this rule
                    // keeps that division away from zero.
                    F_nFre = int.Parse(textBoxCAM_F.Text);
                    if (F_nFre <= 0)
                    {
                        MessageBox.Show("レーザ送り　は　0　を超えて下さい");
                        F_nFre = 100;
                        textBoxCAM_F.Text = "100";
                    }
                }
                catch
                {
                    F_nFre = 100;
                    textBoxCAM_F.Text = "100";
                }

                try
                {
                    // Pass count must be at least 1; anything else becomes 1. Every output branch
                    // repeats its whole path this many times.
                    L_nPass = int.Parse(textBoxCAM_Ps.Text);
                    if (L_nPass <= 0)
                    {
                        MessageBox.Show("加工回数）　は　0　を超えて下さい");
                        L_nPass = 1;
                        textBoxCAM_Ps.Text = "1";
                    }
                }
                catch
                {
                    L_nPass = 1;
                    textBoxCAM_Ps.Text = "1";
                }

                try
                {
                    // Negative dwell becomes 0. A dwell of 0 leaves out every G04 line from the
                    // output.
                    Dw = float.Parse(textBoxCAM_Dw.Text);
                    if (Dw < 0)
                    {
                        MessageBox.Show("ドウェル(時間)　は　0　以上にして下さい。\r\n( G04P0 は省略されます。)");
                        Dw = 0;
                        textBoxCAM_Dw.Text = "0";
                    }
                }
                catch
                {
                    Dw = 0;
                    textBoxCAM_Dw.Text = "0";
                }

                try
                {
                    // offX is the offset distance, and its sign is passed on unchanged. Text that
                    // does not parse falls back to 0.5.
                    offX = float.Parse(F1tOfset.Text);
                }
                catch
                {
                    offX = 0.5f;
                    F1tOfset.Text = "0.5";
                }
            }
            else
            {
                // Same parsing, limits and defaults as above, read from and written back to the
                // A-suffixed boxes.
                try
                {
                    laserPower = int.Parse(textBoxCAM_LA.Text);
                    if (laserPower < 2)
                    {
                        MessageBox.Show("レーザ出力　は　2 ( ～1000 )　を超えて下さい");
                        laserPower = 50;
                        textBoxCAM_LA.Text = "50";
                    }
                }
                catch
                {
                    laserPower = 50;
                    textBoxCAM_LA.Text = "50";
                }

                try
                {
                    F_nFre = int.Parse(textBoxCAM_FA.Text);
                    if (F_nFre <= 0)
                    {
                        MessageBox.Show("レーザ送り　は　0　を超えて下さい");
                        F_nFre = 100;
                        textBoxCAM_FA.Text = "100";
                    }
                }
                catch
                {
                    F_nFre = 100;
                    textBoxCAM_FA.Text = "100";
                }

                try
                {
                    L_nPass = int.Parse(textBoxCAM_PsA.Text);
                    if (L_nPass <= 0)
                    {
                        MessageBox.Show("加工回数）　は　0　を超えて下さい");
                        L_nPass = 1;
                        textBoxCAM_PsA.Text = "1";
                    }
                }
                catch
                {
                    L_nPass = 1;
                    textBoxCAM_PsA.Text = "1";
                }

                try
                {
                    Dw = float.Parse(textBoxCAM_DwA.Text);
                    if (Dw < 0)
                    {
                        MessageBox.Show("ドウェル(時間)　は　0　以上にして下さい。\r\n( G04P0 は省略されます。)");
                        Dw = 0;
                        textBoxCAM_DwA.Text = "0";
                    }
                }
                catch
                {
                    Dw = 0;
                    textBoxCAM_DwA.Text = "0";
                }

                try
                {
                    offX = float.Parse(F1tOfsetA.Text);
                }
                catch
                {
                    offX = 0.5f;
                    F1tOfsetA.Text = "0.5";
                }
            }

            // Pass count copied for the output loops of all three branches.
            int passCount = L_nPass;
            // Header: absolute mode with a starting feed, then G92 declares the current position
            // to be X0 Y0. Footer: laser off, rapid back to X0 Y0, program end.
            strO = "G90F100\r\nG92X0Y0\r\n";
            strC = "M05\r\nG00X0Y0\r\nM30\r\n";

            // Per-run state for the pass writers: no deferred first segment yet, the first element
            // of a pass needs a rapid in, and no loop has closed.
            offN = false;
            cr = 0;
            NCprXY = PointF.Empty;
            eNCprXY = PointF.Empty;
            cNCprXY = PointF.Empty;
            gLac = 0;

            n1 = true;
            n2 = false;

            // Closed-contour offset. It runs when both offset and closed are checked, or whenever
            // tabPage3 is the selected tab.
            if ((checkBoxOffset.Checked && radioButtonClose.Checked) || tabControl1.SelectedTab == tabPage3)//オフセット閉領域
            {
                // ldxfA receives one list per closed loop. Each list starts with a lac 0 entry
                // from (0,0) to the loop start, so the real segments of a loop run from index 1 to
                // Count-1.
                List<List<DXFdata>> ldxfA = new List<List<DXFdata>>();
                // Linking pass over the small circles: seed a chain with Ldc[0], then keep
                // appending any segment whose start or end touches the chain end.
                while (Ldc.Count > 0)
                {
                    xs1 = Ldc[0].sx;
                    ys1 = Ldc[0].sy;
                    // The lac 0 marker from (0,0) to the seed start opens the chain. The offset
                    // step later skips this index 0.
                    var d = new DXFdata(0, 0, 0, xs1, ys1, 0, 0, 0, 0, 0);
                    Ldp.Add(d);

                    xs1 = Ldc[0].sx;
                    ys1 = Ldc[0].sy;

                    // The seed stays at index 0 while scanning. After a match, that segment is
                    // removed, i is set to 0 and continue moves it to 1, so the scan starts over
                    // on the remaining segments. The seed is removed only after the scan.
                    for (int i = 0; i < Ldc.Count; i++)
                    {
                        var di = Ldc[i];
                        // i == 0 is the seed itself; its end becomes the first chain end.
                        if (i == 0)
                        {
                            xe1 = di.ex;
                            ye1 = di.ey;
                            Ldp.Add(di);
                        }
                        else
                        {
                            // A segment that starts at the chain end is appended as it is, and its
                            // end becomes the new chain end.
                            if (Math.Abs(di.sx - xe1) <= lSpace && Math.Abs(di.sy - ye1) <= lSpace)
                            {
                                xe1 = di.ex;
                                ye1 = di.ey;
                                Ldp.Add(di);
                                Ldc.RemoveAt(i);
                                i = 0;
                                continue;
                            }
                            else if (Math.Abs(di.ex - xe1) <= lSpace && Math.Abs(di.ey - ye1) <= lSpace)
                            {
                                // A segment that ends at the chain end is appended reversed: start
                                // and end swapped, angles passed in swapped order. A lac 3 arc
                                // becomes lac 2 first, so the reversed arc is written as G02.
                                xe1 = di.sx;
                                ye1 = di.sy;
                                if (di.lac == 3)
                                {
                                    di.lac = 2;
                                    iex = di.ea;
                                    di.ea = di.sa;
                                    di.sa = iex;
                                }
                                var it = new DXFdata(di.lac, di.ex, di.ey, di.sx, di.sy, di.cx, di.cy, di.r, di.ea, di.sa);
                                Ldp.Add(it);
                                Ldc.RemoveAt(i);
                                i = 0;
                                continue;
                            }
                        }
                    }
                    // The seed is removed only now, after the scan has finished.
                    Ldc.RemoveAt(0);
                    // The chain counts as closed when its end lies within lSpace of the point
                    // where it began.
                    if (!(Math.Abs(xs1 - xe1) <= lSpace && Math.Abs(ys1 - ye1) <= lSpace))//最終の座標と開始座標が離れていたら
                    {
                        // An open chain met before any closed loop stops the offset. The user may
                        // pick another file through FileOpen, or the unclosed chain is sent to
                        // DXFDataGcordOut for plain output.
                        if (ldxfA.Count == 0)//処理未確定
                        {
                            DialogResult result = MessageBox.Show("このDXFデータは、閉じた領域が無いため\r\n走査線のNCプログラムに変換 出来ませでした。\r\n\r\nDXFデータを選択し直しますか？", "DXFデータの再選択", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                FileOpen();
                                return;
                            }
                            else
                            {
                                if (ldxfA.Count == 0)
                                    DXFDataGcordOut(Ldp);
                                else
                                {
                                    for (int i = 0; i < ldxfA.Count; i++)
                                    {
                                        Ldc = ldxfA[i];
                                        DXFDataGcordOut(Ldc);
                                    }
                                    DXFDataGcordOut(Ldp);
                                }
                                return;
                            }


                        }
                    }
                    else//閉領域項目を追加していく
                    {
                        // A copy is stored because Ldp is cleared and reused right after.
                        ldxfA.Add(new List<DXFdata>(Ldp));
                    }
                    // Ldp is emptied for the next chain. An open chain met after the first closed
                    // loop is discarded here without a message.
                    Ldp.Clear();
                }
                // Same linking and closure test for the general segments in Ld, adding to the same
                // ldxfA after the circle loops.
                while (Ld.Count > 0)
                {
                    xs1 = Ld[0].sx;
                    ys1 = Ld[0].sy;
                    var d = new DXFdata(0, 0, 0, xs1, ys1, 0, 0, 0, 0, 0);
                    Ldp.Add(d);

                    xs1 = Ld[0].sx;
                    ys1 = Ld[0].sy;

                    for (int i = 0; i < Ld.Count; i++)
                    {
                        var di = Ld[i];
                        if (i == 0)
                        {
                            xe1 = di.ex;
                            ye1 = di.ey;
                            Ldp.Add(di);
                        }
                        else
                        {
                            if (Math.Abs(di.sx - xe1) <= lSpace && Math.Abs(di.sy - ye1) <= lSpace)
                            {
                                xe1 = di.ex;
                                ye1 = di.ey;
                                Ldp.Add(di);
                                Ld.RemoveAt(i);
                                i = 0;
                                continue;
                            }
                            else if (Math.Abs(di.ex - xe1) <= lSpace && Math.Abs(di.ey - ye1) <= lSpace)
                            {
                                xe1 = di.sx;
                                ye1 = di.sy;
                                if (di.lac == 3)
                                {
                                    di.lac = 2;
                                    iex = di.ea;
                                    di.ea = di.sa;
                                    di.sa = iex;
                                }
                                else if (di.lac == 2)
                                    di.lac = 3;
                                var it = new DXFdata(di.lac, di.ex, di.ey, di.sx, di.sy, di.cx, di.cy, di.r, di.ea, di.sa);
                                Ldp.Add(it);
                                Ld.RemoveAt(i);
                                i = 0;
                                continue;
                            }
                        }
                    }
                    Ld.RemoveAt(0);
                    if (!(Math.Abs(xs1 - xe1) <= lSpace && Math.Abs(ys1 - ye1) <= lSpace))//最終の座標と開始座標が離れていたら
                    {
                        if (ldxfA.Count == 0)//処理未確定
                        {
                            DialogResult result = MessageBox.Show("このDXFデータは、閉じた領域が無いため\r\n走査線のNCプログラムに変換 出来ませでした。\r\n\r\nDXFデータを選択し直しますか？", "DXFデータの再選択", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                FileOpen();
                                return;
                            }
                            else
                            {
                                if (ldxfA.Count == 0)
                                    DXFDataGcordOut(Ldp);
                                else
                                {
                                    for (int i = 0; i < ldxfA.Count; i++)
                                    {
                                        Ldc = ldxfA[i];
                                        DXFDataGcordOut(Ldc);
                                    }
                                    DXFDataGcordOut(Ldp);
                                }
                                return;
                            }

                        }
                    }
                    else//閉領域項目を追加していく
                    {
                        ldxfA.Add(new List<DXFdata>(Ldp));
                    }
                    Ldp.Clear();
                }

                // Offset each closed loop. The start corner is where the offset of the last
                // segment meets the offset of the first real segment (index 1), so the path starts
                // and ends at the same corner.
                for (int j = 0; j < ldxfA.Count; j++)
                {
                    Ldc = ldxfA[j];
                    // os is the signed distance used for arcs. The branches below negate it for
                    // lac 3 arcs, so it is reset to +offX after every corner.
                    float os = (float)offX;
                    System.Numerics.Vector2? z;
                    System.Numerics.Vector2? of = new System.Numerics.Vector2(0, 0);
                    // Line–line start corner: both lines are shifted by offX, and the intersection
                    // of the two shifted lines is the start point.
                    if (Ldc[Ldc.Count - 1].lac == 0 && Ldc[1].lac == 0)//直線と直線
                    {
                        OffsetLine(Ldc[Ldc.Count - 1].sx, Ldc[Ldc.Count - 1].sy, Ldc[Ldc.Count - 1].ex, Ldc[Ldc.Count - 1].ey, offX
                            , out float zx1, out float zy1, out float zx2, out float zy2);//直線と直線 ＯＫ
                        OffsetLine(Ldc[1].sx, Ldc[1].sy, Ldc[1].ex, Ldc[1].ey, offX
                            , out float zx3, out float zy3, out float zx4, out float zy4);
                        z = FindLLIntersection(zx1, zy1, zx2, zy2, zx3, zy3, zx4, zy4);
                        of = z;
                        NCprA += string.Format("G00X{0:0.0##}", (float)z.Value.X) + string.Format("Y{0:0.0##}", (float)z.Value.Y) + "\r\n";

                    }
                    else if (Ldc[Ldc.Count - 1].lac > 1 && Ldc[1].lac == 0)//円弧と直線
                    {
                        // A lac 3 arc is offset by -offX, while lines always use +offX and lac 2
                        // arcs keep +offX.
                        if (Ldc[Ldc.Count - 1].lac == 3)
                            os = -1 * (float)offX;

                        OffsetArc(Ldc[Ldc.Count - 1].cx, Ldc[Ldc.Count - 1].cy, Ldc[Ldc.Count - 1].r, Ldc[Ldc.Count - 1].sa, Ldc[Ldc.Count - 1].ea, os
                            , out float zx1, out float zy1, out float zx2, out float zy2, out float zr);//円と直線の交点
                        OffsetLine(Ldc[1].sx, Ldc[1].sy, Ldc[1].ex, Ldc[1].ey, offX
                            , out float zx3, out float zy3, out float zx4, out float zy4);
                        // FindLAIntersection gets the original line start, the shifted line, and
                        // the circle of the offset arc (original centre, radius zr). A null result
                        // means no usable corner and stops the whole offset.
                        z = FindLAIntersection(Ldc[1].sx, Ldc[1].sy, zx3, zy3, zx4, zy4, Ldc[Ldc.Count - 1].cx, Ldc[Ldc.Count - 1].cy, zr);
                        of = z;
                        if (!z.HasValue)
                        {
                            // On failure the offset box and its label turn red, the unoffset loop
                            // goes to DXFDataGcordOut, and the method returns. A later successful
                            // loop sets the colours back to black and green.
                            MessageBox.Show("オフセット計算が失敗しました。<(＿ ＿)>\r\n\r\nオフセット量やオフセットの±の問題？");
                            F1tOfset.ForeColor = System.Drawing.Color.Red;
                            label2.ForeColor = System.Drawing.Color.Red;
                            DXFDataGcordOut(Ldc);
                            return;
                        }
                        NCprA += string.Format("G00X{0:0.0##}", (float)z.Value.X) + string.Format("Y{0:0.0##}", (float)z.Value.Y) + "\r\n";
                    }
                    else if (Ldc[Ldc.Count - 1].lac == 0 && Ldc[1].lac > 1)//直線と円弧
                    {
                        if (Ldc[1].lac == 3)
                            os = -1 * (float)offX;

                        OffsetArc(Ldc[1].cx, Ldc[1].cy, Ldc[1].r, Ldc[1].sa, Ldc[1].ea, os, out float zx1, out float zy1, out float zx2, out float zy2, out float zr);
                        OffsetLine(Ldc[Ldc.Count - 1].sx, Ldc[Ldc.Count - 1].sy, Ldc[Ldc.Count - 1].ex, Ldc[Ldc.Count - 1].ey, offX
                            , out float zx3, out float zy3, out float zx4, out float zy4);
                        z = FindLAIntersection(Ldc[Ldc.Count - 1].ex, Ldc[Ldc.Count - 1].ey, zx3, zy3, zx4, zy4, Ldc[1].cx, Ldc[1].cy, zr);
                        of = z;
                        if (!z.HasValue)
                        {
                            MessageBox.Show("オフセット計算が失敗しました。<(＿ ＿)>\r\n\r\nオフセット量やオフセットの±の問題？");
                            F1tOfset.ForeColor = System.Drawing.Color.Red;
                            label2.ForeColor = System.Drawing.Color.Red;
                            DXFDataGcordOut(Ldc);
                            return;
                        }
                        NCprA += string.Format("G00X{0:0.0##}", (float)z.Value.X) + string.Format("Y{0:0.0##}", (float)z.Value.Y) + "\r\n";
                    }
                    else//円弧と円弧
                    {
                        if (Ldc[Ldc.Count - 1].lac == 3)
                            os = -1 * (float)offX;

                        OffsetArc(Ldc[Ldc.Count - 1].cx, Ldc[Ldc.Count - 1].cy, Ldc[Ldc.Count - 1].r, Ldc[Ldc.Count - 1].sa, Ldc[Ldc.Count - 1].ea, os
                            , out float zx1, out float zy1, out float zx2, out float zy2, out float zr1);//円と円の交点
                        // The first segment's sign is decided on its own: -offX for lac 3,
                        // otherwise +offX, whatever the last segment used.
                        if (Ldc[1].lac == 3)
                            os = -1 * (float)offX;
                        else
                            os = (float)offX;
                        OffsetArc(Ldc[1].cx, Ldc[1].cy, Ldc[1].r, Ldc[1].sa, Ldc[1].ea, os
                            , out float zx3, out float zy3, out float zx4, out float zy4, out float zr2);
                        // Arc–arc corner: intersection of the two offset circles. The last
                        // segment's original end point is passed to FindAAIntersection along with
                        // both centres and offset radii.
                        z = FindAAIntersection(Ldc[Ldc.Count - 1].ex, Ldc[Ldc.Count - 1].ey, Ldc[Ldc.Count - 1].cx, Ldc[Ldc.Count - 1].cy, zr1
                            , Ldc[1].cx, Ldc[1].cy, zr2);
                        of = z;
                        if (!z.HasValue)
                        {
                            MessageBox.Show("オフセット計算が失敗しました。<(＿ ＿)>\r\n\r\nオフセット量やオフセットの±の問題？");
                            F1tOfset.ForeColor = System.Drawing.Color.Red;
                            label2.ForeColor = System.Drawing.Color.Red;
                            DXFDataGcordOut(Ldc);
                            return;
                        }
                        NCprA += string.Format("G00X{0:0.0##}", (float)z.Value.X) + string.Format("Y{0:0.0##}", (float)z.Value.Y) + "\r\n";
                    }
                    // ofp keeps the start corner, so the loop can be closed back onto it after the
                    // middle corners.
                    var ofp = of;

                    // Middle corners: for each i, the corner between Ldc[i] and Ldc[i+1] is found.
                    // The offset element from the previous corner "of" to the new corner z is then
                    // stored in Ldp.
                    for (int i = 1; i < Ldc.Count - 1; i++)
                    {
                        if (Ldc[i].lac == 0 && Ldc[i + 1].lac == 0)//直線と直線
                        {
                            OffsetLine(Ldc[i].sx, Ldc[i].sy, Ldc[i].ex, Ldc[i].ey, offX, out float zx1, out float zy1, out float zx2, out float zy2);
                            OffsetLine(Ldc[i + 1].sx, Ldc[i + 1].sy, Ldc[i + 1].ex, Ldc[i + 1].ey, offX, out float zx3, out float zy3, out float zx4, out float zy4);

                            // A sharp corner (the plain intersection of the shifted lines) is used
                            // when the angle is acute, when the shifted segments already cross, or
                            // when checkBoxE is off. Otherwise the corner is cut with an extra
                            // short segment.
                            if (IsAcuteAngle(zx1, zy1, zx2, zy2, zx3, zy3, zx4, zy4) || AreSegmentsIntersecting(zx1, zy1, zx2, zy2, zx3, zy3, zx4, zy4) || !checkBoxE.Checked)//直線と直線 ＯＫ
                            {
                                z = FindLLIntersection(zx1, zy1, zx2, zy2, zx3, zy3, zx4, zy4);
                                NCprA += string.Format("G01X{0:0.0##}", (float)z.Value.X) + string.Format("Y{0:0.0##}", (float)z.Value.Y) + string.Format("F{0}", F_nFre) + "\r\n";
                            }
                            else
                            {
                                // Cut corner: cr = offX·tan((π − θ)/4), with θ from GetAcuteAngle
                                // in radians. For θ = π/2 and offX 0.5, cr = 0.5·tan(π/8) ≈ 0.207.
                                // The first shifted line is extended by cr at its end, and the
                                // second by cr at its start.
                                cr = (float)offX * (float)Math.Tan((0.25f * (Math.PI - GetAcuteAngle(zx1, zy1, zx2, zy2, zx3, zy3, zx4, zy4))));

                                ExtendLineEndPoint(zx1, zy1, zx2, zy2, cr, out float re1x, out float re1y);
                                ExtendLineStartPoint(zx3, zy3, zx4, zy4, cr, out float re2x, out float re2y);
                                // The element up to the first extended end is stored now, and "of"
                                // moves there. z becomes the second extended start, so the element
                                // stored after the branch is the short link re1 → re2.
                                var ze = new DXFdata(Ldc[i].lac, of.Value.X, of.Value.Y, re1x, re1y, 0, 0, 0, 0, 0);
                                Ldp.Add(ze);
                                of = new System.Numerics.Vector2(re1x, re1y);

                                NCprA += string.Format("G01X{0:0.0##}", (float)re1x) + string.Format("Y{0:0.0##}", (float)re1y) + string.Format("F{0}", F_nFre) + "\r\n"
                                    + string.Format("X{0:0.0##}", (float)re2x) + string.Format("Y{0:0.0##}", (float)re2y) + "\r\n";
                                z = new System.Numerics.Vector2(re2x, re2y);

                            }
                            // Straight offset elements carry zero angles and radius.
                            sa = 0f;
                            ea = 0f;
                            ir = 0f;
                        }
                        else if (Ldc[i].lac == 0 && Ldc[i + 1].lac > 1)//直線と円弧
                        {
                            // The arc that follows gets -offX when it is lac 3. os is put back to
                            // +offX after this corner.
                            if (Ldc[i + 1].lac == 3)
                                os = -1 * (float)offX;

                            OffsetLine(Ldc[i].sx, Ldc[i].sy, Ldc[i].ex, Ldc[i].ey, offX, out float xq1, out float yq1, out float xq2, out float yq2);
                            OffsetArc(Ldc[i + 1].cx, Ldc[i + 1].cy, Ldc[i + 1].r, Ldc[i + 1].sa, Ldc[i + 1].ea, os, out float xa1, out float ya1, out float xa2, out float ya2, out float r);
                            // The corner lies on the shifted line and on the circle of the offset
                            // arc. The original line end is passed to FindLAIntersection as well.
                            z = FindLAIntersection(Ldc[i].ex, Ldc[i].ey, xq1, yq1, xq2, yq2, Ldc[i + 1].cx, Ldc[i + 1].cy, r);//直線と円
                            if (!z.HasValue)
                            {
                                MessageBox.Show("オフセット計算が失敗しました。<(＿ ＿)>\r\n\r\nオフセット量やオフセットの±の問題？");
                                F1tOfset.ForeColor = System.Drawing.Color.Red;
                                label2.ForeColor = System.Drawing.Color.Red;
                                DXFDataGcordOut(Ldc);
                                return;
                            }

                            if (Ldc[i].lac == 0)
                            {
                                NCprA += "G01" + string.Format("X{0:0.0##}", (float)z.Value.X) + string.Format("Y{0:0.0##}", (float)z.Value.Y) + string.Format("F{0}", F_nFre) + "\r\n";
                            }
                            else
                            {
                                NCprA += "G0" + Ldc[i].lac + string.Format("X{0:0.0##}", (float)z.Value.X) + string.Format("Y{0:0.0##}", (float)z.Value.Y)
                                     + (((float)(Ldc[i + 1].cx - of.Value.X)) == 0 ? "" : string.Format("I{0:0.0##}", (float)(Ldc[i + 1].cx - of.Value.X)))
                                     + (((float)(Ldc[i + 1].cy - of.Value.Y)) == 0 ? "" : string.Format("J{0:0.0##}", (float)(Ldc[i + 1].cy - of.Value.Y)))
                                     + string.Format("F{0}", F_nFre) + "\r\n";
                            }

                            sa = 0f;
                            ea = 0f;
                            ir = 0f;
                        }
                        else if (Ldc[i].lac > 1 && Ldc[i + 1].lac == 0)//円弧と直線
                        {
                            // The arc before the line sets the sign: -offX when it is lac 3. The
                            // line is always shifted by +offX.
                            if (Ldc[i].lac == 3)
                                os = -1 * (float)offX;

                            OffsetArc(Ldc[i].cx, Ldc[i].cy, Ldc[i].r, Ldc[i].sa, Ldc[i].ea, os, out float xq1, out float yq1, out float xq2, out float yq2, out float r);

                            OffsetLine(Ldc[i + 1].sx, Ldc[i + 1].sy, Ldc[i + 1].ex, Ldc[i + 1].ey, offX
                                , out float xa1, out float ya1, out float xa2, out float ya2);
                            // The original start of the following line is passed to
                            // FindLAIntersection together with its shifted copy and the offset
                            // circle.
                            z = FindLAIntersection(Ldc[i + 1].sx, Ldc[i + 1].sy, xa1, ya1, xa2, ya2, Ldc[i].cx, Ldc[i].cy, r);
                            if (!z.HasValue)
                            {
                                MessageBox.Show("オフセット計算が失敗しました。<(＿ ＿)>\r\n\r\nオフセット量やオフセットの±の問題？");
                                F1tOfset.ForeColor = System.Drawing.Color.Red;
                                label2.ForeColor = System.Drawing.Color.Red;
                                DXFDataGcordOut(Ldc);
                                return;
                            }
                            if (Ldc[i].lac == 0)
                            {
                                NCprA += "G01" + string.Format("X{0:0.0##}", (float)z.Value.X) + string.Format("Y{0:0.0##}", (float)z.Value.Y) + string.Format("F{0}", F_nFre) + "\r\n";
                            }
                            else
                            {
                                NCprA += "G0" + Ldc[i].lac + string.Format("X{0:0.0##}", (float)z.Value.X) + string.Format("Y{0:0.0##}", (float)z.Value.Y)
                                            + (((float)(Ldc[i].cx - of.Value.X)) == 0 ? "" : string.Format("I{0:0.0##}", (float)(Ldc[i].cx - of.Value.X)))
                                            + (((float)(Ldc[i].cy - of.Value.Y)) == 0 ? "" : string.Format("J{0:0.0##}", (float)(Ldc[i].cy - of.Value.Y)))
                                            + string.Format("F{0}", F_nFre) + "\r\n";
                            }
                            // For an arc element, the angles are recomputed from the offset end
                            // points around the original centre and moved into 0 to 360 degrees.
                            // The radius stored is the offset radius.
                            sa = (float)(((Math.Atan2(of.Value.Y - Ldc[i].cy, of.Value.X - Ldc[i].cx) * 180 / Math.PI)));
                            if (sa < 0) sa += 360;
                            ea = (float)(((Math.Atan2(z.Value.Y - Ldc[i].cy, z.Value.X - Ldc[i].cx) * 180 / Math.PI)));
                            if (ea < 0) ea += 360;
                            ir = r;
                        }
                        else//円弧と円弧
                        {
                            if (Ldc[i].lac == 3)
                                os = -1 * (float)offX;

                            OffsetArc(Ldc[i].cx, Ldc[i].cy, Ldc[i].r, Ldc[i].sa, Ldc[i].ea, os, out float xq1, out float yq1, out float xq2, out float yq2, out float r1);
                            // When the two arcs have different types (lac 2 next to lac 3), the
                            // second arc's sign is flipped relative to the first.
                            if (Ldc[i].lac != Ldc[i + 1].lac)
                                os = -1 * os;
                            OffsetArc(Ldc[i + 1].cx, Ldc[i + 1].cy, Ldc[i + 1].r, Ldc[i + 1].sa, Ldc[i + 1].ea, os, out float xa1, out float ya1, out float xa2, out float ya2, out float r2);
                            // The corner is an intersection of the two offset circles. The first
                            // arc's original end point is passed to FindAAIntersection with them.
                            z = FindAAIntersection(Ldc[i].ex, Ldc[i].ey, Ldc[i].cx, Ldc[i].cy, r1, Ldc[i + 1].cx, Ldc[i + 1].cy, r2);
                            if (!z.HasValue)
                            {
                                MessageBox.Show("オフセット計算が失敗しました。<(＿ ＿)>\r\n\r\nオフセット量やオフセットの±の問題？");
                                F1tOfset.ForeColor = System.Drawing.Color.Red;
                                label2.ForeColor = System.Drawing.Color.Red;
                                DXFDataGcordOut(Ldc);
                                return;
                            }
                            // The arc move is written with the first arc's type, the new corner as
                            // end, and I/J taken from the previous corner.
                            NCprA += "G0" + Ldc[i].lac + string.Format("X{0:0.0##}", (float)z.Value.X) + string.Format("Y{0:0.0##}", (float)z.Value.Y)
                                   + (((float)(Ldc[i].cx - of.Value.X)) == 0 ? "" : string.Format("I{0:0.0##}", (float)(Ldc[i].cx - of.Value.X)))
                                   + (((float)(Ldc[i].cy - of.Value.Y)) == 0 ? "" : string.Format("J{0:0.0##}", (float)(Ldc[i].cy - of.Value.Y)))
                                   + string.Format("F{0}", F_nFre) + "\r\n";
                            sa = (float)(((Math.Atan2(of.Value.Y - Ldc[i].cy, of.Value.X - Ldc[i].cx) * 180 / Math.PI)));
                            if (sa < 0) sa += 360;
                            ea = (float)(((Math.Atan2(z.Value.Y - Ldc[i].cy, z.Value.X - Ldc[i].cx) * 180 / Math.PI)));
                            if (ea < 0) ea += 360;
                            ir = r1;
                        }
                        // Offset element from the previous corner to this corner. It keeps the
                        // original segment type and centre.
                        var z1 = new DXFdata(Ldc[i].lac, of.Value.X, of.Value.Y, z.Value.X, z.Value.Y, Ldc[i].cx, Ldc[i].cy, ir, sa, ea);
                        Ldp.Add(z1);
                        // The new corner becomes the start of the next element, and os goes back
                        // to +offX.
                        of = z;
                        os = (float)offX;
                    }

                    // Closing element: from the last corner back to the start corner ofp, using
                    // the type and centre of the last original segment. For an arc, its radius is
                    // the distance from ofp to that centre.
                    if (Ldc[Ldc.Count - 1].lac == 0)
                    {
                        NCprA += "G01" + string.Format("X{0:0.0##}", (float)ofp.Value.X) + string.Format("Y{0:0.0##}", (float)ofp.Value.Y) + "\r\n";
                        sa = 0f;
                        ea = 0f;
                        ir = 0f;
                        cx = 0f;
                        cy = 0f;
                    }
                    else
                    {
                        NCprA += "G0" + Ldc[Ldc.Count - 1].lac + string.Format("X{0:0.0##}", (float)ofp.Value.X) + string.Format("Y{0:0.0##}", (float)ofp.Value.Y)
                                + (((float)(Ldc[Ldc.Count - 1].cx - of.Value.X)) == 0 ? "" : string.Format("I{0:0.0##}", (float)(Ldc[Ldc.Count - 1].cx - of.Value.X)))
                                + (((float)(Ldc[Ldc.Count - 1].cy - of.Value.Y)) == 0 ? "" : string.Format("J{0:0.0##}", (float)(Ldc[Ldc.Count - 1].cy - of.Value.Y))) + "\r\n";
                        sa = (float)(((Math.Atan2(of.Value.Y - Ldc[Ldc.Count - 1].cy, of.Value.X - Ldc[Ldc.Count - 1].cx) * 180 / Math.PI)));
                        if (sa < 0) sa += 360;
                        ea = (float)(((Math.Atan2(ofp.Value.Y - Ldc[Ldc.Count - 1].cy, ofp.Value.X - Ldc[Ldc.Count - 1].cx) * 180 / Math.PI)));
                        if (ea < 0) ea += 360;
                        ir = (float)Math.Sqrt(Math.Pow(ofp.Value.X - Ldc[Ldc.Count - 1].cx, 2) + Math.Pow(ofp.Value.Y - Ldc[Ldc.Count - 1].cy, 2));
                        cx = Ldc[Ldc.Count - 1].cx;
                        cy = Ldc[Ldc.Count - 1].cy;
                    }

                    var zLast = new DXFdata(Ldc[Ldc.Count - 1].lac, of.Value.X, of.Value.Y, ofp.Value.X, ofp.Value.Y, cx, cy, ir, sa, ea);
                    Ldp.Add(zLast);
                    // Reached only when every corner of this loop succeeded, so the colours show
                    // success again.
                    F1tOfset.ForeColor = System.Drawing.Color.Black;
                    label2.ForeColor = System.Drawing.Color.Green;

                }



                // All offset loops are appended to LdxfOffset in order, one after another, with no
                // separator entries between loops.
                LdxfOffset.AddRange(Ldp);

                try
                {
                    // Each pass starts with a "( PASS-n )" line and walks the whole of Ldp from
                    // its first element.
                    while (nPass < passCount)
                    {
                        nPass++;
                        NCprB += "( PASS-" + nPass + " )\r\n";


                        for (int j = 0; j < Ldp.Count; j++)
                        {
                            if (j > 0)
                            {
                                // n2 is false: an ordinary element of the current loop, cut
                                // straight on without a feed word.
                                if (!n2)
                                {
                                    if (Ldp[j].lac == 0)
                                    {
                                        NCprB += string.Format("G01X{0:0.0##}", Ldp[j].ex)
                                              + string.Format("Y{0:0.0##}", Ldp[j].ey);
                                    }
                                    else
                                    {
                                        // Arcs are written as G02/G03 with the end point and I/J =
                                        // centre minus start. A component that is exactly zero is
                                        // left out.
                                        NCprB += "G0" + Ldp[j].lac
                                              + string.Format("X{0:0.0##}", Ldp[j].ex)
                                              + string.Format("Y{0:0.0##}", Ldp[j].ey)
                                              + (((float)(Ldp[j].cx - Ldp[j].sx)) == 0 ? "" : string.Format("I{0:0.0##}", (float)(Ldp[j].cx - Ldp[j].sx)))
                                              + (((float)(Ldp[j].cy - Ldp[j].sy)) == 0 ? "" : string.Format("J{0:0.0##}", (float)(Ldp[j].cy - Ldp[j].sy)));
                                    }
                                }
                                else
                                {
                                    // The first element after a closed loop is not cut. The laser
                                    // goes off, the head rapids to that element's end, dwells, and
                                    // the laser comes back on. The skipped segment is cut last,
                                    // when this new loop closes.
                                    NCprB += string.Format("M5\r\nG00X{0:0.0##}", Ldp[j].ex)
                                         + string.Format("Y{0:0.0##}", Ldp[j].ey) + "\r\n"
                                         + ((Dw > 0.0) ? ("G04P" + Dw.ToString("0.0") + "\r\n") : "")
                                         + "G01S" + laserPower + "M3\r\n";
                                    n2 = false;
                                }
                            }
                            else
                            {
                                // First element of a pass: laser off and a rapid to its start.
                                // That start is recorded as the loop start NCprXY for the closure
                                // test.
                                if (n1)
                                {
                                    NCprB += string.Format("M5\r\nG00X{0:0.0##}", Ldp[j].sx)
                                          + string.Format("Y{0:0.0##}", Ldp[j].sy) + "\r\n";
                                    n1 = false;
                                    NCprXY.X = Ldp[j].sx;
                                    NCprXY.Y = Ldp[j].sy;
                                }

                                // Dwell if one is set, then laser on at power laserPower with M3,
                                // before the first cut.
                                NCprB += ((Dw > 0.0) ? ("G04P" + Dw.ToString("0.0") + "\r\n") : "");
                                NCprB += "G01S" + laserPower + "M3\r\n";

                                if (Ldp[j].lac == 0)
                                {
                                    NCprB += string.Format("G01X{0:0.0##}", Ldp[j].ex)
                                          + string.Format("Y{0:0.0##}", Ldp[j].ey);
                                }
                                else
                                {
                                    NCprB += "G0" + Ldp[j].lac
                                          + string.Format("X{0:0.0##}", Ldp[j].ex)
                                          + string.Format("Y{0:0.0##}", Ldp[j].ey)
                                          + (((float)(Ldp[j].cx - Ldp[j].sx)) == 0 ? "" : string.Format("I{0:0.0##}", (float)(Ldp[j].cx - Ldp[j].sx)))
                                          + (((float)(Ldp[j].cy - Ldp[j].sy)) == 0 ? "" : string.Format("J{0:0.0##}", (float)(Ldp[j].cy - Ldp[j].sy)));
                                }

                                // The feed word is added only to this first cut. Later cut lines
                                // carry no F word, so this feed stays in effect for them as G-code
                                // feed is modal.
                                NCprB += string.Format("F{0}", F_nFre);
                            }

                            NCprB += "\r\n";

                            // A loop counts as closed when an element's end equals the loop start
                            // exactly. If a deferred first segment is pending (offN), it is cut
                            // now, as G01 or as an arc with I/J from the stored centre.
                            if (NCprXY.X == Ldp[j].ex && NCprXY.Y == Ldp[j].ey && j < Ldp.Count - 1)
                            {
                                if (offN)
                                {
                                    if (gLac == 0)
                                        NCprB += string.Format("G01X{0:0.0##}", cNCprXY.X)
                                             + string.Format("Y{0:0.0##}", cNCprXY.Y) + "\r\n";
                                    else
                                    {
                                        NCprB += "G0" + gLac
                                             + string.Format("X{0:0.0##}", cNCprXY.X)
                                             + string.Format("Y{0:0.0##}", cNCprXY.Y)
                                             + (((float)(eNCprXY.X - Ldp[j].ex)) == 0 ? "" : string.Format("I{0:0.0##}", (float)(eNCprXY.X - Ldp[j].ex)))
                                             + (((float)(eNCprXY.Y - Ldp[j].ey)) == 0 ? "" : string.Format("J{0:0.0##}", (float)(eNCprXY.Y - Ldp[j].ey))) + "\r\n";
                                    }
                                }
                                if (Dw > 0.0) NCprB += "G04P" + Dw.ToString("0.0") + "\r\n";

                                // The next element's start, end, centre and type are remembered.
                                // Its start becomes the new loop start, the rest describe the
                                // deferred move, and n2 makes that element enter with the laser
                                // off.
                                NCprXY.X = Ldp[j + 1].sx;
                                NCprXY.Y = Ldp[j + 1].sy;
                                cNCprXY.X = Ldp[j + 1].ex;
                                cNCprXY.Y = Ldp[j + 1].ey;
                                eNCprXY.X = Ldp[j + 1].cx;
                                eNCprXY.Y = Ldp[j + 1].cy;
                                gLac = Ldp[j + 1].lac;
                                n2 = true;
                                offN = true;
                            }
                            else if (NCprXY.X == Ldp[j].ex && NCprXY.Y == Ldp[j].ey && j == Ldp.Count - 1)
                            {
                                if (offN)
                                {
                                    if (gLac == 0)
                                        NCprB += string.Format("G01X{0:0.0##}", cNCprXY.X)
                                             + string.Format("Y{0:0.0##}", cNCprXY.Y) + "\r\n";
                                    else
                                    {
                                        NCprB += "G0" + gLac
                                             + string.Format("X{0:0.0##}", cNCprXY.X)
                                             + string.Format("Y{0:0.0##}", cNCprXY.Y)
                                             + (((float)(eNCprXY.X - Ldp[j].ex)) == 0 ? "" : string.Format("I{0:0.0##}", (float)(eNCprXY.X - Ldp[j].ex)))
                                             + (((float)(eNCprXY.Y - Ldp[j].ey)) == 0 ? "" : string.Format("J{0:0.0##}", (float)(eNCprXY.Y - Ldp[j].ey)))
                                             + "\r\n";
                                    }
                                }
                                n2 = false;
                                offN = false;
                            }
                        }
                        // n1 is set again, so the next pass begins with a rapid to the start of
                        // Ldp[0].
                        n1 = true;
                    }

                }
                catch
                {
                    // Any exception while writing passes shows one message and returns with
                    // textBox1 unchanged.
                    MessageBox.Show("計算に失敗しました。<(＿ ＿)>");
                    return;
                }

                // The passes go through ProcessNCProgram, bare "G00" lines are removed from its
                // result, and header and footer wrap it.
                textBox1.Text = strO + ProcessNCProgram(NCprB).Replace("G00\r\n", "") + "\r\n" + strC;


            }
            else if (checkBoxOffset.Checked && radioButtonOpen.Checked)//オフセット開領域
            {
                // Open-path offset. Segments are first chained into Ldn, where lac 0 entries are
                // rapids between chains and cutting lines are renumbered to lac 1.
                List<DXFdata> Ldn = new List<DXFdata>();

                DXFdata lp;
                int n_Lc = -1;
                int n_La = -1;
                float L, La;
                float Ld1, Ld2;
                bool ln = true;
                // With radioButtonCAM_Cen, only Ld is chained, and each chain's seed is chosen by
                // Distance1 on the segment ends alone. Otherwise Ldc and then Ld are chained, and
                // seeds are chosen by Distance2 from the previous chain end, starting at (0,0).
                if (radioButtonCAM_Cen.Checked)
                {
                    while (Ld.Count > 0)
                    {
                        if (ln)
                        {
                            Ld2 = float.MaxValue;
                            Ld1 = float.MaxValue;
                            // The nearest start and the nearest end are tracked separately across
                            // all remaining segments. If the best start is no farther than the
                            // best end, that segment is used forward; otherwise it is reversed. A
                            // tie goes to forward.
                            for (int i = 0; i < Ld.Count; i++)
                            {
                                lp = Ld[i];
                                L = Distance1(lp.sx, lp.sy);
                                La = Distance1(lp.ex, lp.ey);
                                if (L < Ld2)
                                {
                                    n_Lc = i;
                                    Ld2 = L;
                                }
                                if (La < Ld1)
                                {
                                    n_La = i;
                                    Ld1 = La;
                                }
                            }
                            // Forward seed: the chain end becomes this segment's end.
                            if (Ld2 <= Ld1)
                            {
                                xs1 = Ld[n_Lc].sx;
                                ys1 = Ld[n_Lc].sy;
                                // A lac 0 rapid from the previous chain end cNCprXY to the chosen
                                // start is placed before each chain.
                                var d = new DXFdata(0, cNCprXY.X, cNCprXY.Y, xs1, ys1, 0, 0, 0, 0, 0);
                                Ldn.Add(d);
                                lp = Ld[n_Lc];
                                // Straight segments become lac 1 here, so in Ldn lac 0 always
                                // means a rapid.
                                if (lp.lac == 0)
                                {
                                    lp.lac = 1;
                                }
                                NCprXY.X = lp.ex;
                                NCprXY.Y = lp.ey;
                                Ldn.Add(lp);
                                Ld.RemoveAt(n_Lc);
                            }
                            else
                            {
                                // Reversed seed: the rapid goes to its end point, and the chain
                                // then continues from its start.
                                xs1 = Ld[n_La].ex;
                                ys1 = Ld[n_La].ey;
                                var d = new DXFdata(0, cNCprXY.X, cNCprXY.Y, xs1, ys1, 0, 0, 0, 0, 0);
                                Ldn.Add(d);
                                lp = Ld[n_La];
                                NCprXY.X = lp.sx;
                                NCprXY.Y = lp.sy;
                                if (lp.lac == 0)
                                    lp.lac = 1;
                                else if (lp.lac == 3)
                                {
                                    lp.lac = 2;
                                }
                                else if (lp.lac == 2)
                                    lp.lac = 3;
                                // Reversed copy: end and start swapped, angles passed in swapped
                                // order, and lac 3 already turned into lac 2.
                                var d1 = new DXFdata(lp.lac, lp.ex, lp.ey, lp.sx, lp.sy, lp.cx, lp.cy, lp.r, lp.ea, lp.sa);
                                Ldn.Add(d1);
                                Ld.RemoveAt(n_La);
                            }
                            ln = false;
                        }
                        // Each outer iteration extends the chain by one segment: the first segment
                        // touching the chain end is taken and the scan stops.
                        for (int i = 0; i < Ld.Count; i++)
                        {
                            var di = Ld[i];
                            if (Math.Abs(di.sx - NCprXY.X) <= lSpace && Math.Abs(di.sy - NCprXY.Y) <= lSpace)
                            {
                                NCprXY.X = di.ex;
                                NCprXY.Y = di.ey;
                                if (di.lac == 0)
                                    di.lac = 1;
                                Ldn.Add(di);
                                Ld.RemoveAt(i);
                                break;
                            }
                            else if (Math.Abs(di.ex - NCprXY.X) <= lSpace && Math.Abs(di.ey - NCprXY.Y) <= lSpace)
                            {
                                NCprXY.X = di.sx;
                                NCprXY.Y = di.sy;
                                if (di.lac == 0)
                                    di.lac = 1;
                                else if (di.lac == 3)
                                {
                                    di.lac = 2;
                                }
                                else if (di.lac == 2)
                                    di.lac = 3;
                                var it = new DXFdata(di.lac, di.ex, di.ey, di.sx, di.sy, di.cx, di.cy, di.r, di.ea, di.sa);
                                Ldn.Add(it);
                                Ld.RemoveAt(i);
                                break;
                            }
                            // At the last index with no match, the chain is finished. Its end is
                            // kept in cNCprXY, and the next iteration chooses a new nearest seed.
                            if (i == Ld.Count - 1)
                            {
                                cNCprXY.X = NCprXY.X;
                                cNCprXY.Y = NCprXY.Y;
                                ln = true;
                            }
                        }

                    }
                }
                else
                {
                    // Small circles in Ldc are chained first, then Ld. cNCprXY carries over, so
                    // the first Ld chain starts nearest to where the circles ended.
                    cNCprXY.X = 0;
                    cNCprXY.Y = 0;
                    while (Ldc.Count > 0)
                    {
                        if (ln)
                        {
                            Ld2 = float.MaxValue;
                            Ld1 = float.MaxValue;
                            for (int i = 0; i < Ldc.Count; i++)
                            {
                                lp = Ldc[i];
                                L = Distance2(lp.sx, lp.sy, cNCprXY.X, cNCprXY.Y);
                                La = Distance2(lp.ex, lp.ey, cNCprXY.X, cNCprXY.Y);
                                if (L < Ld2)
                                {
                                    n_Lc = i;
                                    Ld2 = L;
                                }
                                if (La < Ld1)
                                {
                                    n_La = i;
                                    Ld1 = La;
                                }
                            }
                            if (Ld2 <= Ld1)
                            {
                                xs1 = Ldc[n_Lc].sx;
                                ys1 = Ldc[n_Lc].sy;
                                var d = new DXFdata(0, cNCprXY.X, cNCprXY.Y, xs1, ys1, 0, 0, 0, 0, 0);
                                Ldn.Add(d);
                                lp = Ldc[n_Lc];
                                if (lp.lac == 0)
                                    lp.lac = 1;
                                NCprXY.X = lp.ex;
                                NCprXY.Y = lp.ey;
                                Ldn.Add(lp);
                                Ldc.RemoveAt(n_Lc);
                            }
                            else
                            {
                                xs1 = Ldc[n_La].ex;
                                ys1 = Ldc[n_La].ey;
                                var d = new DXFdata(0, cNCprXY.X, cNCprXY.Y, xs1, ys1, 0, 0, 0, 0, 0);
                                Ldn.Add(d);
                                lp = Ldc[n_La];
                                NCprXY.X = lp.sx;
                                NCprXY.Y = lp.sy;
                                if (lp.lac == 0)
                                    lp.lac = 1;
                                else if (lp.lac == 3)
                                {
                                    lp.lac = 2;
                                }
                                var d1 = new DXFdata(lp.lac, lp.ex, lp.ey, lp.sx, lp.sy, lp.cx, lp.cy, lp.r, lp.ea, lp.sa);
                                Ldn.Add(d1);
                                Ldc.RemoveAt(n_La);
                            }
                            ln = false;
                        }
                        for (int i = 0; i < Ldc.Count; i++)
                        {
                            var di = Ldc[i];
                            if (Math.Abs(di.sx - NCprXY.X) <= lSpace && Math.Abs(di.sy - NCprXY.Y) <= lSpace)
                            {
                                NCprXY.X = di.ex;
                                NCprXY.Y = di.ey;
                                if (di.lac == 0)
                                    di.lac = 1;
                                Ldn.Add(di);
                                Ldc.RemoveAt(i);
                                break;
                            }
                            else if (Math.Abs(di.ex - NCprXY.X) <= lSpace && Math.Abs(di.ey - NCprXY.Y) <= lSpace)
                            {
                                NCprXY.X = di.sx;
                                NCprXY.Y = di.sy;
                                if (di.lac == 0)
                                    di.lac = 1;
                                else if (di.lac == 3)
                                {
                                    di.lac = 2;
                                }
                                var it = new DXFdata(di.lac, di.ex, di.ey, di.sx, di.sy, di.cx, di.cy, di.r, di.ea, di.sa);
                                Ldn.Add(it);
                                Ldc.RemoveAt(i);
                                break;
                            }
                            if (i == Ldc.Count - 1)
                            {
                                cNCprXY.X = NCprXY.X;
                                cNCprXY.Y = NCprXY.Y;
                                ln = true;
                            }
                        }

                    }
                    // Seed indices and the seed flag are reset before chaining Ld.
                    n_Lc = -1;
                    n_La = -1;
                    ln = true;
                    while (Ld.Count > 0)
                    {
                        if (ln)
                        {
                            Ld2 = float.MaxValue;
                            Ld1 = float.MaxValue;
                            for (int i = 0; i < Ld.Count; i++)
                            {
                                lp = Ld[i];
                                L = Distance2(lp.sx, lp.sy, cNCprXY.X, cNCprXY.Y);
                                La = Distance2(lp.ex, lp.ey, cNCprXY.X, cNCprXY.Y);
                                if (L < Ld2)
                                {
                                    n_Lc = i;
                                    Ld2 = L;
                                }
                                if (La < Ld1)
                                {
                                    n_La = i;
                                    Ld1 = La;
                                }
                            }
                            if (Ld2 <= Ld1)
                            {
                                xs1 = Ld[n_Lc].sx;
                                ys1 = Ld[n_Lc].sy;
                                var d = new DXFdata(0, cNCprXY.X, cNCprXY.Y, xs1, ys1, 0, 0, 0, 0, 0);
                                Ldn.Add(d);
                                lp = Ld[n_Lc];
                                if (lp.lac == 0)
                                    lp.lac = 1;
                                NCprXY.X = lp.ex;
                                NCprXY.Y = lp.ey;
                                Ldn.Add(lp);
                                Ld.RemoveAt(n_Lc);
                            }
                            else
                            {
                                xs1 = Ld[n_La].ex;
                                ys1 = Ld[n_La].ey;
                                var d = new DXFdata(0, cNCprXY.X, cNCprXY.Y, xs1, ys1, 0, 0, 0, 0, 0);
                                Ldn.Add(d);
                                lp = Ld[n_La];
                                NCprXY.X = lp.sx;
                                NCprXY.Y = lp.sy;
                                if (lp.lac == 0)
                                    lp.lac = 1;
                                else if (lp.lac == 3)
                                {
                                    lp.lac = 2;
                                }
                                else if (lp.lac == 2)
                                    lp.lac = 3;
                                var d1 = new DXFdata(lp.lac, lp.ex, lp.ey, lp.sx, lp.sy, lp.cx, lp.cy, lp.r, lp.ea, lp.sa);
                                Ldn.Add(d1);
                                Ld.RemoveAt(n_La);
                            }
                            ln = false;
                        }
                        for (int i = 0; i < Ld.Count; i++)
                        {
                            var di = Ld[i];
                            if (Math.Abs(di.sx - NCprXY.X) <= lSpace && Math.Abs(di.sy - NCprXY.Y) <= lSpace)
                            {
                                NCprXY.X = di.ex;
                                NCprXY.Y = di.ey;
                                if (di.lac == 0)
                                    di.lac = 1;
                                Ldn.Add(di);
                                Ld.RemoveAt(i);
                                break;
                            }
                            else if (Math.Abs(di.ex - NCprXY.X) <= lSpace && Math.Abs(di.ey - NCprXY.Y) <= lSpace)
                            {
                                NCprXY.X = di.sx;
                                NCprXY.Y = di.sy;
                                if (di.lac == 0)
                                    di.lac = 1;
                                else if (di.lac == 3)
                                {
                                    di.lac = 2;
                                }
                                else if (di.lac == 2)
                                    di.lac = 3;
                                var it = new DXFdata(di.lac, di.ex, di.ey, di.sx, di.sy, di.cx, di.cy, di.r, di.ea, di.sa);
                                Ldn.Add(it);
                                Ld.RemoveAt(i);
                                break;
                            }
                            if (i == Ld.Count - 1)
                            {
                                cNCprXY.X = NCprXY.X;
                                cNCprXY.Y = NCprXY.Y;
                                ln = true;
                            }
                        }
                    }
                }
                // ofs is the arc offset sign. It is negated for lac 3 arcs and reset to +offX
                // after every element.
                float ofs = (float)offX;
                // Ldn gains at least two entries for every chain, so fewer than two means no
                // geometry was found.
                if (Ldn.Count < 2)
                {
                    MessageBox.Show("図形要素が見つかりませんでした"); return;
                }
                else if (Ldn.Count == 2)
                {
                    // Ldn[0] is always the rapid, so this only tests whether Ldn[1] is a line (lac
                    // ≤ 1) or an arc.
                    if (Ldn[0].lac == 0 && Ldn[1].lac <= 1)//直線と直線
                    {
                        OffsetLine(Ldn[1].sx, Ldn[1].sy, Ldn[1].ex, Ldn[1].ey, offX, out float zx1, out float zy1, out float zx2, out float zy2);
                        NCprB += string.Format("M5\r\nG00X{0:0.0##}", zx1)
                                          + string.Format("Y{0:0.0##}", zy1) + "\r\n"
                            + ((Dw > 0.0) ? ("G04P" + Dw.ToString("0.0") + "\r\n") : "")
                            + "G01S" + laserPower + "M3\r\n"
                            + string.Format("G01X{0:0.0##}", (float)zx2)
                            + string.Format("Y{0:0.0##}", (float)zy2) + string.Format("F{0}", F_nFre);
                    }
                    else//円弧と円弧
                    {
                        if (Ldn[1].lac == 3)
                            ofs = -1 * (float)offX;

                        OffsetArc(Ldn[1].cx, Ldn[1].cy, Ldn[1].r, Ldn[1].sa, Ldn[1].ea, ofs
                            , out float zx1, out float zy1, out float zx2, out float zy2, out float zr);
                        NCprB
                            +=
                            string.Format("G00X{0:0.0##}", zx1)
                            + string.Format("Y{0:0.0##}", zy1) + "\r\n"
                            + ((Dw > 0.0) ? ("G04P" + Dw.ToString("0.0") + "\r\n") : "")
                            + "G01S" + laserPower + "M3\r\n"
                            + string.Format("G0{0}", Ldn[1].lac) + string.Format("X{0:0.0##}", (float)zx2)
                            + string.Format("Y{0:0.0##}", (float)zy2)
                            + (((float)(Ldn[1].cx - zx1)) == 0 ? "" : string.Format("I{0:0.0##}", (float)(Ldn[1].cx - zx1)))
                            + (((float)(Ldn[1].cy - zy1)) == 0 ? "" : string.Format("J{0:0.0##}", (float)(Ldn[1].cy - zy1)))
                            ;
                    }
                    textBox1.Text = strO + ProcessNCProgram(NCprB).Replace("G00\r\n", "") + "\r\n" + strC;
                    return;
                }
                // General case: "of" tracks the newest offset point and ofp the previous one. The
                // first entry in Ldp is a rapid from (0,0) to the offset start of the first
                // segment.
                System.Numerics.Vector2? of;
                System.Numerics.Vector2? ofp;

                if (Ldn[0].lac == 0 && Ldn[1].lac <= 1)//直線と直線
                {
                    OffsetLine(Ldn[1].sx, Ldn[1].sy, Ldn[1].ex, Ldn[1].ey, offX, out float zx1, out float zy1, out float zx2, out float zy2);
                    of = (new System.Numerics.Vector2(zx1, zy1));
                }
                else//円弧と円弧
                {
                    if (Ldn[1].lac == 3)
                        ofs = -1 * (float)offX;
                    OffsetArc(Ldn[1].cx, Ldn[1].cy, Ldn[1].r, Ldn[1].sa, Ldn[1].ea, ofs
                        , out float zx1, out float zy1, out float zx2, out float zy2, out float zr);
                    of = (new System.Numerics.Vector2(zx1, zy1));
                }

                // This rapid is the element the pass writer opens with. Its start is (0,0).
                lp = new DXFdata(0, 0, 0, of.Value.X, of.Value.Y, 0, 0, 0, 0, 0);
                Ldp.Add(lp);
                ofp = of;
                DXFdata z1;

                // For each i, an element from ofp to the new point "of" is built for Ldn[i]. When
                // Ldn[i+1] is a rapid, Ldn[i] ends its chain and its offset end is used. Otherwise
                // the corner with Ldn[i+1] is computed.
                for (int i = 1; i < Ldn.Count - 1; i++)
                {
                    if (Ldn[i + 1].lac != 0)
                    {
                        // Ldn[i] is a rapid followed by a line: the new point is the next line's
                        // offset start, so the stored element is a rapid to where the next chain's
                        // offset begins.
                        if (Ldn[i].lac == 0 && Ldn[i + 1].lac == 1)//直線と直線
                        {
                            OffsetLine(Ldn[i + 1].sx, Ldn[i + 1].sy, Ldn[i + 1].ex, Ldn[i + 1].ey, offX
                                , out float z1x1, out float z1y1, out float z1x2, out float z1y2);
                            of = (new System.Numerics.Vector2(z1x1, z1y1));
                            ea = 0f;
                            sa = 0f;
                            ir = 0f;
                        }
                        else if (Ldn[i].lac == 0 && Ldn[i + 1].lac > 1)//直線と円弧
                        {
                            // A rapid followed by an arc: the new point is the first point
                            // OffsetArc returns for that arc.
                            if (Ldn[i + 1].lac == 3)
                                ofs = -1 * (float)offX;
                            OffsetArc(Ldn[i + 1].cx, Ldn[i + 1].cy, Ldn[i + 1].r, Ldn[i + 1].sa, Ldn[i + 1].ea, ofs, out float z1x1, out float z1y1, out float z1x2, out float z1y2, out float z1r);
                            of = (new System.Numerics.Vector2(z1x1, z1y1));
                            ea = 0f;
                            sa = 0f;
                            ir = 0f;
                        }
                        else if (Ldn[i].lac == 1 && Ldn[i + 1].lac == 1)//直線と直線
                        {
                            // Line after line: the same sharp or cut corner rule as for closed
                            // loops applies.
                            OffsetLine(Ldn[i].sx, Ldn[i].sy, Ldn[i].ex, Ldn[i].ey, offX, out float zx1, out float zy1, out float zx2, out float zy2);

                            OffsetLine(Ldn[i + 1].sx, Ldn[i + 1].sy, Ldn[i + 1].ex, Ldn[i + 1].ey, offX, out float zx3, out float zy3, out float zx4, out float zy4);

                            if (IsAcuteAngle(zx1, zy1, zx2, zy2, zx3, zy3, zx4, zy4) || AreSegmentsIntersecting(zx1, zy1, zx2, zy2, zx3, zy3, zx4, zy4) || !checkBoxE.Checked)//直線と直線 ＯＫ
                            {
                                var z = FindLLIntersection(zx1, zy1, zx2, zy2, zx3, zy3, zx4, zy4);
                                of = z;
                            }
                            else
                            {
                                // In the cut case, the extra element to re1 is stored here and ofp
                                // moves to re1. The element stored after the branch then runs from
                                // re1 to re2.
                                cr = (float)offX * (float)Math.Tan((0.25f * (Math.PI - GetAcuteAngle(zx1, zy1, zx2, zy2, zx3, zy3, zx4, zy4))));

                                ExtendLineEndPoint(zx1, zy1, zx2, zy2, cr, out float re1x, out float re1y);
                                ExtendLineStartPoint(zx3, zy3, zx4, zy4, cr, out float re2x, out float re2y);
                                var z = new DXFdata(Ldn[i].lac, ofp.Value.X, ofp.Value.Y, re1x, re1y, 0, 0, 0, 0, 0);
                                Ldp.Add(z);
                                ofp = new System.Numerics.Vector2(re1x, re1y);
                                of = new System.Numerics.Vector2(re2x, re2y);
                            }
                            ea = 0f;
                            sa = 0f;
                            ir = 0f;
                        }
                        else if (Ldn[i].lac == 1 && Ldn[i + 1].lac > 1)//直線と円弧
                        {
                            // The arc after the line gets -offX when it is lac 3.
                            if (Ldn[i + 1].lac == 3)
                                ofs = -1 * (float)offX;

                            OffsetLine(Ldn[i].sx, Ldn[i].sy, Ldn[i].ex, Ldn[i].ey, offX, out float x1, out float y1, out float x2, out float y2);
                            OffsetArc(Ldn[i + 1].cx, Ldn[i + 1].cy, Ldn[i + 1].r, Ldn[i + 1].sa, Ldn[i + 1].ea, ofs, out float xq1, out float yq1, out float xq2, out float yq2, out float r);
                            // A null result shows the failure message, sends the chained but
                            // unoffset Ldn to DXFDataGcordOut, and returns.
                            of = FindLAIntersection(Ldn[i].ex, Ldn[i].ey, x1, y1, x2, y2, Ldn[i + 1].cx, Ldn[i + 1].cy, r);
                            if (!of.HasValue)
                            {
                                MessageBox.Show("オフセット計算が失敗しました。<(＿ ＿)>\r\n\r\nオフセット量やオフセットの±の問題？");
                                F1tOfset.ForeColor = System.Drawing.Color.Red;
                                label2.ForeColor = System.Drawing.Color.Red;
                                DXFDataGcordOut(Ldn);
                                return;
                            }
                            ea = 0f;
                            sa = 0f;
                            ir = 0f;
                        }
                        else if (Ldn[i].lac > 1 && Ldn[i + 1].lac == 1)//円弧と直線
                        {
                            // The arc before the line sets the sign. Its offset radius is used for
                            // the corner and stored as the element's radius.
                            if (Ldn[i].lac == 3)
                                ofs = -1 * (float)offX;

                            OffsetArc(Ldn[i].cx, Ldn[i].cy, Ldn[i].r, Ldn[i].sa, Ldn[i].ea, ofs, out float x1, out float y1, out float x2, out float y2, out float r);

                            OffsetLine(Ldn[i + 1].sx, Ldn[i + 1].sy, Ldn[i + 1].ex, Ldn[i + 1].ey, offX
                                , out float xa1, out float ya1, out float xa2, out float ya2);
                            of = FindLAIntersection(Ldn[i + 1].sx, Ldn[i + 1].sy, xa1, ya1, xa2, ya2, Ldn[i].cx, Ldn[i].cy, r);
                            if (!of.HasValue)
                            {
                                MessageBox.Show("オフセット計算が失敗しました。<(＿ ＿)>\r\n\r\nオフセット量やオフセットの±の問題？");
                                F1tOfset.ForeColor = System.Drawing.Color.Red;
                                label2.ForeColor = System.Drawing.Color.Red;
                                DXFDataGcordOut(Ldn);
                                return;
                            }
                            // Arc angles are recomputed from the previous and new offset points
                            // around the original centre, in 0 to 360 degrees.
                            sa = (float)(((Math.Atan2(ofp.Value.Y - Ldn[i].cy, ofp.Value.X - Ldn[i].cx) * 180 / Math.PI)));
                            if (sa < 0) sa += 360;
                            ea = (float)(((Math.Atan2(of.Value.Y - Ldn[i].cy, of.Value.X - Ldn[i].cx) * 180 / Math.PI)));
                            if (ea < 0) ea += 360;
                            ir = r;
                        }
                        else//円弧と円弧
                        {
                            if (Ldn[i].lac == 3)
                                ofs = -1 * (float)offX;

                            OffsetArc(Ldn[i].cx, Ldn[i].cy, Ldn[i].r, Ldn[i].sa, Ldn[i].ea, ofs, out float x1, out float y1, out float x2, out float y2, out float r1);
                            // Arcs of different types flip the second arc's sign relative to the
                            // first, as in the closed-loop case.
                            if (Ldn[i].lac != Ldn[i + 1].lac)
                                ofs = -1 * ofs;
                            OffsetArc(Ldn[i + 1].cx, Ldn[i + 1].cy, Ldn[i + 1].r, Ldn[i + 1].sa, Ldn[i + 1].ea, ofs
                                , out float xa1, out float ya1, out float xa2, out float ya2, out float r2);
                            of = FindAAIntersection(Ldn[i].ex, Ldn[i].ey, Ldn[i].cx, Ldn[i].cy, r1, Ldn[i + 1].cx, Ldn[i + 1].cy, r2);
                            if (!of.HasValue)
                            {
                                MessageBox.Show("オフセット計算が失敗しました。<(＿ ＿)>\r\n\r\nオフセット量やオフセットの±の問題？");
                                F1tOfset.ForeColor = System.Drawing.Color.Red;
                                label2.ForeColor = System.Drawing.Color.Red;
                                DXFDataGcordOut(Ldn);
                                return;
                            }
                            sa = (float)(((Math.Atan2(ofp.Value.Y - Ldn[i].cy, ofp.Value.X - Ldn[i].cx) * 180 / Math.PI)));
                            if (sa < 0) sa += 360;
                            ea = (float)(((Math.Atan2(of.Value.Y - Ldn[i].cy, of.Value.X - Ldn[i].cx) * 180 / Math.PI)));
                            if (ea < 0) ea += 360;
                            ir = r1;
                        }
                    }
                    else
                    {
                        // Ldn[i+1] is a rapid, so Ldn[i] ends its chain. The point is the offset
                        // end of the line, or the second point OffsetArc returns for an arc.
                        if (Ldn[i].lac == 1)
                        {
                            OffsetLine(Ldn[i].sx, Ldn[i].sy, Ldn[i].ex, Ldn[i].ey, offX
                                , out float z1x, out float z1y, out float z1x1, out float z1y1);
                            of = (new System.Numerics.Vector2(z1x1, z1y1));
                            ea = 0f;
                            sa = 0f;
                            ir = 0f;
                        }
                        else
                        {
                            // For the arc that ends a chain, the radius stored is the offset
                            // radius, and the angles come from the points around its original
                            // centre.
                            if (Ldn[i].lac == 3)
                                ofs = -1 * (float)offX;

                            OffsetArc(Ldn[i].cx, Ldn[i].cy, Ldn[i].r, Ldn[i].sa, Ldn[i].ea, ofs
                                , out float x1, out float y1, out float x2, out float y2, out float z1rr);
                            of = (new System.Numerics.Vector2(x2, y2));
                            sa = (float)(((Math.Atan2(ofp.Value.Y - Ldn[i].cy, ofp.Value.X - Ldn[i].cx) * 180 / Math.PI)));
                            if (sa < 0) sa += 360;
                            ea = (float)(((Math.Atan2(of.Value.Y - Ldn[i].cy, of.Value.X - Ldn[i].cx) * 180 / Math.PI)));
                            if (ea < 0) ea += 360;
                            ir = z1rr;
                        }
                    }
                    // Element for Ldn[i] from the previous point to the new one. A rapid keeps lac
                    // 0 and is written as G00 in the output.
                    z1 = new DXFdata(Ldn[i].lac, ofp.Value.X, ofp.Value.Y, of.Value.X, of.Value.Y, Ldn[i].cx, Ldn[i].cy, ir, sa, ea);
                    Ldp.Add(z1);
                    ofp = of;
                    // The new point becomes the next element's start, and the sign goes back to
                    // +offX.
                    ofs = (float)offX;
                }
                // The last segment always ends a chain, so its offset end finishes the path.
                if (Ldn[Ldn.Count - 1].lac == 1)
                {
                    OffsetLine(Ldn[Ldn.Count - 1].sx, Ldn[Ldn.Count - 1].sy, Ldn[Ldn.Count - 1].ex, Ldn[Ldn.Count - 1].ey, offX
                           , out float z1x, out float z1y, out float z1x1, out float z1y1);
                    of = (new System.Numerics.Vector2(z1x1, z1y1));
                    ea = 0f;
                    sa = 0f;
                    ir = 0f;
                }
                else
                {
                    if (Ldn[Ldn.Count - 1].lac == 3)
                        ofs = -1 * (float)offX;

                    OffsetArc(Ldn[Ldn.Count - 1].cx, Ldn[Ldn.Count - 1].cy, Ldn[Ldn.Count - 1].r, Ldn[Ldn.Count - 1].sa, Ldn[Ldn.Count - 1].ea, ofs
                        , out float x1, out float y1, out float x2, out float y2, out float z1rr);
                    of = (new System.Numerics.Vector2(x2, y2));
                    sa = (float)(((Math.Atan2(ofp.Value.Y - Ldn[Ldn.Count - 1].cy, ofp.Value.X - Ldn[Ldn.Count - 1].cx) * 180 / Math.PI)));
                    if (sa < 0) sa += 360;
                    ea = (float)(((Math.Atan2(of.Value.Y - Ldn[Ldn.Count - 1].cy, of.Value.X - Ldn[Ldn.Count - 1].cx) * 180 / Math.PI)));
                    if (ea < 0) ea += 360;
                    ir = z1rr;
                }
                z1 = new DXFdata(Ldn[Ldn.Count - 1].lac, ofp.Value.X, ofp.Value.Y, of.Value.X, of.Value.Y, Ldn[Ldn.Count - 1].cx, Ldn[Ldn.Count - 1].cy, ir, sa, ea);
                Ldp.Add(z1);

                // The offset path, including its rapids, is appended to LdxfOffset.
                LdxfOffset.AddRange(Ldp);

                try
                {
                    while (nPass < passCount)
                    {
                        nPass++;
                        NCprB += "( PASS-" + nPass + " )\r\n";

                        // Open-path writer: lac 0 and lac 1 become G00 and G01 through the same
                        // "G0"+lac rule, and arcs become G02/G03 with I/J. Only the first element
                        // of a pass gets the rapid, dwell and laser-on before it.
                        for (int j = 0; j < Ldp.Count; j++)
                        {
                            if (j > 0)
                            {
                                if (!n2)
                                {
                                    if (Ldp[j].lac <= 1)
                                    {
                                        NCprB += "G0" + Ldp[j].lac + string.Format("X{0:0.0##}", Ldp[j].ex) + string.Format("Y{0:0.0##}", Ldp[j].ey);
                                    }
                                    else
                                    {
                                        NCprB += "G0" + Ldp[j].lac + string.Format("X{0:0.0##}", Ldp[j].ex)
                                              + string.Format("Y{0:0.0##}", Ldp[j].ey)
                                              + (((float)(Ldp[j].cx - Ldp[j].sx)) == 0 ? "" : string.Format("I{0:0.0##}", (float)(Ldp[j].cx - Ldp[j].sx)))
                                              + (((float)(Ldp[j].cy - Ldp[j].sy)) == 0 ? "" : string.Format("J{0:0.0##}", (float)(Ldp[j].cy - Ldp[j].sy)));
                                    }
                                }
                                else
                                {
                                    NCprB += string.Format("M5\r\nG00X{0:0.0##}", Ldp[j].ex)
                                         + string.Format("Y{0:0.0##}", Ldp[j].ey) + "\r\n"
                                         + ((Dw > 0.0) ? ("G04P" + Dw.ToString("0.0") + "\r\n") : "")
                                         + "G01S" + laserPower + "M3\r\n";
                                    n2 = false;
                                }
                            }
                            else
                            {
                                // The opening rapid goes to the start of Ldp[0], which is (0,0) in
                                // this branch.
                                if (n1)
                                {
                                    NCprB += string.Format("M5\r\nG00X{0:0.0##}", Ldp[j].sx)
                                          + string.Format("Y{0:0.0##}", Ldp[j].sy) + "\r\n";
                                    n1 = false;
                                    NCprXY.X = Ldp[j].sx;
                                    NCprXY.Y = Ldp[j].sy;
                                }
                                NCprB += ((Dw > 0.0) ? ("G04P" + Dw.ToString("0.0") + "\r\n") : "");

                                NCprB += "G01S" + laserPower + "M3\r\n";

                                if (Ldp[j].lac <= 1)
                                {
                                    NCprB += "G0" + Ldp[j].lac
                                          + string.Format("X{0:0.0##}", Ldp[j].ex)
                                          + string.Format("Y{0:0.0##}", Ldp[j].ey);
                                }
                                else
                                {
                                    NCprB += "G0" + Ldp[j].lac
                                          + string.Format("X{0:0.0##}", Ldp[j].ex)
                                          + string.Format("Y{0:0.0##}", Ldp[j].ey)
                                          + (((float)(Ldp[j].cx - Ldp[j].sx)) == 0 ? "" : string.Format("I{0:0.0##}", (float)(Ldp[j].cx - Ldp[j].sx)))
                                          + (((float)(Ldp[j].cy - Ldp[j].sy)) == 0 ? "" : string.Format("J{0:0.0##}", (float)(Ldp[j].cy - Ldp[j].sy)));
                                }

                                // The feed is written once, on the first element of each pass.
                                NCprB += string.Format("F{0}", F_nFre);
                            }

                            NCprB += "\r\n";

                        }
                        n1 = true;
                    }
                }
                catch
                {
                    MessageBox.Show("計算に失敗しました。<(＿ ＿)>");
                    return;
                }
                // Same post-processing and wrapping as the closed branch.
                textBox1.Text = strO + ProcessNCProgram(NCprB).Replace("G00\r\n", "") + "\r\n" + strC;
            }
            else//オフセットなし
            {
                // No offset: the segments are chained as in the open offset branch. Seeds are
                // chosen with Distance3 and Distance4, and the chain in Ldn is written out as it
                // stands.
                List<DXFdata> Ldn = new List<DXFdata>();

                DXFdata lp;
                int n_Lc = -1;
                int n_La = -1;
                float L, La;
                float Ld1, Ld2;
                bool ln = true;
                // With radioButtonCAM_Cen, this branch chains only Ld.
                if (radioButtonCAM_Cen.Checked)
                {
                    while (Ld.Count > 0)
                    {
                        if (ln)
                        {
                            Ld2 = float.MaxValue;
                            Ld1 = float.MaxValue;
                            for (int i = 0; i < Ld.Count; i++)
                            {
                                lp = Ld[i];
                                L = Distance3(lp.sx, lp.sy);
                                La = Distance3(lp.ex, lp.ey);
                                if (L < Ld2)
                                {
                                    n_Lc = i;
                                    Ld2 = L;
                                    NCprXY.X = lp.ex;
                                    NCprXY.Y = lp.ey;
                                }

                                if (La < Ld1)
                                {
                                    n_La = i;
                                    Ld1 = La;
                                    NCprXY.X = lp.sx;
                                    NCprXY.Y = lp.sy;
                                }
                            }
                            // Forward when the nearest start is no farther than the nearest end;
                            // otherwise reversed.
                            if (Ld2 <= Ld1)
                            {
                                xs1 = Ld[n_Lc].sx;
                                ys1 = Ld[n_Lc].sy;
                                var d = new DXFdata(0, cNCprXY.X, cNCprXY.Y, xs1, ys1, 0, 0, 0, 0, 0);
                                Ldn.Add(d);
                                lp = Ld[n_Lc];
                                if (lp.lac == 0)
                                    lp.lac = 1;
                                NCprXY.X = lp.ex;
                                NCprXY.Y = lp.ey;
                                Ldn.Add(lp);
                                Ld.RemoveAt(n_Lc);
                            }
                            else
                            {
                                xs1 = Ld[n_La].ex;
                                ys1 = Ld[n_La].ey;
                                var d = new DXFdata(0, cNCprXY.X, cNCprXY.Y, xs1, ys1, 0, 0, 0, 0, 0);
                                Ldn.Add(d);
                                lp = Ld[n_La];
                                NCprXY.X = lp.sx;
                                NCprXY.Y = lp.sy;
                                if (lp.lac == 0)
                                    lp.lac = 1;
                                else if (lp.lac == 3)
                                {
                                    // When a lac 3 arc is reversed it becomes lac 2, and its
                                    // stored angles are swapped before the reversed copy is built.
                                    lp.lac = 2;
                                    iex = lp.ea;
                                    lp.ea = lp.sa;
                                    lp.sa = iex;
                                }
                                else if (lp.lac == 2)
                                    lp.lac = 3;
                                var d1 = new DXFdata(lp.lac, lp.ex, lp.ey, lp.sx, lp.sy, lp.cx, lp.cy, lp.r, lp.ea, lp.sa);
                                Ldn.Add(d1);
                                Ld.RemoveAt(n_La);
                            }
                            ln = false;
                        }
                        for (int i = 0; i < Ld.Count; i++)
                        {
                            var di = Ld[i];
                            if (Math.Abs(di.sx - NCprXY.X) <= lSpace && Math.Abs(di.sy - NCprXY.Y) <= lSpace)
                            {
                                NCprXY.X = di.ex;
                                NCprXY.Y = di.ey;
                                if (di.lac == 0)
                                    di.lac = 1;
                                Ldn.Add(di);
                                Ld.RemoveAt(i);
                                break;
                            }
                            else if (Math.Abs(di.ex - NCprXY.X) <= lSpace && Math.Abs(di.ey - NCprXY.Y) <= lSpace)
                            {
                                NCprXY.X = di.sx;
                                NCprXY.Y = di.sy;
                                if (di.lac == 0)
                                    di.lac = 1;
                                else if (di.lac == 3)
                                {
                                    di.lac = 2;
                                    iex = di.ea;
                                    di.ea = di.sa;
                                    di.sa = iex;
                                }
                                else if (di.lac == 2)
                                    di.lac = 3;
                                var it = new DXFdata(di.lac, di.ex, di.ey, di.sx, di.sy, di.cx, di.cy, di.r, di.ea, di.sa);
                                Ldn.Add(it);
                                Ld.RemoveAt(i);
                                break;
                            }
                            if (i == Ld.Count - 1)
                            {
                                cNCprXY.X = NCprXY.X;
                                cNCprXY.Y = NCprXY.Y;
                                ln = true;
                            }
                        }

                    }
                }
                else
                {
                    // Chaining starts from (0,0), runs over the small circles in Ldc, then
                    // continues over Ld from where the circles ended.
                    cNCprXY.X = 0f;
                    cNCprXY.Y = 0f;
                    while (Ldc.Count > 0)
                    {
                        if (ln)
                        {
                            Ld2 = float.MaxValue;
                            Ld1 = float.MaxValue;
                            for (int i = 0; i < Ldc.Count; i++)
                            {
                                lp = Ldc[i];
                                L = Distance4(lp.sx, lp.sy, cNCprXY.X, cNCprXY.Y);
                                La = Distance4(lp.ex, lp.ey, cNCprXY.X, cNCprXY.Y);
                                if (L < Ld2)
                                {
                                    n_Lc = i;
                                    Ld2 = L;
                                }
                                if (La < Ld1)
                                {
                                    n_La = i;
                                    Ld1 = La;
                                }
                            }
                            if (Ld2 <= Ld1)
                            {
                                xs1 = Ldc[n_Lc].sx;
                                ys1 = Ldc[n_Lc].sy;
                                var d = new DXFdata(0, cNCprXY.X, cNCprXY.Y, xs1, ys1, 0, 0, 0, 0, 0);
                                Ldn.Add(d);
                                lp = Ldc[n_Lc];
                                if (lp.lac == 0)
                                    lp.lac = 1;
                                NCprXY.X = lp.ex;
                                NCprXY.Y = lp.ey;
                                Ldn.Add(lp);
                                Ldc.RemoveAt(n_Lc);
                            }
                            else
                            {
                                xs1 = Ldc[n_La].ex;
                                ys1 = Ldc[n_La].ey;
                                var d = new DXFdata(0, cNCprXY.X, cNCprXY.Y, xs1, ys1, 0, 0, 0, 0, 0);
                                Ldn.Add(d);
                                lp = Ldc[n_La];
                                NCprXY.X = lp.sx;
                                NCprXY.Y = lp.sy;
                                if (lp.lac == 0)
                                    lp.lac = 1;
                                else if (lp.lac == 3)
                                {
                                    lp.lac = 2;
                                    iex = lp.ea;
                                    lp.ea = lp.sa;
                                    lp.sa = iex;
                                }
                                var d1 = new DXFdata(lp.lac, lp.ex, lp.ey, lp.sx, lp.sy, lp.cx, lp.cy, lp.r, lp.ea, lp.sa);
                                Ldn.Add(d1);
                                Ldc.RemoveAt(n_La);
                            }
                            ln = false;
                        }
                        for (int i = 0; i < Ldc.Count; i++)
                        {
                            var di = Ldc[i];
                            if (Math.Abs(di.sx - NCprXY.X) <= lSpace && Math.Abs(di.sy - NCprXY.Y) <= lSpace)
                            {
                                NCprXY.X = di.ex;
                                NCprXY.Y = di.ey;
                                if (di.lac == 0)
                                    di.lac = 1;
                                Ldn.Add(di);
                                Ldc.RemoveAt(i);
                                break;
                            }
                            else if (Math.Abs(di.ex - NCprXY.X) <= lSpace && Math.Abs(di.ey - NCprXY.Y) <= lSpace)
                            {
                                NCprXY.X = di.sx;
                                NCprXY.Y = di.sy;
                                if (di.lac == 0)
                                    di.lac = 1;
                                else if (di.lac == 3)
                                {
                                    di.lac = 2;
                                    iex = di.ea;
                                    di.ea = di.sa;
                                    di.sa = iex;
                                }
                                var it = new DXFdata(di.lac, di.ex, di.ey, di.sx, di.sy, di.cx, di.cy, di.r, di.ea, di.sa);
                                Ldn.Add(it);
                                Ldc.RemoveAt(i);
                                break;
                            }
                            if (i == Ldc.Count - 1)
                            {
                                cNCprXY.X = NCprXY.X;
                                cNCprXY.Y = NCprXY.Y;
                                ln = true;
                            }
                        }

                    }
                    // Only the seed flag is reset here. The nearest-search below overwrites both
                    // indices before they are used.
                    ln = true;
                    while (Ld.Count > 0)
                    {
                        if (ln)
                        {
                            Ld2 = float.MaxValue;
                            Ld1 = float.MaxValue;
                            for (int i = 0; i < Ld.Count; i++)
                            {
                                lp = Ld[i];
                                L = Distance4(lp.sx, lp.sy, cNCprXY.X, cNCprXY.Y);
                                La = Distance4(lp.ex, lp.ey, cNCprXY.X, cNCprXY.Y);
                                if (L < Ld2)
                                {
                                    n_Lc = i;
                                    Ld2 = L;
                                }
                                if (La < Ld1)
                                {
                                    n_La = i;
                                    Ld1 = La;
                                }
                            }
                            if (Ld2 <= Ld1)
                            {
                                xs1 = Ld[n_Lc].sx;
                                ys1 = Ld[n_Lc].sy;
                                var d = new DXFdata(0, cNCprXY.X, cNCprXY.Y, xs1, ys1, 0, 0, 0, 0, 0);
                                Ldn.Add(d);
                                lp = Ld[n_Lc];
                                if (lp.lac == 0)
                                    lp.lac = 1;
                                NCprXY.X = lp.ex;
                                NCprXY.Y = lp.ey;
                                Ldn.Add(lp);
                                Ld.RemoveAt(n_Lc);
                            }
                            else
                            {
                                xs1 = Ld[n_La].ex;
                                ys1 = Ld[n_La].ey;
                                var d = new DXFdata(0, cNCprXY.X, cNCprXY.Y, xs1, ys1, 0, 0, 0, 0, 0);
                                Ldn.Add(d);
                                lp = Ld[n_La];
                                NCprXY.X = lp.sx;
                                NCprXY.Y = lp.sy;
                                if (lp.lac == 0)
                                    lp.lac = 1;
                                else if (lp.lac == 3)
                                {
                                    lp.lac = 2;
                                    iex = lp.ea;
                                    lp.ea = lp.sa;
                                    lp.sa = iex;
                                }
                                else if (lp.lac == 2)
                                    lp.lac = 3;
                                var d1 = new DXFdata(lp.lac, lp.ex, lp.ey, lp.sx, lp.sy, lp.cx, lp.cy, lp.r, lp.ea, lp.sa);
                                Ldn.Add(d1);
                                Ld.RemoveAt(n_La);
                            }
                            ln = false;
                        }
                        for (int i = 0; i < Ld.Count; i++)
                        {
                            var di = Ld[i];
                            if (Math.Abs(di.sx - NCprXY.X) <= lSpace && Math.Abs(di.sy - NCprXY.Y) <= lSpace)
                            {
                                NCprXY.X = di.ex;
                                NCprXY.Y = di.ey;
                                if (di.lac == 0)
                                    di.lac = 1;
                                Ldn.Add(di);
                                Ld.RemoveAt(i);
                                break;
                            }
                            else if (Math.Abs(di.ex - NCprXY.X) <= lSpace && Math.Abs(di.ey - NCprXY.Y) <= lSpace)
                            {
                                NCprXY.X = di.sx;
                                NCprXY.Y = di.sy;
                                if (di.lac == 0)
                                    di.lac = 1;
                                else if (di.lac == 3)
                                {
                                    di.lac = 2;
                                    iex = di.ea;
                                    di.ea = di.sa;
                                    di.sa = iex;
                                }
                                else if (di.lac == 2)
                                    di.lac = 3;
                                var it = new DXFdata(di.lac, di.ex, di.ey, di.sx, di.sy, di.cx, di.cy, di.r, di.ea, di.sa);
                                Ldn.Add(it);
                                Ld.RemoveAt(i);
                                break;
                            }
                            if (i == Ld.Count - 1)
                            {
                                cNCprXY.X = NCprXY.X;
                                cNCprXY.Y = NCprXY.Y;
                                ln = true;
                            }
                        }
                    }
                }

                // The chained path itself, rapids included, is stored in LdxfOffset.
                LdxfOffset.AddRange(Ldn);

                try
                {
                    while (nPass < passCount)
                    {
                        nPass++;
                        NCprB += "( PASS-" + nPass + " )\r\n";

                        // Every lac 0 rapid turns the laser off, moves with G00, dwells if set,
                        // and turns the laser on at laserPower. Lac 1 cuts with G01, and arcs cut with
                        // G02/G03; each cut carries the feed.
                        for (int j = 0; j < Ldn.Count; j++)
                        {
                            if (Ldn[j].lac == 0)
                            {
                                // "G0" + 0 gives G00, so the rapid uses the same pattern as the
                                // cuts.
                                NCprB += "M5\r\nG0" + Ldn[j].lac + string.Format("X{0:0.0##}", Ldn[j].ex)
                                 + string.Format("Y{0:0.0##}", Ldn[j].ey) + "\r\n"
                                 + ((Dw > 0.0) ? ("G04P" + Dw.ToString("0.0") + "\r\n") : "")
                                 + "G01S" + laserPower + "M3\r\n";
                            }
                            else if (Ldn[j].lac == 1)
                            {
                                NCprB += "G0" + Ldn[j].lac + string.Format("X{0:0.0##}", Ldn[j].ex)
                                     + string.Format("Y{0:0.0##}", Ldn[j].ey) + string.Format("F{0}", F_nFre) + "\r\n";
                            }
                            else
                            {
                                NCprB += "G0" + Ldn[j].lac + string.Format("X{0:0.0##}", Ldn[j].ex)
                                     + string.Format("Y{0:0.0##}", Ldn[j].ey)
                                     + (((float)(Ldn[j].cx - Ldn[j].sx)) == 0 ? "" : string.Format("I{0:0.0##}", (float)(Ldn[j].cx - Ldn[j].sx)))
                                     + (((float)(Ldn[j].cy - Ldn[j].sy)) == 0 ? "" : string.Format("J{0:0.0##}", (float)(Ldn[j].cy - Ldn[j].sy)))
                                     + string.Format("F{0}", F_nFre) + "\r\n";
                            }
                        }
                    }


                }
                catch
                {
                    MessageBox.Show("計算に失敗しました。<(＿ ＿)>");
                    return;
                }
                // Same post-processing and wrapping as the offset branches.
                textBox1.Text = strO + ProcessNCProgram(NCprB).Replace("G00\r\n", "") + "\r\n" + strC;
            }
            float l_zLen;
            // Reached only by runs that produced output without returning early.
            // CalculateNcDistance measures the finished program text.
            l_zLen = CalculateNcDistance(textBox1.Text);
            // Time in minutes is length divided by feed: 1500 mm at 300 mm/min shows 5.0.
            labelTotalD.Text = "加工時間：約 " + (l_zLen / F_nFre).ToString("0.0") + " [分] ( " + l_zLen.ToString("0.0") + "[mm] / " + F_nFre.ToString("0.###") + "[mm/min] )";
        }
    }
}
