using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;
using Vector2 = System.Numerics.Vector2;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        // 直線と円弧の交点判定
        // 戻り値: 交点 (null の場合は交点なし)
        public static Vector2? FindLAIntersection(
            float px, float py,   // 距離比較用の参照点
            float sx, float sy,   // 直線の始点
            float ex, float ey,   // 直線の終点
            float cx, float cy,   // 円弧の中心
            float r)              // 半径
        {
            // 直線 (sx, sy) - (ex, ey) の式を y = a*x + b の形にします
            // a(傾き) = (ey - sy) / (ex - sx)

            // ただし、垂直線（sx == ex）の場合は特別処理が必要です
            if (sx == ex) // 垂直線
            {
                // x = sx
                float x = sx;

                // 円の方程式に代入して y を解く (x^2 + y^2 - 2cx*x - 2cy*y + cx^2 + cy^2 - r^2 = 0)
                // y^2 - 2cy*y + (x^2 - 2cx*x + cx^2 + cy^2 - r^2) = 0

                float a_coeff = 1.0f;
                float b_coeff = -2.0f * cy;
                float c_coeff = (x * x) - (2.0f * x * cx) + (cx * cx) + (cy * cy) - (r * r);

                float discriminant = (b_coeff * b_coeff) - (4.0f * a_coeff * c_coeff);

                if (discriminant < 0) discriminant = 0;

                if (discriminant >= 0)
                {
                    float rootD = (float)System.Math.Sqrt(discriminant);
                    float ya = (-b_coeff + rootD) / (2.0f * a_coeff);
                    float yb = (-b_coeff - rootD) / (2.0f * a_coeff);

                    float angle1 = (float)(System.Math.Atan2(ya - cy, x - cx) * 180.0 / System.Math.PI);
                    if (angle1 < 0) angle1 += 360;

                    float angle2 = (float)(System.Math.Atan2(yb - cy, x - cx) * 180.0 / System.Math.PI);
                    if (angle2 < 0) angle2 += 360;

                    // 終点(ex, ey)の角度に近い方の交点を採用します
                    if (ArcIntersectionCheck(angle1, angle2, ex, ey, cx, cy, r))
                    {
                        return new Vector2(x, ya);
                    }
                    else
                    {
                        return new Vector2(x, yb);
                    }
                }
            }
            else
            {
                float dx = ex - sx;
                float dy = ey - sy;
                float a = dy / dx;
                float b = sy - (a * sx);

                float A = 1.0f + (a * a);
                float B = 2.0f * ((a * b) - (a * cy) - cx);
                float C = (cx * cx) + (cy * cy) + (b * b) - (2.0f * b * cy) - (r * r);

                float Discriminant = (B * B) - (4.0f * A * C);

                if (Discriminant < 0) Discriminant = 0;

                if (Discriminant >= 0)
                {
                    float rootD = (float)System.Math.Sqrt(Discriminant);
                    float xa = (-B + rootD) / (2.0f * A);
                    float xb = (-B - rootD) / (2.0f * A);

                    float ya = (a * xa) + b;
                    float yb = (a * xb) + b;

                    double distA = System.Math.Sqrt(System.Math.Pow(px - xa, 2) + System.Math.Pow(py - ya, 2));
                    double distB = System.Math.Sqrt(System.Math.Pow(px - xb, 2) + System.Math.Pow(py - yb, 2));

                    if (distA < distB)
                        return new Vector2(xa, ya);
                    else
                        return new Vector2(xb, yb);
                }
            }

            return null;
        }

        // 円と円の交点を計算し、参照点の角度に近い方の交点を返す
        // 戻り値: 交点 (null の場合は交点なし)
        public static Vector2? FindAAIntersection(
            float ex, float ey,       // 参照点
            float cx1, float cy1, float r1, // 円1
            float cx2, float cy2, float r2)  // 円2
        {
            // 2円の中心間距離
            float dx = cx2 - cx1;
            float dy = cy2 - cy1;
            float dist = (float)System.Math.Sqrt(dx * dx + dy * dy);

            const float EPS = 0.01f; // 許容誤差を少し緩く設定（浮動小数点誤差対策）

            // --- 重複円の特別処理 ---
            // 同一円の場合は、中心から参照点 (ex, ey) への方向にある円周上の点を返す
            if (Math.Abs(r1 - r2) < 1e-5 && dist < 1e-5)
            {
                float ux = ex - cx2;
                float uy = ey - cy2;
                float dquery = (float)Math.Sqrt(ux * ux + uy * uy);
                ux /= dquery;
                uy /= dquery;
                         
                return new Vector2(cx2 + ux * r2, cy2 + uy * r2);
            }

            // 円が交わらない、あるいは同心円（重複除く）の場合
            if (dist > r1 + r2 + EPS || dist < Math.Abs(r1 - r2) || dist == 0)
            {
                return null;
            }

            // 交点計算 (Radical Line)
            // a: 中心から根本弦の足までの距離
            float a = (r1 * r1 - r2 * r2 + dist * dist) / (2.0f * dist);
            // h: 根本弦の半分の長さ
            float h = (float)Math.Sqrt(r1 * r1 - a * a);

            // NaN対策（浮動小数点誤差で負の値になった場合）
            if (float.IsNaN(h)) h = 0;

            float x_mid = cx1 + a * dx / dist;
            float y_mid = cy1 + a * dy / dist;

            float x_inter1 = x_mid + h * dy / dist;
            float y_inter1 = y_mid - h * dx / dist;
            float x_inter2 = x_mid - h * dy / dist;
            float y_inter2 = y_mid + h * dx / dist;

            // 角度計算 (0~360度系に変換)
            float angle1 = (float)(Math.Atan2(y_inter1 - cy1, x_inter1 - cx1) * 180.0 / Math.PI);
            if (angle1 < 0) angle1 += 360;

            float angle2 = (float)(Math.Atan2(y_inter2 - cy1, x_inter2 - cx1) * 180.0 / Math.PI);
            if (angle2 < 0) angle2 += 360;

            // 参照点の角度に近い方の交点を選ぶ
            if (ArcIntersectionCheck(angle1, angle2, ex, ey, cx1, cy1, r1))
            {
                return new Vector2(x_inter1, y_inter1);
            }

            return new Vector2(x_inter2, y_inter2);
        }

        // 円弧の角度チェック補助メソッド
        private static bool ArcIntersectionCheck(float afterAngle1, float afterAngle2, float x, float y, float cx, float cy, float r)
        {
            double dx = x - cx;
            double dy = y - cy;
            double beforeAngle = System.Math.Atan2(dy, dx) * (180.0 / System.Math.PI);

            if (beforeAngle < 0) beforeAngle += 360;

            // 角度差の計算（前後どちらの向きでも近い方を採用）
            double diff1 = System.Math.Min(System.Math.Abs(afterAngle1 - beforeAngle), 360.0 - System.Math.Abs(afterAngle1 - beforeAngle));
            double diff2 = System.Math.Min(System.Math.Abs(afterAngle2 - beforeAngle), 360.0 - System.Math.Abs(afterAngle2 - beforeAngle));

            // 誤差許容
            if (System.Math.Abs(diff1 - diff2) <= 0.001)
                return true;

            return diff1 < diff2;
        }
        private void nCくDreadmetxtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "PLGrbl_readme.txt");
            if (System.IO.File.Exists(path))
            {
                System.Diagnostics.Process.Start(path);
            }
            else
            {
                MessageBox.Show("PLGrbl_readme.txt が見つかりませんでした。");
            }
        }

        // 使い方（PDF）を開く
        private void nCくDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 1. 新しい名前を試す
            string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "PGrbl.pdf");

            // 2. もし存在しなかったら、古い名前を試すフォールバック
            if (!System.IO.File.Exists(path))
            {
                path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "PGrbl_説明.pdf");
            }

            // 3. ファイルが見つかったら開く
            if (System.IO.File.Exists(path))
                System.Diagnostics.Process.Start(path);
            else
                MessageBox.Show("PGrbl.pdf または PGrbl_説明.pdf が見つかりませんでした。");
        }

        private void DXFDataGcordOut(List<DXFdata> Ldxf)
        {
            string sr = "G90G15H1\r\nX0Y0Z0\r\n";

            for (int i = 0; i < Ldxf.Count; i++)
            {
                if (Ldxf[i].lac < 2)
                {
                    //直線の場合
                    sr = sr + String.Format("G01X{0:0.0##}", Ldxf[i].ex) + String.Format("Y{0:0.0##}", Ldxf[i].ey) + "\r\n";
                }
                else if (Ldxf[i].lac == 2)
                {
                    //円弧CW
                    sr = sr + String.Format("G02X{0:0.0##}", Ldxf[i].ex) + String.Format("Y{0:0.0##}", Ldxf[i].ey) +
                        ((float)(Ldxf[i].cx - Ldxf[i].sx) != 0 ? String.Format("I{0:0.0##}", (float)(Ldxf[i].cx - Ldxf[i].sx)) : "") +
                        ((float)(Ldxf[i].cy - Ldxf[i].sy) != 0 ? String.Format("J{0:0.0##}", (float)(Ldxf[i].cy - Ldxf[i].sy)) : "") + "\r\n";
                }
                else if (Ldxf[i].lac == 3)
                {
                    //円弧CCW
                    sr = sr + String.Format("G03X{0:0.0##}", Ldxf[i].ex) + String.Format("Y{0:0.0##}", Ldxf[i].ey) +
                        ((float)(Ldxf[i].cx - Ldxf[i].sx) != 0 ? String.Format("I{0:0.0##}", (float)(Ldxf[i].cx - Ldxf[i].sx)) : "") +
                        ((float)(Ldxf[i].cy - Ldxf[i].sy) != 0 ? String.Format("J{0:0.0##}", (float)(Ldxf[i].cy - Ldxf[i].sy)) : "") + "\r\n";
                }

            }
            textBox1.Text = ProcessNCProgram(sr); //後処理
        }

        private static void CleanDxfGeometry(netDxf.DxfDocument dxf,
                                             double dupTol,      // 重複判定の許容誤差 [mm]
                                             double shortLen,    // 極小長の閾値 [mm]
                                             double olTol)       // 重なり判定の許容誤差 [mm]
        {
            // まず削除候補をカウントする（実際には削除せず、件数を調べる）
            var tempDoc = CloneDxfLight(dxf);

            int linesBefore = tempDoc.Entities.Lines.Count();
            int arcsBefore = tempDoc.Entities.Arcs.Count();
            int circBefore = tempDoc.Entities.Circles.Count();

            RemoveShortLines(tempDoc, shortLen);
            RemoveDuplicateLines(tempDoc, dupTol);
            RemoveOverlappingLines(tempDoc, olTol);
            RemoveShortArcs(tempDoc, shortLen);
            RemoveDuplicateArcs(tempDoc, dupTol);
            RemoveOverlappingArcs(tempDoc, olTol);
            RemoveDuplicateCircles(tempDoc, dupTol);

            int removedLines = linesBefore - tempDoc.Entities.Lines.Count();
            int removedArcs = arcsBefore - tempDoc.Entities.Arcs.Count();
            int removedCircles = circBefore - tempDoc.Entities.Circles.Count();
           
            // 削除候補がなければ終了
            if (removedLines == 0 && removedArcs == 0 && removedCircles == 0)
                return;

            // 削除件数の作成
            List<string> lst = new List<string>();
            if (removedLines > 0) lst.Add($"線分（Line） を {removedLines} 個");
            if (removedArcs > 0) lst.Add($"円弧（Arc） を {removedArcs} 個");
            if (removedCircles > 0) lst.Add($"円（Circle） を {removedCircles} 個");
            string msg = "不要（重複・極小）と思われる\n" + string.Join("、\n", lst) + " を削除しますか？";

            // 削除するかの確認
            var res = MessageBox.Show(msg, "DXF（線分、円弧、円）の整理", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            if (res == DialogResult.Yes)
            {
                // dxf にクリーニング結果を反映（temp 側を正として置き換え）
                if (removedLines > 0)
                {
                    dxf.Entities.Remove(dxf.Entities.Lines.ToList());
                    foreach (var l in tempDoc.Entities.Lines) dxf.Entities.Add(l.Clone() as Line);
                }
                if (removedArcs > 0)
                {
                    dxf.Entities.Remove(dxf.Entities.Arcs.ToList());
                    foreach (var a in tempDoc.Entities.Arcs) dxf.Entities.Add(a.Clone() as Arc);
                }
                if (removedCircles > 0)
                {
                    dxf.Entities.Remove(dxf.Entities.Circles.ToList());
                    foreach (var a in tempDoc.Entities.Circles) dxf.Entities.Add(a.Clone() as Circle);
                }
            }
        }

        // --- ユーティリティ ------------------------------------

        // メモリ上の複製（各図形をクローンして新しいドキュメントに追加）
        private static DxfDocument CloneDxfLight(DxfDocument src)
        {
            var doc = new DxfDocument();
            foreach (var ent in src.Entities.All)
                doc.Entities.Add(ent.Clone() as EntityObject);
            return doc;
        }

        // --- 重複（完全一致）の除去 ---

        // Line: 始点・終点の両方が許容誤差内で一致する場合に重複とみなす
        private static void RemoveDuplicateLines(DxfDocument dxf, double tol)
        {
            var seen = new HashSet<string>();
            var toRemove = new List<Line>();
            foreach (var ln in dxf.Entities.Lines)
            {
                // 両端点を正規化して比較用キーにする（向きにも依存しない）
                string key = LineKey(ln, tol);
                if (!seen.Add(key)) toRemove.Add(ln);
            }
            foreach (var l in toRemove) dxf.Entities.Remove(l);
        }

        // Lineのキー生成
        private static string LineKey(Line l, double tol)
        {
            // 小数点以下の桁数を tol から計算（例: tol=0.001 なら 3桁）
            int decimals = Math.Max(0, (int)Math.Ceiling(-Math.Log10(tol)));

            double sx = Math.Round(l.StartPoint.X, decimals);
            double sy = Math.Round(l.StartPoint.Y, decimals);
            double ex = Math.Round(l.EndPoint.X, decimals);
            double ey = Math.Round(l.EndPoint.Y, decimals);

            // 端点を座標で並べ替えて向きに依存しないキーを生成
            if (sx > ex || (sx == ex && sy > ey))
            {
                (sx, ex) = (ex, sx);
                (sy, ey) = (ey, sy);
            }
            return $"L:{sx},{sy}-{ex},{ey}";
        }

        // --- 極小長の除去 ---

        private static void RemoveShortLines(DxfDocument dxf, double minLen)
        {
            var remove = new List<Line>();
            foreach (var ln in dxf.Entities.Lines)
            {
                double len = Distance(ln.StartPoint, ln.EndPoint);
                if (len < minLen) remove.Add(ln);
            }
            foreach (var l in remove) dxf.Entities.Remove(l);
        }

        private static double Distance(Vector3 a, Vector3 b)
        {
            double dx = a.X - b.X;
            double dy = a.Y - b.Y;
            double dz = a.Z - b.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        // --- 同線上の一部重複除去 ---
        // 重なり（複数の線で包含、または部分重複）を除去

        private static void RemoveOverlappingLines(DxfDocument dxf, double tol)
        {
            var all = dxf.Entities.Lines.ToList();
            var toRemove = new HashSet<Line>();

            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    var l1 = all[i];
                    var l2 = all[j];

                    if (!IsCollinearAndOverlapping(l1, l2, tol)) continue;

                    // l1 が l2 に完全に包含されている場合
                    if (IsLineFullyContained(l1, l2, tol))
                        toRemove.Add(l1);
                    // l2 が l1 に完全に包含されている場合
                    else if (IsLineFullyContained(l2, l1, tol))
                        toRemove.Add(l2);
                }
            }

            foreach (var l in toRemove) dxf.Entities.Remove(l);
        }
        private static bool IsLineFullyContained(Line small, Line large, double tol)
        {
            Vector3 a0 = large.StartPoint;
            double dx = large.EndPoint.X - a0.X;
            double dy = large.EndPoint.Y - a0.Y;
            double largeLen2 = dx * dx + dy * dy;

            if (largeLen2 < tol * tol) return false;

            double t1 = Project(small.StartPoint, a0, dx, dy, largeLen2);
            double t2 = Project(small.EndPoint, a0, dx, dy, largeLen2);
            double tMin = Math.Min(t1, t2);
            double tMax = Math.Max(t1, t2);

            return tMin >= -tol && tMax <= 1.0 + tol;
        }

        // Collinear overlap: 傾き・零点とも一致＆投影区間が重なる（tol 内）
        private static bool IsCollinearAndOverlapping(Line l1, Line l2, double tol)
        {
            PointF p1 = ToPF(l1.StartPoint);
            PointF p2 = ToPF(l1.EndPoint);
            PointF q1 = ToPF(l2.StartPoint);
            PointF q2 = ToPF(l2.EndPoint);

            // 方向ベクトル
            var d1 = Sub(p2, p1);
            var d2 = Sub(q2, q1);

            // 平行（外積が 0 に十分近い）
            if (Math.Abs(Cross(d1, d2)) > tol * Math.Sqrt(Dot(d1, d1)) * Math.Sqrt(Dot(d2, d2)))
                return false;

            // 同一直線上（どちらかの端点と距離が ~0）
            if (Math.Abs(Cross(Sub(q1, p1), d1)) > tol)
                return false;

            // 1次元に射影して重なりを判定
            double len2 = Dot(d1, d1);
            double t_q1 = Dot(Sub(q1, p1), d1);
            double t_q2 = Dot(Sub(q2, p1), d1);

            if (t_q1 > t_q2)
            {
                (t_q1, t_q2) = (t_q2, t_q1);
            }

            // [0, len2] と [t_q1, t_q2] の重なりを判定（tol を許容）
            return t_q2 >= -tol && t_q1 <= len2 + tol;
        }

        private static PointF ToPF(Vector3 v) => new PointF((float)v.X, (float)v.Y);
        private static PointF Sub(PointF a, PointF b) => new PointF(a.X - b.X, a.Y - b.Y);
        private static double Cross(PointF a, PointF b) => a.X * b.Y - a.Y * b.X;
        private static double Dot(PointF a, PointF b) => a.X * b.X + a.Y * b.Y;

        // ---------- Arc ----------
        private static double NormalizeAngle(double a)
        {
            a %= (Math.PI * 2);
            if (a < 0) a += (Math.PI * 2);
            return a;
        }

        private static void RemoveShortArcs(DxfDocument dxf, double minLen)
        {
            var remove = new List<Arc>();
            foreach (var arc in dxf.Entities.Arcs)
            {
                double start = NormalizeAngle(arc.StartAngle * Math.PI / 180.0);
                double end = NormalizeAngle(arc.EndAngle * Math.PI / 180.0);
                double da = end - start;
                if (da < 0) da += Math.PI * 2;
                double len = arc.Radius * da;
                if (len < minLen) remove.Add(arc);
            }
            foreach (var a in remove) dxf.Entities.Remove(a);
        }

        // 重複判定に使うキーを生成
        private static string ArcKey(Arc a, double tol)
        {
            double cx = Math.Round(a.Center.X / tol) * tol;
            double cy = Math.Round(a.Center.Y / tol) * tol;
            double r = Math.Round(a.Radius / tol) * tol;

            // 角度をラジアンに変換して正規化
            double sa = NormalizeAngle(a.StartAngle * Math.PI / 180.0);
            double ea = NormalizeAngle(a.EndAngle * Math.PI / 180.0);

            // 中心・半径・角度の順にキーを作る
            return $"{cx:F6},{cy:F6},{r:F6},{sa:F6},{ea:F6}";
        }

        private static void RemoveDuplicateArcs(DxfDocument dxf, double tol)
        {
            var seen = new HashSet<string>();
            var toRemove = new List<Arc>();

            foreach (var arc in dxf.Entities.Arcs)
            {
                string key = ArcKey(arc, tol);
                if (!seen.Add(key))
                    toRemove.Add(arc);
            }

            foreach (var a in toRemove)
                dxf.Entities.Remove(a);
        }

        // --- 重複チェック ---
        private static int RemoveOverlappingArcs(DxfDocument dxf, double tol)
        {
            var arcs = dxf.Entities.Arcs.ToList();

            var toRemove = new HashSet<Arc>();

            // 円ごとにグループ化し、角度包含チェック
            foreach (var group in arcs.GroupBy(a => new
            {
                Cx = Math.Round(a.Center.X / tol) * tol,
                Cy = Math.Round(a.Center.Y / tol) * tol,
                R = Math.Round(a.Radius / tol) * tol
            }))
            {
                var list = group.ToList();
                int n = list.Count;

                for (int i = 0; i < n; i++)
                {
                    var aInner = list[i];

                    if (toRemove.Contains(aInner)) continue;

                    double s1 = NormalizeAngle(Deg2Rad(aInner.StartAngle));
                    double e1 = NormalizeAngle(Deg2Rad(aInner.EndAngle));
                    var ranges1 = GetAngleRangesCCW(s1, e1);

                    for (int j = 0; j < n; j++)
                    {
                        if (i == j) continue;
                        var aOuter = list[j];

                        double s2 = NormalizeAngle(Deg2Rad(aOuter.StartAngle));
                        double e2 = NormalizeAngle(Deg2Rad(aOuter.EndAngle));
                        var ranges2 = GetAngleRangesCCW(s2, e2);

                        // ---- ラジアン範囲での完全包含判定 ----
                        bool fullyContained = IsCompletelyContained(ranges1, ranges2, tol);

                        if (fullyContained)
                        {
                            toRemove.Add(aInner);
                            break; // aInner は削除対象に決定
                        }
                    }
                }
            }

            // 削除
            foreach (var a in toRemove)
                dxf.Entities.Remove(a);

            int nRemove = toRemove.Count;
            return nRemove;
        }


        // 2区間（0～2π 前提）で、inner が outer に完全包含されているか
        private static bool IsCompletelyContained(
            List<(double start, double end)> inner,
            List<(double start, double end)> outer,
            double tol)
        {
            foreach (var iv in inner)
            {
                bool ok = false;

                foreach (var ov in outer)
                {
                    if (iv.start >= ov.start - tol &&
                        iv.end <= ov.end + tol)
                    {
                        ok = true;
                        break;  // 包含されたのでこの inner セグメントはOK
                    }
                }

                if (!ok)
                    return false;  // inner の一部が outer に入っていない → 包含ではない
            }

            return true; // 全 inner セグメントが outer にしっかり入っている
        }


        // (deg)始点--->　終点(deg)
        //               ┃
        //               ↓ 1周対策のため分割
        // (rad)start┓end  start┓
        //                  end  ┗
        // Rad List= {[start,end], [start,end] }　
        // つまり 区間(0～2π) の角度範囲の配列で、分割は1つか２つ
        private static List<(double start, double end)> GetAngleRangesCCW(double sa, double ea)
        {
            // start → end が 0～2π を跨がない場合
            if (ea >= sa)
                return new List<(double, double)>() { (sa, ea) };

            // 0π（2π）を跨ぐ場合 → 2つに分割して考える（角度は正規化済みなので 
            //                      start は 0～2πの大きい値なので、2π値を入れる）
            else
                return new List<(double, double)>()
                     {
                         (sa, 2 * Math.PI),  //(start, 2π)
                         (0,       ea)          //(0,    end)
                     };
        }

        private static double Deg2Rad(double deg) => deg * Math.PI / 180.0;

        // --- 円の重複削除 ---

        // 完全に同じ Circle（中心・半径が一致）を削除
        private static int RemoveDuplicateCircles(DxfDocument dxf, double tol)
        {
            var circles = dxf.Entities.Circles.ToList();
            var toRemove = new List<Circle>();

            foreach (var group in circles.GroupBy(c => new
            {
                Cx = Math.Round(c.Center.X / tol) * tol,
                Cy = Math.Round(c.Center.Y / tol) * tol,
                R = Math.Round(c.Radius / tol) * tol
            }))
            {
                bool first = true;
                foreach (var c in group)
                {
                    if (first) { first = false; continue; }
                    toRemove.Add(c);
                }
            }

            foreach (var c in toRemove)
                dxf.Entities.Remove(c);

            int n = toRemove.Count;
            return n;
        }

        // 数字ボックスからフォーカスが外れた時
        private void textBoxMoveLength_MouseLeave(object sender, EventArgs e)
        {

            try
            {
                textBoxMoveLength.Text = String.Format("{0:0.0##}", EvaluateExpression(textBoxMoveLength.Text));
                float ze = float.Parse(textBoxMoveLength.Text);
                if (ze < 0) { textBoxMoveLength.Text = "50.0"; }
                else if (ze == 0) { textBoxMoveLength.Text = "0"; }
            }
            catch
            { }
            try
            {
                textBoxMoveLengthZ.Text = String.Format("{0:0.0##}", EvaluateExpression(textBoxMoveLengthZ.Text));
                float zz = float.Parse(textBoxMoveLengthZ.Text);
                if (zz < 0) { textBoxMoveLengthZ.Text = "2.0"; }
                else if (zz == 0) { textBoxMoveLengthZ.Text = "0"; }
            }
            catch
            { }

            try
            {
                textBoxJog.Text = String.Format("{0:0.###}", EvaluateExpression(textBoxJog.Text));
                float fz = float.Parse(textBoxJog.Text);
                if (fz <= 0) { textBoxJog.Text = "500"; }
            }
            catch
            { }
        }

        private void buttonRetract_Click(object sender, EventArgs e)
        {
            // 数値かどうか確認
            if (!double.TryParse(F1tMovRX.Text.Trim(), out double retractx))
            {
                MessageBox.Show("X方向のプラズマ装置の退避量には数値を入力してください。",
                "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                F1tMovRX.Focus();
                F1tMovRX.SelectAll(); // 入力しやすいように文字列を選択状態に
                return;
            }

            // 数値かどうか確認
            if (!double.TryParse(F1tMovRY.Text.Trim(), out double retracty))
            {
                MessageBox.Show("Y方向のプラズマ装置の退避量には数値を入力してください。",
                "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                F1tMovRY.Focus();
                F1tMovRY.SelectAll(); // 入力しやすいように文字列を選択状態に
                return;
            }

            ///////////// パラメータの数式入力処理 ///////////////
            F1tMovRX.Text = String.Format("{0:0.0##}", Convert.ToDouble(EvaluateExpression(F1tMovRX.Text)));
            F1tMovRY.Text = String.Format("{0:0.0##}", Convert.ToDouble(EvaluateExpression(F1tMovRY.Text)));

            // 退避する場合
            if (!bRetractON)
            {
                GrblTextSend($"G91G00X{retractx:0.0##}Y{retracty:0.0##}");
                buttonRetract.BackColor = Color.Tomato;
                buttonRetract.Text = "プラズマ装置 復帰";
                bRetractON = true;
            }
            // 復帰する場合
            else
            {
                GrblTextSend($"G91G00X{-retractx:0.0##}Y{-retracty:0.0##}");
                buttonRetract.BackColor = Color.Yellow;
                buttonRetract.Text = "プラズマ装置 退避";
                bRetractON = false;
            }
        }

        // プラズマ装置 退避／復帰ボタンの表示と状態のみ切り替える（移動指令なし）
        private void buttonRetractX_Click(object sender, EventArgs e)
        {
            // 退避する場合
            if (!bRetractON)
            {
                buttonRetract.BackColor = Color.Tomato;
                buttonRetract.Text = "プラズマ装置 復帰";
                bRetractON = true;
            }
            // 復帰する場合
            else
            {
                buttonRetract.BackColor = Color.Yellow;
                buttonRetract.Text = "プラズマ装置 退避";
                bRetractON = false;
            }
        }

        // ハードリミットONボタン
        private void bLimitON_Click(object sender, EventArgs e)
        {
            GrblTextSend("$22=1\r\n$21=1\r\n$20=1");
            System.Threading.Thread.Sleep(200);
            GrblTextSend("$$");
        }
        // ハードリミットOFFボタン　
        private void bLimitOFF_Click(object sender, EventArgs e)
        {
            GrblTextSend("$22=0\r\n$21=0\r\n$20=0");
            System.Threading.Thread.Sleep(200);
            GrblTextSend("$$");
        }

        private void buttonSTOP_Click(object sender, EventArgs e)
        {
            // もしJog中にストップ指令があった場合
            if (bJogON)
            {
                GrblTextSend("!");                           // フィードホールド
                GrblTextSend("?");
                System.Threading.Thread.Sleep(300);         // 停止完了まで、少し待つ時間 
                // 手動Jogボタンを押下したときの色の変更
                buttonSTOP.ForeColor = SystemColors.ControlText;
                buttonUL.ForeColor = SystemColors.ControlText;
                buttonUp.ForeColor = SystemColors.ControlText;
                buttonUR.ForeColor = SystemColors.ControlText;
                buttonL.ForeColor = SystemColors.ControlText;
                buttonR.ForeColor = SystemColors.ControlText;
                buttonDL.ForeColor = SystemColors.ControlText;
                buttonDown.ForeColor = SystemColors.ControlText;
                buttonDR.ForeColor = SystemColors.ControlText;

                bJogON = false;
                checkBoxJogON.Enabled = true;
                buttonM3.Enabled = true;
                buttonM5.Enabled = true;

                // Jogモード中にレーザーがONのときは、Jog緊急停止後、レーザーもOFFにする
                if (LaserON)
                {
                    LaserON = false;
                    buttonM3.ForeColor = Color.Black;
                    GrblTextSend("M5");
                }
                if (!JogMode)
                {
                    GrblRealtimeSend(0x85); // すべてのJogを確実にクリア
                    GrblRealtimeSend(0x18); // リセット（必要な場合のみ）
                    GrblTextSend("$X");     // アラーム解除（準備完了）
                }
            }

            else
            {
                // レーザーがONのときは、停止後、レーザーもOFFにする
                if (LaserON)
                {
                    LaserON = false;
                    buttonM3.ForeColor = Color.Black;
                    GrblTextSend("M5");
                }

                GrblRealtimeSend(0x85); // すべてのJogを確実にクリア
                GrblRealtimeSend(0x18); // リセット（必要な場合のみ）
                GrblTextSend("$X");     // アラーム解除（準備完了）
            }
        }

        // ★GRBLに単バイトのコマンドを送信する関数
        private void GrblRealtimeSend(byte code)
        {
            if (serialPort.IsOpen)
                serialPort.Write(new byte[] { code }, 0, 1);
        }


    }
}
