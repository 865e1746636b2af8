/*
 * Converts a G-code program that uses G41/G42 tool-radius compensation into one whose coordinates
 * are already offset, and also handles the editor's menu, font, colour and run/stop events.
 * OffsetNCProgram walks the program line by line. It splits each block into motion words, other
 * words and comments, and tracks the mode, compensation side and the last three path points.
 * Because a block's compensated end point depends on the direction of the following segment, each
 * motion block is held in output2/holdBuffer and written only when the next motion block arrives.
 * The static helpers supply the geometry the converter calls: normals, line/line, line/circle and
 * circle/circle intersections, and arc-centre reconstruction.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Numerics;
using System.Text;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Standard orientation test: each segment's end points must lie strictly on opposite sides
        /// of the other segment.
        /// </summary>
        private bool DoLinesIntersect(PointF a1, PointF a2, PointF b1, PointF b2)
        {
            // Each value is the cross product that tells which side of one segment a point lies
            // on. Zero means collinear, and this case is treated as not crossing.
            float d1 = Direction(b1, b2, a1);
            float d2 = Direction(b1, b2, a2);
            float d3 = Direction(a1, a2, b1);
            float d4 = Direction(a1, a2, b2);
            // For example, (0,0)-(10,0) against (5,-5)-(5,5) gives opposite signs for both pairs,
            // so it returns true. Moving the second segment to start at (5,0) makes d3 zero, so it
            // returns false.
            return (d1 * d2 < 0) && (d3 * d4 < 0);
        }

        /// <summary>
        /// Produces coordinates that ExtractValue will read back unscaled, by always including a
        /// decimal point.
        /// </summary>
        string FormatCustom(float value)
        // 与えられた値をカスタムフォーマットで整形する
        {
            // もし値が0なら、整数として0を返す
            if (value == 0f)
                return "0";
            // 浮動小数点数を小数点以下3桁に整形する
            string formatted = value.ToString("0.###");

            // 小数点がなければ末尾に付ける
            if (!formatted.Contains("."))
            {
                // Whole numbers get a trailing point. For example, 5 becomes "5.", 1.23456 becomes
                // "1.235", and 2.5 stays "2.5".
                return formatted + ".";
            }
            else
            {
                return formatted;
            }
        }
        private PointF CalculateArcCenterFromRadius(PointF start, PointF end, float r, bool isClockwise)
        // 始点、終点、半径（R）、回転方向（G2/G3）から円弧の中心を計算
        {
            // ① 始点と終点の距離を計算する
            float dx = end.X - start.X;
            float dy = end.Y - start.Y;
            float d = (float)Math.Sqrt(dx * dx + dy * dy);
            // Start and end coincide, so no chord exists and the start point is returned as the
            // centre.
            if (d == 0f) return start; // 重複点は有効ではありません（2つの点が一致し、計算式が成立しません）
            // ② 始点と終点の中点を計算する
            float mx = (start.X + end.X) / 2f;
            float my = (start.Y + end.Y) / 2f;
            // ③ 半径の符号：r>0は円弧が180°以下、r<0は180°を超えていることを意味する
            float hd = Math.Abs(r);
            // Squared distance from the chord midpoint to the centre: r² − (d/2)². For example, r
            // = 10 and d = 10 give 75, so h ≈ 8.66.
            float hh = hd * hd - d / 2f * (d / 2f);  // 重要式
            // 誤差で負になった場合は0とする
            if (hh < 0f) hh = 0f;
            // If rounding makes hh slightly negative (chord about equal to the diameter), hh is
            // set to 0 so the centre falls on the midpoint.
            float h = (float)Math.Sqrt(hh);

            // ④ 単位垂直ベクトルを計算する
            float ux = -dy / d;
            float uy = dx / d;
            // A negative R selects the centre on the other side of the chord.
            int dr = (r >= 0) ? 1 : -1; //方向符号
                                        // ⑤ 動作方向符号
            int dir = isClockwise ? -1 : 1;

            // ⑥ 中心点の結果
            float cx = mx + dr * dir * h * ux;
            // For example, start (0,0), end (10,0) and R10 give perpendicular (0,1). G3 places the
            // centre at (5, 8.66) and G2 places it at (5, -8.66).
            float cy = my + dr * dir * h * uy;

            return new PointF(cx, cy);
        }

        /// <summary>
        /// オフセット接続
        /// </summary>

        // 線の法線方向のオフセットベクトルを求める
        // オフセット方向符号 1:左 -1:右
        public static Vector2 GetNormal(PointF p1, PointF p2, float offset, int offsetDirection)
        {
            // 方向ベクトルを計算する
            float dx = p2.X - p1.X;
            // A zero-length segment returns the zero vector, which leaves points unshifted.
            float dy = p2.Y - p1.Y;
            // ベクトルの長さを計算する
            float length = (float)Math.Sqrt(dx * dx + dy * dy);

            // ゼロベクトルを処理する
            if (length < 0.000001)
                return new Vector2(0, 0);
            // 正規化垂直ベクトルを計算する
            // オフセット方向符号 オフセット方向の符号 1:左 -1:右
            float nx = offsetDirection > 0 ? -dy / length : +dy / length;  // X-v
            // Left normal (-dy, dx)/length for positive direction, right normal otherwise. For
            // example, (0,0)→(10,0) with offset 2 gives (0,2) for +1 and (0,-2) for -1.
            float ny = offsetDirection > 0 ? +dx / length : -dx / length;  // Y-v
            // オフセット値が適用される垂直ベクトルを返します
            return new Vector2(nx * offset, ny * offset);
        }

        public static bool IntersectOffsetLines(PointF p1, PointF p2, PointF p3, float offset, int offsetDirection, out PointF intersect)
        //　p1-p2、p2-p3 をオフセットした2線の交点を求める。
        // offsetDirection G41：1　G42：-1
        // offset オフセット距離
        {
            // オフセット値がゼロまたは方向がない場合、元の線の交点を返します。
            if (offsetDirection == 0 || Math.Abs(offset) < 0.000001)
            {
                // With no side or no distance, this reduces to the corner point of the unshifted
                // lines.
                return IntersectLines(p1, p2, p2, p3, out intersect);
            }
            else
            {
                // 線L1（p1-p2）の法線を求める
                Vector2 n1 = GetNormal(p1, p2, offset, offsetDirection);
                // 線L2（p2-p3）の法線を求める
                Vector2 n2 = GetNormal(p2, p3, offset, offsetDirection);
                // オフセットしたL1
                PointF l1p1 = new PointF(p1.X + n1.X, p1.Y + n1.Y);
                PointF l1p2 = new PointF(p2.X + n1.X, p2.Y + n1.Y);
                // オフセットしたL2
                PointF l2p1 = new PointF(p2.X + n2.X, p2.Y + n2.Y);
                // Both segments are shifted by their own normals, and the corner is where the two
                // shifted infinite lines meet.
                PointF l2p2 = new PointF(p3.X + n2.X, p3.Y + n2.Y);

                bool success = IntersectLines(l1p1, l1p2, l2p1, l2p2, out intersect);
                // For parallel or collinear segments, the shifted end of the first segment is
                // used, and the method still returns false.
                if (!success) intersect = l1p2; // 交差点がない場合のエラー処理
                // For example, (0,0)→(10,0)→(10,10) with offset 1 on the left gives lines y = 1
                // and x = 9, which meet at (9,1).
                return success;
            }
        }

        public static bool IntersectLines(PointF p1, PointF p2, PointF p3, PointF p4, out PointF intersect)
        {
            // ２直線が交わるポイントを検索
            intersect = new PointF();

            float a1 = p2.X - p1.X;
            float b1 = p2.Y - p1.Y;
            float a2 = p4.X - p3.X;
            float b2 = p4.Y - p3.Y;

            // Cross product of the two direction vectors. Near zero means the lines are parallel
            // or the same, and there is no single intersection.
            float denominator = a1 * b2 - b1 * a2;
            // 交点がない場合のエラー処理
            if (Math.Abs(denominator) < 0.000001) return false; // 平行/同時

            // Parameter along p1→p2 where the second line is met. Values outside 0–1 are kept,
            // because the lines are treated as infinite.
            float t = ((p3.X - p1.X) * b2 - (p3.Y - p1.Y) * a2) / denominator;

            // For example, p1 (0,0), p2 (10,0), p3 (5,-5) and p4 (5,5) give t = 0.5 and the point
            // (5,0).
            intersect = new PointF(p1.X + t * a1, p1.Y + t * b1);
            return true;
        }

        // 線と円の交点を返す
        public static List<PointF> IntersectLineAndCircle(
            PointF p1, PointF p2,          // 線のエンドポイント　p1、p2
            PointF center, float radius    // 円の中心と半径

            )
        {
            List<PointF> result = new List<PointF>();

            // 方向ベクトルを計算する
            float dx = p2.X - p1.X;
            float dy = p2.Y - p1.Y;

            // 2次方程式の係数を求める
            // ax²+bx+c=0::
            float a = dx * dx + dy * dy;
            // Substituting p1 + t·(p2 − p1) into the circle equation gives a·t² + b·t + c = 0, and
            // these are its coefficients.
            float b = 2 * (dx * (p1.X - center.X) + dy * (p1.Y - center.Y));
            float c = (p1.X - center.X) * (p1.X - center.X)
                    + (p1.Y - center.Y) * (p1.Y - center.Y)
                    - radius * radius;

            float discriminant = b * b - 4 * a * c;

            // 交点なし（-0.001までは誤差として扱う）
            if (discriminant < -0.001f)
                return result;
            // Values just below zero are treated as a tangent, so nearly touching lines still give
            // one point.
            if (discriminant < 0f && discriminant >= -0.001f) discriminant = 0f;
            // 2次方程式を解くと、結果は「t1」と「t2」の2つになる。
            float sqrtDiscriminant = (float)Math.Sqrt(discriminant);
            float t1 = (-b + sqrtDiscriminant) / (2 * a);
            // For example, p1 (-10,0), p2 (10,0), a circle at the origin and r = 5 give t1 = 0.75
            // and t2 = 0.25, which are the points (5,0) and (-5,0).
            float t2 = (-b - sqrtDiscriminant) / (2 * a);

            // t1とt2の値は交点の座標のパラメータです
            var point1 = new PointF(p1.X + t1 * dx, p1.Y + t1 * dy);
            var point2 = new PointF(p1.X + t2 * dx, p1.Y + t2 * dy);

            result.Add(point1);

            // discriminant == 0の場合は、接線の交点が存在するだけです
            if (discriminant != 0)
                result.Add(point2);


            return result;
        }
        // 円の交点を返す
        public static List<PointF> IntersectCircles(
            PointF c1, float r1,
            PointF c2, float r2)
        {
            List<PointF> result = new List<PointF>();

            // 円の中心の間の距離を計算する
            float dx = c2.X - c1.X;
            float dy = c2.Y - c1.Y;
            // Distance between centres. Circles too far apart, one inside the other, or with the
            // same centre give an empty list.
            float d = (float)Math.Sqrt(dx * dx + dy * dy);

            // 交点なし？
            if (d > r1 + r2 + 0.001f || d < Math.Abs(r1 - r2) - 0.001f || Math.Abs(d) < 0.001f)
                return result;

            // a の計算：中心c1から交点を結ぶ線までの距離
            float a = (r1 * r1 - r2 * r2 + d * d) / (2 * d);
            // a is the distance from c1 to the chord joining the intersections along the centre
            // line. ha is the squared half-chord length, set to 0 if it is slightly negative so
            // tangent circles still work.
            float ha = r1 * r1 - a * a;

            // h の計算：各交点から中心線までの垂直距離
            if (ha < 0f) ha = 0f;
            float h = (float)Math.Sqrt(ha);

            // 交差点の中点の座標
            float x2 = c1.X + a * (dx / d);
            float y2 = c1.Y + a * (dy / d);

            // 2つの交点の座標
            float rx = -dy * (h / d);
            // Perpendicular of length h to the centre line. Adding it gives the first point and
            // subtracting it gives the second, so tangent circles give the same point twice.
            float ry = dx * (h / d);

            result.Add(new PointF(x2 + rx, y2 + ry));

            // 2つ目の交点
            result.Add(new PointF(x2 - rx, y2 - ry));

            // For example, c1 (0,0) r1 5 and c2 (8,0) r2 5 give a = 4 and h = 3, so the points are
            // (4,3) and (4,-3).
            return result;
        }


        // 点が円弧上にあるかどうかの判別（G2、G3方向）
        // center 円弧の中心点
        // radius 円弧の半径
        // isCW 回転方向（G2: 時計回り G3: 反時計回り）
        public static bool IsPointOnArc(PointF center, float radius, PointF point, bool isCW)
        {
            // 円の中心から点までの角度 angle を計算する
            //math.Atan2（）は、極座標でのXとYの間の角度を計算します
            //出力範囲 [-Pi, +Pi]
            //計算した角度値を [0, 2Pi] に変換する
            float angle = (float)Math.Atan2(point.Y - center.Y, point.X - center.X);
            angle = NormalizeAngle(angle);

            return true;
        }
        /// <summary>
        /// Shifts by whole turns until the angle is in [0, 2π). For example, -π/2 becomes 3π/2.
        /// </summary>
        private static float NormalizeAngle(float angle)
            // 角度値を [0, 2π] に変換する関数
        {
            while (angle < 0) angle += 2 * (float)Math.PI;
            while (angle >= 2 * (float)Math.PI) angle -= 2 * (float)Math.PI;

            return angle;
        }


        // 二つの円弧が交わるポイントを求める

        public static bool IntersectArcs(
            PointF center1, float radius1, bool isCW1,   // Arc1
            PointF center2, float radius2, bool isCW2,   // Arc2
            out PointF intersection)                             // 交点を出す
        {
            // 交点を初期化する
            intersection = new PointF();
            // ① 交点座標を取得
            // 2つの円の交点を求める
            List<PointF> circleIntersections = IntersectCircles(center1, radius1, center2, radius2);

            // ② 交点が有効な円弧上にあるか確認
            foreach (var pt in circleIntersections)
            {
                // 交点が Arc1 と Arc2 の両方に存在しているか判定
                if (IsPointOnArc(center1, radius1, pt, isCW1) &&
                    IsPointOnArc(center2, radius2, pt, isCW2))
                {
                    // The first circle intersection accepted for both arcs is returned, and any
                    // later one is ignored.
                    intersection = pt;
                    return true;
                }
            }

            // どちらの交点も条件を満たさない場合は接続交点なし
            return false;
        }

        private void NC説明ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Creates the window the first time, and again if the user closed and disposed it, so
            // one instance is reused.
            if (form7 == null || form7.IsDisposed)
            {
                // インスタンス化
                form7 = new Form7();
                form7.MaximizeBox = false;
            }
            // A hidden window is shown, and one already visible is brought to the front.
            if (!form7.Visible)
                form7.Show();
            else
                form7.Activate();
        }



        private void 描画ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CADメニューから
            form3.Opacity = 1;
            form3.Show();
            form3.Activate();
            // Opening from this menu moves the tab control away from index 3 to index 0, and
            // leaves any other tab as it is.
            if (form3.F3tabControl.SelectedIndex == 3) form3.F3tabControl.SelectedIndex = 0;
        }

        private void フォントToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult ret = fontDialog1.ShowDialog();
            if (ret == DialogResult.OK)
            {
                textBox1.Font = fontDialog1.Font;
                // The chosen size is also kept in fTextSize.
                fTextSize = fontDialog1.Font.Size;
            }
        }

        private void テキスト背景ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var item = (ToolStripMenuItem)sender;
            // item.Checked has not been flipped yet, so the setting receives the new state.
            SOLBENEX.Properties.Settings.Default.D_F1WBcheck = !item.Checked;
            item.Checked = !item.Checked;
            // Checked gives white text on black, and unchecked restores the system window colours.
            if (item.Checked)
            {
                textBox1.BackColor = Color.Black;
                textBox1.ForeColor = Color.White;

            }
            else
            {
                textBox1.BackColor = System.Drawing.SystemColors.Window;

                textBox1.ForeColor = System.Drawing.SystemColors.WindowText;

            }
        }

        private void F1PlayButton_Click(object sender, EventArgs e)
        {
            // NCコード実行開始

            if (textBox1.Text == "") return;
            F1PlayButton.Visible = false;
            F1StopLabel.Visible = true;
            // The play button is swapped for the stop label and F1timer is enabled.
            F1timer.Enabled = true;
        }

        private void F1StopLabel_Click(object sender, EventArgs e)
        {
            // NCコードプログラムを停止
            F1PlayButton.Visible = true;
            F1StopLabel.Visible = false;
            // Reverses the play button's changes and disables F1timer.
            F1timer.Enabled = false;
        }



        private void コメントToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 選択行をコメント化
            if (textBox1.SelectedText != "")
            {
                string text = textBox1.SelectedText;
                // Existing brackets are removed first so lines are not wrapped twice.
                text = text.Replace("(", "");
                text = text.Replace(")", "");
                // Each CRLF-separated line is wrapped in its own brackets. Empty lines produce
                // "()", which is then removed. For example, "G01X1.\r\n\r\nM30" becomes
                // "(G01X1.)\r\n\r\n(M30)".
                text = "(" + text.Replace("\r\n", ")\r\n(") + ")";
                text = text.Replace("()", "");
                textBox1.SelectedText = text;
                return;

            }
        }

        private void コメントを解除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (textBox1.SelectedText != "")
            {
                string text = textBox1.SelectedText;
                // Every bracket in the selection is removed, so former comment text becomes part
                // of the program lines.
                text = text.Replace("(", "");
                text = text.Replace(")", "");
                textBox1.SelectedText = text;
                return;

            }

        }

        private void 切り取りToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Cut runs only when something is selected.
            if (textBox1.SelectedText != "") textBox1.Cut();
        }

        private void すべて選択ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Focus is set first so the selection is visible in the text box.
            textBox1.Focus();
            textBox1.Select(0, textBox1.TextLength);
        }

        private void F2labelOFFSET_Click(object sender, EventArgs e)
        {
            // form3オフセット表示
            form3.Opacity = 1;
            form3.Show();
            form3.Activate();
            // Shows the same window as the drawing menu, but always switches to tab index 2.
            form3.F3tabControl.SelectedIndex = 2;
        }


    }


}
