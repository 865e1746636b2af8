/*
 * Scanning2: 小円の中心を加工の開始点として、そこからつながる図形をたどり G41/G42 補正付きの NC にする
 * (tabPage6)。Scanning3: 閉じた輪郭をオフセットし、その内側を走査線で照射してから輪郭を加工する
 * (tabPage8)。読込み・DXFdata への展開・ヘッダとフッタ・加工回数・ProcessNCProgram・加工時間の表示は
 * Scanning1 と同じ手順。
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 小円 (直径 textBoxCAM_Cir 以下) の中心から、端点でつながる要素をたどって加工する
        /// </summary>
        public void Scanning2(DxfDocument dxf = null)
        {
            // Cleared first, so an early return leaves no stale time estimate.
            labelTotalD.Text = "";
            List<DXFdata> Lc;
            // Null means the dialog was cancelled, loading failed, or a non-DXF file was shown as
            // text. Lc receives every circle except the origin marker.
            List<DXFdata> Ld = ScanningDxfData(dxf, out Lc);
            if (Ld == null) return;

            float dr;
            try
            {
                // The box holds a diameter and is compared with half of each radius's circle size
                // below. A parse failure silently uses 5.0.
                dr = float.Parse(textBoxCAM_Cir.Text);
            }
            catch
            {
                dr = 5.0f;
                textBoxCAM_Cir.Text = "5.0";
            }

            // 小円は開始点、それより大きい円は半円 2 つの図形
            List<DXFdata> starts = new List<DXFdata>();
            foreach (var c in Lc)
            {
                // With dr 5, circles of radius up to 2.5 become start points. A circle of radius 3
                // is split into two arcs and added to Ld, so paths can run along it.
                if (c.r <= dr * 0.5f) starts.Add(c);
                else Ld.AddRange(CircleHalves(c));
            }
            // radioButtonCSm orders the starts by radius and radioButtonOri by Distance1 of each
            // centre; otherwise drawing order stands.
            if (radioButtonCSm.Checked) starts = starts.OrderBy(c => c.r).ToList();
            else if (radioButtonOri.Checked) starts = starts.OrderBy(c => Distance1(c.cx, c.cy)).ToList();

            CamValues(textBoxCAM_L, textBoxCAM_F, textBoxCAM_Ps, textBoxCAM_Dw, out int laserPower, out float F_nFre, out int L_nPass, out float Dw);

            List<List<DXFdata>> paths = new List<List<DXFdata>>();
            // End point of the previous path, starting at the origin. It drives the nearest-start
            // choice.
            float px = 0, py = 0;
            while (starts.Count > 0)
            {
                // 最短: 直前の終点に最も近い小円
                int n = 0;
                // Strict < keeps the earlier circle on ties. Without radioButtonFr, n stays 0 and
                // the starts are taken in their current order.
                if (radioButtonFr.Checked)
                    for (int i = 1; i < starts.Count; i++)
                        if (Distance2(starts[i].cx, starts[i].cy, px, py) < Distance2(starts[n].cx, starts[n].cy, px, py)) n = i;
                float x = starts[n].cx, y = starts[n].cy;
                // Removing the start means each start circle is used only once.
                starts.RemoveAt(n);

                // 現在点に接する要素へ進む。分岐では作図順の最初か次を選ぶ
                List<DXFdata> path = new List<DXFdata>();
                while (true)
                {
                    // Elements are removed from Ld as they are used, so each is cut once. The walk
                    // ends where no unused element touches the current point, which includes
                    // arriving back at the start of a closed figure.
                    List<DXFdata> next = Ld.Where(d => NearPoint(d.sx, d.sy, x, y) || NearPoint(d.ex, d.ey, x, y)).Take(2).ToList();
                    if (next.Count == 0) break;
                    DXFdata di = (radioButtonSecond.Checked && next.Count > 1) ? next[1] : next[0];
                    Ld.Remove(di);
                    // Flips the element so that it starts at the current point; for arcs this also
                    // swaps lac 2 and 3.
                    if (!NearPoint(di.sx, di.sy, x, y)) di = ReverseDXFdata(di);
                    path.Add(di);
                    x = di.ex;
                    y = di.ey;
                }
                // A centre that touches no element produces no path and is dropped.
                if (path.Count == 0) continue;

                // 最後は開始点に戻る: 終点を前に通っていれば (分岐)、そこまでの要素を逆にたどる
                int k = path.FindIndex(d => NearPoint(d.sx, d.sy, x, y));
                if (checkBoxReturn.Checked && k > 0)
                    for (int i = k - 1; i >= 0; i--) path.Add(ReverseDXFdata(path[i]));

                paths.Add(path);
                // The next nearest-start search measures from this point, which comes after any
                // appended return elements.
                px = path[path.Count - 1].ex;
                py = path[path.Count - 1].ey;
            }
            if (paths.Count == 0)
            {
                MessageBox.Show("小円の中心から始まる図形要素が見つかりませんでした");
                return;
            }

            // LdxfOffset is a shared list. When it exists, its contents are replaced by all path
            // elements in cutting order.
            if (LdxfOffset != null)
            {
                LdxfOffset.Clear();
                foreach (var path in paths) LdxfOffset.AddRange(path);
            }

            // 開始点へ位置決めし、最初の移動で G41/G42、図形の後に G40
            string NCprB = "";
            // The whole set of paths is repeated L_nPass times, each pass preceded by a PASS
            // comment.
            for (int nPass = 1; nPass <= L_nPass; nPass++)
            {
                NCprB += "( PASS-" + nPass + " )\r\n";
                foreach (var path in paths)
                {
                    NCprB += LaserOnAt(path[0].sx, path[0].sy, Dw, laserPower);
                    // Only the first block of each path carries G41 or G42 and the feed, for
                    // example G41G01X10.0Y0.0F300. Later blocks are bare moves.
                    for (int j = 0; j < path.Count; j++)
                        NCprB += (j == 0 ? (radioButtonG41.Checked ? "G41" : "G42") : "") + CutBlock(path[j]) + (j == 0 ? string.Format("F{0}", F_nFre) : "") + "\r\n";
                    // Cancels compensation after each path, before the next laser-off positioning
                    // move.
                    NCprB += "G40\r\n";
                }
            }
            // Adds the header and footer, shows the program in textBox1, and shows the time
            // estimate.
            ScanningNcOut(NCprB, F_nFre);
        }

        /// <summary>
        /// 閉じた輪郭をオフセットし、その内側を走査線で照射してから輪郭を加工する
        /// </summary>
        public void Scanning3(DxfDocument dxf)
        {
            labelTotalD.Text = "";
            List<DXFdata> Lc;
            List<DXFdata> Ld = ScanningDxfData(dxf, out Lc);
            if (Ld == null) return;
            // Circles become two counterclockwise halves, so they enter the loop search as closed
            // loops.
            foreach (var c in Lc) Ld.AddRange(CircleHalves(c));

            // Reads laser power, feed, passes and dwell from the B-side boxes.
            CamValues(textBoxCAM_LB, textBoxCAM_FB, textBoxCAM_PsB, textBoxCAM_DwB, out int laserPower, out float F_nFre, out int L_nPass, out float Dw);
            // Pitch must be positive (default 1.0). The offset takes any value (default 0.17), and
            // the next-point tolerance must be positive (default 1.0). The angle, used only in
            // angled mode, takes any value (default 45).
            float pitch = CamValue(F1tSXYB, 1.0f, v => v > 0, "走査線間隔　は　0　を超えて下さい");
            float offB = CamValue(F1tOfsetB, 0.17f, v => true, "");
            float nextTol = CamValue(F1tNextToleranceB, 1.0f, v => v > 0, "次点範囲　は　0　を超えて下さい");
            float angle = CamValue(F1tSA, 45.0f, v => true, "");

            // 端点でつながる要素を閉じた輪郭にまとめる
            List<List<DXFdata>> loops = new List<List<DXFdata>>();
            // Collects the elements that did not close into a loop.
            List<DXFdata> open = new List<DXFdata>();
            while (Ld.Count > 0)
            {
                // Each loop is seeded with the first remaining element and grown greedily from its
                // end point.
                List<DXFdata> loop = new List<DXFdata> { Ld[0] };
                Ld.RemoveAt(0);
                float x = loop[0].ex, y = loop[0].ey;
                // The closure test runs before each scan. Growth stops as soon as the end point
                // returns to the seed's start, or when no touching element remains.
                for (int i = 0; i < Ld.Count && !NearPoint(x, y, loop[0].sx, loop[0].sy); i++)
                {
                    DXFdata di = Ld[i];
                    if (!NearPoint(di.sx, di.sy, x, y) && !NearPoint(di.ex, di.ey, x, y)) continue;
                    // An element that touches by its end is reversed, so the chain keeps a single
                    // direction.
                    if (!NearPoint(di.sx, di.sy, x, y)) di = ReverseDXFdata(di);
                    loop.Add(di);
                    Ld.RemoveAt(i);
                    x = di.ex;
                    y = di.ey;
                    // Setting i to -1 restarts the scan at index 0 after the removal, since an
                    // earlier element may now fit.
                    i = -1;
                }
                // A loop counts as closed if it ends within NearPoint's 0.001 of its start.
                // Unclosed chains go to open.
                if (NearPoint(x, y, loop[0].sx, loop[0].sy)) loops.Add(loop);
                else open.AddRange(loop);
            }
            if (loops.Count == 0)
            {
                // Yes opens another file. No sends the unclosed elements to DXFDataGcordOut
                // instead of producing scan output.
                DialogResult result = MessageBox.Show("このDXFデータは、閉じた領域が無いため\r\n走査線のNCプログラムに変換 出来ませでした。\r\n\r\nDXFデータを選択し直しますか？", "DXFデータの再選択", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes) FileOpen();
                else DXFDataGcordOut(open);
                return;
            }

            // 照射する側を輪郭の左にそろえる。ポケットは各輪郭の内側、島残しは奇数重に囲まれた輪郭 (島) の外側
            List<List<DXFdata>> contours = new List<List<DXFdata>>();
            foreach (var loop in loops)
            {
                // Picks a test point on the loop itself: the midpoint of a segment, or the start
                // point of an arc.
                float tx = loop[0].lac < 2 ? (loop[0].sx + loop[0].ex) * 0.5f : loop[0].sx;
                float ty = loop[0].lac < 2 ? (loop[0].sy + loop[0].ey) * 0.5f : loop[0].sy;
                // In island mode (F1radioB_Ps unchecked), a loop inside an odd number of other
                // loops is an island. If A surrounds B and B surrounds C, B has one container and
                // is an island. C has two containers and counts as a pocket again.
                bool island = !F1radioB_Ps.Checked && loops.Count(o => o != loop && LoopContains(o, tx, ty)) % 2 == 1;
                // A positive LoopArea means counterclockwise. Pockets are made counterclockwise
                // and islands clockwise, so the region to fill always lies on the left.
                List<DXFdata> lp = (LoopArea(loop) > 0) == island ? ReverseLoop(loop) : loop;
                // OffsetLoop shifts to the left, so a positive offB shrinks a pocket and grows an
                // island.
                lp = OffsetLoop(lp, offB);
                if (lp == null)
                {
                    MessageBox.Show("オフセット計算が失敗しました。<(＿ ＿)>\r\n\r\nオフセット量やオフセットの±の問題？");
                    return;
                }
                contours.Add(lp);
            }

            // 走査線: ポケットは輪郭ごと、島残しはすべての輪郭をまとめて (交点の偶奇で島を残す)
            List<ScanningLdata> strokes = new List<ScanningLdata>();
            // With F1radioB_Ps, each contour is scanned alone. Otherwise all contours go into one
            // scan, where the crossing pairs skip island interiors.
            if (F1radioB_Ps.Checked)
                foreach (var lp in contours) strokes.AddRange(ScanStrokes(lp, pitch, angle));
            else
                strokes = ScanStrokes(contours.SelectMany(l => l).ToList(), pitch, angle);

            // 島残しS: 直前の終点に最も近い走査線から (左右なら逆向きも可)
            if (F1radioB_IsS.Checked)
            {
                // Reorders the strokes greedily, starting from the origin. Each step takes the
                // stroke whose start is nearest the last end point. When radioButtonTwo is
                // checked, a stroke whose end is nearer is taken reversed. Strict < keeps the
                // first candidate on ties.
                List<ScanningLdata> rest = strokes;
                strokes = new List<ScanningLdata>();
                float px = 0, py = 0;
                while (rest.Count > 0)
                {
                    int n = 0;
                    bool rev = false;
                    float best = float.MaxValue;
                    for (int i = 0; i < rest.Count; i++)
                    {
                        float l1 = Distance2(rest[i].x1, rest[i].y1, px, py);
                        float l2 = radioButtonTwo.Checked ? Distance2(rest[i].x2, rest[i].y2, px, py) : float.MaxValue;
                        if (l1 < best) { best = l1; n = i; rev = false; }
                        if (l2 < best) { best = l2; n = i; rev = true; }
                    }
                    ScanningLdata s = rest[n];
                    rest.RemoveAt(n);
                    strokes.Add(rev ? new ScanningLdata(s.x2, s.y2, s.x1, s.y1) : s);
                    px = strokes[strokes.Count - 1].x2;
                    py = strokes[strokes.Count - 1].y2;
                }
            }

            // 輪郭方向: 順は照射側が左、逆はその反対回り
            if (radioButton2.Checked)
                contours = contours.Select(ReverseLoop).ToList();

            // The shared LdxfOffset receives the contours, then every stroke as a segment element.
            if (LdxfOffset != null)
            {
                LdxfOffset.Clear();
                foreach (var lp in contours) LdxfOffset.AddRange(lp);
                foreach (var s in strokes) LdxfOffset.Add(new DXFdata(0, s.x1, s.y1, s.x2, s.y2, 0, 0, 0, 0, 0));
            }

            string NCprB = "";
            // Each pass cuts all strokes first, then all contours.
            for (int nPass = 1; nPass <= L_nPass; nPass++)
            {
                NCprB += "( PASS-" + nPass + " )\r\n";
                for (int i = 0; i < strokes.Count; i++)
                {
                    ScanningLdata s = strokes[i];
                    // 左右 (往復) で次の始点が 走査線間隔×次点範囲 以内なら、M5 で退避せずに移動
                    float gx = i > 0 ? s.x1 - strokes[i - 1].x2 : 0, gy = i > 0 ? s.y1 - strokes[i - 1].y2 : 0;
                    if (i > 0 && radioButtonTwo.Checked && Math.Sqrt(gx * gx + gy * gy) <= pitch * nextTol)
                        NCprB += string.Format("G01X{0:0.0##}Y{1:0.0##}", s.x1, s.y1) + "\r\n" + string.Format("X{0:0.0##}Y{1:0.0##}", s.x2, s.y2) + "\r\n";
                    else
                        NCprB += LaserOnAt(s.x1, s.y1, Dw, laserPower) + string.Format("G01X{0:0.0##}Y{1:0.0##}F{2}", s.x2, s.y2, F_nFre) + "\r\n";
                }
                foreach (var lp in contours)
                {
                    // Contours are already offset, so they are cut without G41/G42, starting at
                    // the first element's start.
                    NCprB += LaserOnAt(lp[0].sx, lp[0].sy, Dw, laserPower);
                    for (int j = 0; j < lp.Count; j++)
                        NCprB += CutBlock(lp[j]) + (j == 0 ? string.Format("F{0}", F_nFre) : "") + "\r\n";
                }
            }
            ScanningNcOut(NCprB, F_nFre);
        }

        /// <summary>
        /// Scanning1 と同じ読込み (dxf が null なら sDXFfileName、未指定ならファイル選択) と展開。
        /// 直線・円弧・ポリライン・楕円・スプラインを返し、円は lac 4 (中心と半径) で circles へ。
        /// 読込めなかったとき null
        /// </summary>
        private List<DXFdata> ScanningDxfData(DxfDocument dxf, out List<DXFdata> circles)
        {
            // Always assigned, so callers get an empty list on an early return.
            circles = new List<DXFdata>();
            if (dxf == null)
            {
                // With no stored file name, a dialog asks for one; cancelling returns null.
                if (sDXFfileName == "")
                {
                    openFileDialog1.FileName = "";
                    openFileDialog1.Filter = "DXFファイル(*.DXF *.dxf)|*.DXF;*.dxf";
                    if (openFileDialog1.ShowDialog() != DialogResult.OK) return null;
                    sDXFfileName = openFileDialog1.FileName;
                    this.Text = "LGrbl - " + Path.GetFileName(sDXFfileName);
                    fileKind = FileCheck(sDXFfileName);
                    // A FileCheck result other than 2 is not treated as DXF. The file is read as
                    // text in code page 932 into textBox1, and null stops the caller.
                    if (fileKind != 2)
                    {
                        textBox1.Clear();
                        using (StreamReader sr2 = new StreamReader(sDXFfileName, System.Text.Encoding.GetEncoding(932)))
                        {
                            this.textBox1.Text = sr2.ReadToEnd();
                        }
                        return null;
                    }
                }
                try
                {
                    // If the error message says the version is unsupported, loading switches to
                    // DxfTextChange. Any other load error is shown and returns null.
                    dxf = DxfDocument.Load(sDXFfileName);
                }
                catch (System.Exception ex) when (ex.Message.Contains("DXF file version not supported"))
                {
                    dxf = DxfTextChange(sDXFfileName);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show($"DXF形式のファイルを読込む際にエラーが発生しました:\n{ex.Message}", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }

            // The tolerances passed to CleanDxfGeometry are fixed values.
            if (Properties.Settings.Default.D_checkBoxDxfClean)
                CleanDxfGeometry(dxf, 1e-6, 0.01, 1e-3);

            // 加工位置の移動 (原点レイヤの円があれば、その中心が原点になる)
            Properties.Settings.Default.D_F1tMovX = F1tMovX.Text;
            // The box values are the default shift; an origin circle found below overrides both.
            Properties.Settings.Default.D_F1tMovY = F1tMovY.Text;
            Circle origin = null;
            if (checkBox2.Checked)
            {
                origin = dxf.Entities.Circles.FirstOrDefault(ci => ci.Layer.Name.Contains(Properties.Settings.Default.D_tOriginName));
                if (origin != null)
                {
                    // The shift is the negated centre, so that centre lands at 0,0. A centre at
                    // (12.5, -3) gives -12.50000 and 3.00000. A coordinate within 1e-6 of zero
                    // gives 0.
                    Properties.Settings.Default.D_F1tMovX = (Math.Abs(origin.Center.X) <= 0.000001 ? 0f : -1d * origin.Center.X).ToString("F5");
                    Properties.Settings.Default.D_F1tMovY = (Math.Abs(origin.Center.Y) <= 0.000001 ? 0f : -1d * origin.Center.Y).ToString("F5");
                }
                else
                {
                    // If no matching circle is found, a message is shown and the shift is zero.
                    MessageBox.Show("原点レイヤ名： " + Properties.Settings.Default.D_tOriginName + " の円がありませんでした。");
                    Properties.Settings.Default.D_F1tMovX = "0";
                    Properties.Settings.Default.D_F1tMovY = "0";
                }
            }
            // Every element below is shifted by (icx, icy) after snapping.
            float icx = float.Parse(Properties.Settings.Default.D_F1tMovX);
            float icy = float.Parse(Properties.Settings.Default.D_F1tMovY);

            List<DXFdata> Ld = new List<DXFdata>();
            foreach (var li in dxf.Entities.Lines)
            {
                float xs1 = Snap(li.StartPoint.X), ys1 = Snap(li.StartPoint.Y), xe1 = Snap(li.EndPoint.X), ye1 = Snap(li.EndPoint.Y);
                // Skips segments that snap to zero length, including all-zero ones.
                if (!(xs1 == 0 && ys1 == 0 && xe1 == 0 && ye1 == 0) && (xs1 != xe1 || ys1 != ye1))
                    Ld.Add(new DXFdata(0, xs1 + icx, ys1 + icy, xe1 + icx, ye1 + icy, 0, 0, 0, 0, 0));
            }
            foreach (var ai in dxf.Entities.Arcs)
            {
                // netDxf arcs run counterclockwise, so they become lac 3. Their angles are in
                // degrees.
                float cx = Snap(ai.Center.X), cy = Snap(ai.Center.Y), ir = Snap(ai.Radius), sa = Snap(ai.StartAngle), ea = Snap(ai.EndAngle);
                float xs1 = Snap(cx + ir * Math.Cos(sa * Math.PI / 180f)), ys1 = Snap(cy + ir * Math.Sin(sa * Math.PI / 180f));
                float xe1 = Snap(cx + ir * Math.Cos(ea * Math.PI / 180f)), ye1 = Snap(cy + ir * Math.Sin(ea * Math.PI / 180f));
                // Drops arcs whose ends coincide, such as a full sweep.
                if (xs1 != xe1 || ys1 != ye1)
                    Ld.Add(new DXFdata(3, xs1 + icx, ys1 + icy, xe1 + icx, ye1 + icy, cx + icx, cy + icy, ir, sa, ea));
            }
            foreach (var pi in dxf.Entities.Polylines2D)
            {
                // 開いたポリラインは最後の頂点から最初の頂点へ戻る要素を作らない
                int count = pi.IsClosed ? pi.Vertexes.Count : pi.Vertexes.Count - 1;
                for (int j = 0; j < count; j++)
                {
                    var vertexi = pi.Vertexes[j];
                    // The modulo wraps the closing edge of a closed polyline back to vertex 0.
                    var vertexh = pi.Vertexes[(j + 1) % pi.Vertexes.Count];
                    float xs1 = Snap(vertexi.Position.X), ys1 = Snap(vertexi.Position.Y), xe1 = Snap(vertexh.Position.X), ye1 = Snap(vertexh.Position.Y);
                    // Skips zero-length edges.
                    if (xs1 == xe1 && ys1 == ye1) continue;
                    if (vertexi.Bulge == 0)
                    {
                        Ld.Add(new DXFdata(0, xs1 + icx, ys1 + icy, xe1 + icx, ye1 + icy, 0, 0, 0, 0, 0));
                        continue;
                    }
                    // ふくらみ (bulge) から半径と中心 (Scanning1 と同じ計算)
                    double bulge = vertexi.Bulge;
                    // A bulge b gives sagitta s = |b|·chord/2 and radius r = chord²/(8s) + s/2.
                    // For example, chord 2 with bulge 1 gives s 1 and r 1, which is a semicircle.
                    double chord = Math.Sqrt(Math.Pow(xe1 - xs1, 2) + Math.Pow(ye1 - ys1, 2));
                    double sagitta = Math.Abs(bulge) * chord / 2;
                    float ir = (float)(Math.Pow(chord, 2) / (8 * sagitta) + (sagitta * 0.5));
                    // h scales the perpendicular from the chord midpoint to the centre; in the
                    // semicircle example it is 0, so the centre sits at the midpoint. b flips the
                    // side for a negative bulge, and flips it again when |bulge| exceeds 1.
                    double h = Math.Sqrt(Math.Max(0, ir * ir - (chord / 2) * (chord / 2))) / chord;
                    double b = (bulge < 0 ? -1 : 1) * (Math.Abs(bulge) > 1 ? -1 : 1);
                    float cx = (float)((xs1 + xe1) / 2.0 - (ye1 - ys1) * h * b);
                    float cy = (float)((ys1 + ye1) / 2.0 + (xe1 - xs1) * h * b);
                    // A negative bulge becomes a clockwise arc (lac 2) and a positive one a
                    // counterclockwise arc (lac 3). Angles are taken from the unshifted centre.
                    Ld.Add(new DXFdata(bulge < 0 ? 2 : 3, xs1 + icx, ys1 + icy, xe1 + icx, ye1 + icy, cx + icx, cy + icy, ir, ArcAngle(cx, cy, xs1, ys1), ArcAngle(cx, cy, xe1, ye1)));
                }
            }
            foreach (var ei in dxf.Entities.Ellipses)
            {
                Vector2 center = new Vector2(ei.Center.X, ei.Center.Y);
                // Each ellipse gets D_F1tELL segments. For example, 36 gives a chord every 10
                // degrees of parameter, each stored as a segment.
                int resolution = int.Parse(Properties.Settings.Default.D_F1tELL);
                for (int j = 0; j < resolution; j++)
                {
                    Vector2 start = GetEllipsePoint(center, ei.MajorAxis, ei.MinorAxis, EllipseAngle(ei, (float)(j * 360.0 / resolution)), ei.Rotation);
                    Vector2 end = GetEllipsePoint(center, ei.MajorAxis, ei.MinorAxis, EllipseAngle(ei, (float)((j + 1) * 360.0 / resolution)), ei.Rotation);
                    Ld.Add(new DXFdata(0, (float)start.X + icx, (float)start.Y + icy, (float)end.X + icx, (float)end.Y + icy, 0, 0, 0, 0, 0));
                }
            }
            foreach (var si in dxf.Entities.Splines)
            {
                // ノット区間を D_F1tSPL 刻みで評価し、1e-6 を超えて離れた点を結ぶ
                double delta = SplineStep();
                double t = si.Knots[0], end = si.Knots[si.Knots.Length - 1];
                Vector3 last = EvaluateSplinePoint(si, t);
                while (t < end)
                {
                    // t is clamped to the last knot so the final point is reached.
                    t = Math.Min(t + delta, end);
                    Vector3 p = EvaluateSplinePoint(si, t);
                    // A point within 1e-6 of the last kept point is skipped, so the next segment
                    // starts from the last kept point.
                    if (DistanceBetweenPoints(last, p) > 1e-6)
                    {
                        Ld.Add(new DXFdata(0, (float)last.X + icx, (float)last.Y + icy, (float)p.X + icx, (float)p.Y + icy, 0, 0, 0, 0, 0));
                        last = p;
                    }
                }
            }
            foreach (var ci in dxf.Entities.Circles)
            {
                // The origin marker circle is not machined.
                if (ci == origin) continue;
                float cx = Snap(ci.Center.X) + icx, cy = Snap(ci.Center.Y) + icy, ir = Snap(ci.Radius);
                // Circles are stored as lac 4, with start and end at the rightmost point and
                // angles 0 to 360.
                circles.Add(new DXFdata(4, cx + ir, cy, cx + ir, cy, cx, cy, ir, 0, 360));
            }
            return Ld;
        }

        // 1e-6 以下は 0 (Scanning1 と同じ丸め)
        private static float Snap(double v)
        {
            // For example, 5e-7 becomes 0, while 1e-5 is kept.
            return Math.Abs(v) <= 0.000001 ? 0f : (float)v;
        }

        private static bool NearPoint(float x1, float y1, float x2, float y2)
        {
            // Uses a square tolerance of 0.001 per axis, so (0, 0) and (0.0009, 0.0009) match.
            return Math.Abs(x1 - x2) <= 0.001f && Math.Abs(y1 - y2) <= 0.001f;
        }

        // 中心から点への角度 (0～360度)
        private static float ArcAngle(float cx, float cy, float x, float y)
        {
            float a = (float)(Math.Atan2(y - cy, x - cx) * 180 / Math.PI);
            // A point straight below the centre gives -90, which is returned as 270.
            return a < 0 ? a + 360 : a;
        }

        // 円を反時計回りの半円 2 つに (0→180度、180→360度)
        private static List<DXFdata> CircleHalves(DXFdata c)
        {
            // The first half runs from (cx+r, cy) over the top to (cx-r, cy), and the second runs
            // back along the bottom. Both are lac 3.
            return new List<DXFdata>
            {
                new DXFdata(3, c.cx + c.r, c.cy, c.cx - c.r, c.cy, c.cx, c.cy, c.r, 0, 180),
                new DXFdata(3, c.cx - c.r, c.cy, c.cx + c.r, c.cy, c.cx, c.cy, c.r, 180, 360)
            };
        }

        // 逆向きの要素 (円弧は回転方向も逆)
        private static DXFdata ReverseDXFdata(DXFdata d)
        {
            // Swaps the ends and the angles, keeping centre and radius. lac 2 and 3 trade places;
            // other lac values are kept.
            return new DXFdata(d.lac == 2 ? 3 : d.lac == 3 ? 2 : d.lac, d.ex, d.ey, d.sx, d.sy, d.cx, d.cy, d.r, d.ea, d.sa);
        }

        private static List<DXFdata> ReverseLoop(List<DXFdata> loop)
        {
            // Reverses the order and each element, so the loop runs the other way and stays
            // connected.
            return Enumerable.Reverse(loop).Select(ReverseDXFdata).ToList();
        }

        // 1 要素分の切削 (G01 / G02 / G03、I・J は始点から中心)
        private static string CutBlock(DXFdata d)
        {
            // lac below 2 is written as a straight G01; otherwise the G-word is G02 or G03 from
            // lac. For example, an arc from (10,0) about (0,0) gives I-10.0 and no J, since a zero
            // offset is left out.
            if (d.lac < 2) return string.Format("G01X{0:0.0##}", d.ex) + string.Format("Y{0:0.0##}", d.ey);
            return "G0" + d.lac + string.Format("X{0:0.0##}", d.ex) + string.Format("Y{0:0.0##}", d.ey)
                + (d.cx - d.sx == 0 ? "" : string.Format("I{0:0.0##}", d.cx - d.sx))
                + (d.cy - d.sy == 0 ? "" : string.Format("J{0:0.0##}", d.cy - d.sy));
        }

        // M5 で位置決めし、ドウェルの後にレーザ ON
        private static string LaserOnAt(float x, float y, float Dw, int laserPower)
        {
            // With Dw 0.5 and power 500 at (10, 5), this gives M5, G00X10.0Y5.0, G04P0.5, then
            // G01S500M3. The dwell line is omitted when Dw is not positive.
            return string.Format("M5\r\nG00X{0:0.0##}", x) + string.Format("Y{0:0.0##}", y) + "\r\n"
                + ((Dw > 0.0) ? ("G04P" + Dw.ToString("0.0") + "\r\n") : "")
                + "G01S" + laserPower + "M3\r\n";
        }

        // レーザ出力・送り・加工回数・ドウェル (Scanning1 と同じ下限と既定値)
        private void CamValues(TextBox tL, TextBox tF, TextBox tPs, TextBox tDw, out int L, out float F, out int Ps, out float Dw)
        {
            // Power must be 2 or more (default 50), feed above 0 (default 100), passes 1 or more
            // (default 1), and dwell 0 or more (default 0). Fractional power and pass values are
            // truncated.
            L = (int)CamValue(tL, 50, v => v >= 2, "レーザ出力　は　2 ( ～1000 )　を超えて下さい");
            F = CamValue(tF, 100, v => v > 0, "レーザ送り　は　0　を超えて下さい");
            Ps = (int)CamValue(tPs, 1, v => v >= 1, "加工回数）　は　0　を超えて下さい");
            Dw = CamValue(tDw, 0, v => v >= 0, "ドウェル(時間)　は　0　以上にして下さい。\r\n( G04P0 は省略されます。)");
        }

        // 数値でなければ既定値、範囲外ならメッセージの後に既定値 (どちらも入力欄へ書き戻す)
        private static float CamValue(TextBox t, float def, Func<float, bool> ok, string msg)
        {
            float v;
            // Unparsable text takes the default silently. A parsed but rejected value shows msg
            // first; for example, a feed of -3 shows the message and the box becomes 100.
            bool parsed = float.TryParse(t.Text, out v);
            if (parsed && ok(v)) return v;
            if (parsed) MessageBox.Show(msg);
            t.Text = def.ToString();
            return def;
        }

        // ヘッダとフッタを付けて textBox1 へ、加工時間を labelTotalD へ
        private void ScanningNcOut(string NCprB, float F_nFre)
        {
            // Wraps the body in a G90F100 and G92X0Y0 header. The footer turns the laser off,
            // returns to 0,0 and ends with M30. Every G00 followed by a line break is removed from
            // the ProcessNCProgram output.
            textBox1.Text = "G90F100\r\nG92X0Y0\r\n" + ProcessNCProgram(NCprB).Replace("G00\r\n", "") + "\r\n" + "M05\r\nG00X0Y0\r\nM30\r\n";
            float l_zLen = CalculateNcDistance(textBox1.Text);
            // Minutes are length divided by feed; CamValues guarantees the feed is positive.
            labelTotalD.Text = "加工時間：約 " + (l_zLen / F_nFre).ToString("0.0") + " [分] ( " + l_zLen.ToString("0.0") + "[mm] / " + F_nFre.ToString("0.###") + "[mm/min] )";
        }

        // 輪郭の符号付き面積 (正なら反時計回り)。円弧は弦と弓形の分
        private static double LoopArea(List<DXFdata> loop)
        {
            double a = 0;
            foreach (var d in loop)
            {
                // Shoelace term for the chord from start to end.
                a += (d.sx * (double)d.ey - d.ex * (double)d.sy) / 2;
                if (d.lac < 2) continue;
                // Arc sweep in radians, forced positive for lac 3 and negative for lac 2. For
                // example, lac 3 from 270 to 90 gives -π, which is raised to π.
                double t = (d.ea - d.sa) * Math.PI / 180;
                if (d.lac == 3 && t <= 0) t += 2 * Math.PI;
                if (d.lac == 2 && t >= 0) t -= 2 * Math.PI;
                // Adds the segment area between chord and arc, r²/2·(t - sin t). A
                // counterclockwise half circle of radius 1 adds π/2.
                a += d.r * (double)d.r / 2 * (t - Math.Sin(t));
            }
            return a;
        }

        // 点 (px,py) が輪郭の内側か (右へ伸ばした水平線との交点の数が奇数)
        private bool LoopContains(List<DXFdata> loop, float px, float py)
        {
            // Collects where the horizontal line through py crosses each element, using
            // LineIntersection and ArcIntersection.
            List<float> xs = new List<float>();
            foreach (var d in loop)
            {
                if (d.lac < 2)
                {
                    var p = LineIntersection(d, py);
                    if (p.HasValue) xs.Add(p.Value.X);
                }
                else xs.AddRange(ArcIntersection(d, py).Select(p => p.X));
            }
            // Only crossings to the right of px count, in increasing order. For the square 0..10
            // and the point (5, 5), crossings 0 and 10 leave one, so the point is inside.
            xs = xs.Where(x => x > px).OrderBy(x => x).ToList();
            // 隣り合う要素の共有端点は 1 つ
            int n = xs.Where((x, i) => i == 0 || x - xs[i - 1] > 0.000001).Count();
            return n % 2 == 1;
        }

        // 閉じた輪郭を左側へ off ずらす。角は Scanning1 と同じ交点、鋭角処理 (checkBoxE_CrB) は線分同士のみ
        private List<DXFdata> OffsetLoop(List<DXFdata> loop, float off)
        {
            int n = loop.Count;
            var ps = new System.Numerics.Vector2[n];    // オフセット後の要素 i の始点
            var pe = new System.Numerics.Vector2[n];    // オフセット後の要素 i-1 の終点
            for (int i = 0; i < n; i++)
            {
                // Corner i joins the end of the previous element a to the start of b.
                DXFdata a = loop[(i + n - 1) % n], b = loop[i];
                // A counterclockwise arc has its left side toward the centre, so its radius
                // shrinks by off; a clockwise arc's radius grows.
                float ra = a.r + (a.lac == 3 ? -off : off), rb = b.r + (b.lac == 3 ? -off : off);
                System.Numerics.Vector2? z;
                if (a.lac < 2 && b.lac < 2)
                {
                    OffsetLine(a.sx, a.sy, a.ex, a.ey, off, out float x1, out float y1, out float x2, out float y2);
                    OffsetLine(b.sx, b.sy, b.ex, b.ey, off, out float x3, out float y3, out float x4, out float y4);
                    // With checkBoxE_CrB set, some corners are not joined at the intersection.
                    // This applies when the corner is not acute and the offset segments do not
                    // meet. Each offset segment is then extended by cr = off·tan((π - angle)/4),
                    // and a linking segment is added later. If GetAcuteAngle returns π/2, cr is
                    // about 0.414·off.
                    if (checkBoxE_CrB.Checked && !IsAcuteAngle(x1, y1, x2, y2, x3, y3, x4, y4) && !AreSegmentsIntersecting(x1, y1, x2, y2, x3, y3, x4, y4))
                    {
                        float cr = off * (float)Math.Tan(0.25f * (Math.PI - GetAcuteAngle(x1, y1, x2, y2, x3, y3, x4, y4)));
                        ExtendLineEndPoint(x1, y1, x2, y2, cr, out float re1x, out float re1y);
                        ExtendLineStartPoint(x3, y3, x4, y4, cr, out float re2x, out float re2y);
                        pe[i] = new System.Numerics.Vector2(re1x, re1y);
                        ps[i] = new System.Numerics.Vector2(re2x, re2y);
                        continue;
                    }
                    // Otherwise the corner point is the intersection of the two offset lines.
                    // Line-arc and arc-arc corners use the offset radii and the original shared
                    // point.
                    z = FindLLIntersection(x1, y1, x2, y2, x3, y3, x4, y4);
                }
                else if (a.lac < 2)
                {
                    OffsetLine(a.sx, a.sy, a.ex, a.ey, off, out float x1, out float y1, out float x2, out float y2);
                    z = FindLAIntersection(a.ex, a.ey, x1, y1, x2, y2, b.cx, b.cy, rb);
                }
                else if (b.lac < 2)
                {
                    OffsetLine(b.sx, b.sy, b.ex, b.ey, off, out float x1, out float y1, out float x2, out float y2);
                    z = FindLAIntersection(b.sx, b.sy, x1, y1, x2, y2, a.cx, a.cy, ra);
                }
                else
                    z = FindAAIntersection(a.ex, a.ey, a.cx, a.cy, ra, b.cx, b.cy, rb);
                // If any corner has no intersection, the whole offset returns null.
                if (!z.HasValue) return null;
                ps[i] = pe[i] = z.Value;
            }

            List<DXFdata> o = new List<DXFdata>();
            for (int i = 0; i < n; i++)
            {
                DXFdata d = loop[i];
                var s = ps[i];
                var e = pe[(i + 1) % n];
                // pe and ps differ only at extended corners, which get a linking segment.
                if (ps[i] != pe[i]) o.Add(new DXFdata(0, pe[i].X, pe[i].Y, s.X, s.Y, 0, 0, 0, 0, 0));
                if (d.lac < 2) o.Add(new DXFdata(0, s.X, s.Y, e.X, e.Y, 0, 0, 0, 0, 0));
                else o.Add(new DXFdata(d.lac, s.X, s.Y, e.X, e.Y, d.cx, d.cy, d.r + (d.lac == 3 ? -off : off), ArcAngle(d.cx, d.cy, s.X, s.Y), ArcAngle(d.cx, d.cy, e.X, e.Y)));
            }
            return o;
        }

        // 走査線 (Y: 横線を Y 方向へ、X: 縦線を X 方向へ、角度: F1tSA 方向へ)。左右は 1 本おきに逆向き
        private List<ScanningLdata> ScanStrokes(List<DXFdata> area, float pitch, float angle)
        {
            // Angled mode rotates the area by -angle so the scan is axis aligned. At the end it
            // rotates the strokes back by angle.
            if (radioButtonA.Checked)
                area = area.Select(d => RotateDXFdata(d, -angle)).ToList();
            GetMinMaxXY(area, out float minX, out float minY, out float maxX, out float maxY);
            // radioButtonY scans horizontal lines and radioButtonX vertical ones; otherwise
            // AScanIntersections is used.
            List<ScanningLdata> L = radioButtonY.Checked ? YScanIntersections(area, minX, maxX, minY, maxY, pitch)
                : radioButtonX.Checked ? XScanIntersections(area, minX, maxX, minY, maxY, pitch)
                : AScanIntersections(area, minX, maxX, minY, maxY, pitch);

            List<ScanningLdata> strokes = new List<ScanningLdata>();
            int line = 0;
            for (int i = 0; i < L.Count; line++)
            {
                // Groups consecutive strokes on one scan line by equal y1 in Y mode, or equal x1
                // otherwise.
                int j = i;
                while (j < L.Count && (radioButtonY.Checked ? L[j].y1 == L[i].y1 : L[j].x1 == L[i].x1)) j++;
                List<ScanningLdata> same = L.GetRange(i, j - i);
                // Two-way mode reverses both the order and the direction of every second group.
                // For example, groups [(0,0)-(5,0)] and [(0,1)-(2,1), (3,1)-(5,1)] become
                // (0,0)-(5,0), then (5,1)-(3,1) and (2,1)-(0,1).
                if (radioButtonTwo.Checked && line % 2 == 1)
                    same = Enumerable.Reverse(same).Select(s => new ScanningLdata(s.x2, s.y2, s.x1, s.y1)).ToList();
                strokes.AddRange(same);
                i = j;
            }

            if (radioButtonA.Checked)
            {
                float c = (float)Math.Cos(angle * Math.PI / 180), s = (float)Math.Sin(angle * Math.PI / 180);
                strokes = strokes.Select(l => new ScanningLdata(l.x1 * c - l.y1 * s, l.x1 * s + l.y1 * c, l.x2 * c - l.y2 * s, l.x2 * s + l.y2 * c)).ToList();
            }
            return strokes;
        }

        // 原点まわりに angle 度回した要素
        private static DXFdata RotateDXFdata(DXFdata d, float angle)
        {
            // Angles are normalised to 0..360. For example, sa 10 rotated by -45 gives -35, which
            // becomes 325.
            float c = (float)Math.Cos(angle * Math.PI / 180), s = (float)Math.Sin(angle * Math.PI / 180);
            return new DXFdata(d.lac, d.sx * c - d.sy * s, d.sx * s + d.sy * c, d.ex * c - d.ey * s, d.ex * s + d.ey * c,
                d.cx * c - d.cy * s, d.cx * s + d.cy * c, d.r, ((d.sa + angle) % 360 + 360) % 360, ((d.ea + angle) % 360 + 360) % 360);
        }
    }
}
