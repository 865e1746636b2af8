/*
 * Small helpers that the DXF readers, the NC generators and the G41/G42 conversion share: file
 * kind by extension, the fallback load of an old DXF, points on ellipses and B-splines, corner
 * geometry for the split (extended) offset corner, nearest-start distances, the tidy last step of
 * a generated program and the cutting length behind the machining time estimate; then the
 * handlers the designer wires: the tab change, the jog length bar, the two erase buttons and the
 * offset check boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;
using SOLBENEX.Properties;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        //-- ファイルの種類: 2 = DXF, 1 = NC/テキスト, 0 = どちらでもない
        private int FileCheck(string path)
        {
            // The extension is compared in lower case, so 'PART.DXF' returns 2 and 'a.NC' returns
            // 1.
            string ext = Path.GetExtension(path).ToLower();
            if (ext == ".dxf") return 2;
            if (ext == ".nc" || ext == ".txt") return 1;
            return 0;
        }

        //-- 読めない版のDXF: ヘッダーの $ACADVER を AC1015 に書き換えた一時ファイルを読む
        private DxfDocument DxfTextChange(string path)
        {
            Encoding enc = Encoding.GetEncoding(28591); // バイト値をそのまま写す
            List<string> lines = new List<string>(File.ReadAllLines(path, enc));
            // DXF stores group-code/value pairs on alternate lines, so the version value sits two
            // lines below the $ACADVER name, after its code line.
            int i = lines.FindIndex(l => l.Trim() == "$ACADVER");
            if (i >= 0 && i + 2 < lines.Count)
                lines[i + 2] = "AC1015";
            else
                lines.InsertRange(lines.FindIndex(l => l.Trim() == "HEADER") + 1, new[] { "  9", "$ACADVER", "  1", "AC1015" });

            // The edited text is loaded from a temporary file. The finally block deletes it
            // whether loading succeeds or throws.
            string tmp = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(tmp, lines, enc);
                return DxfDocument.Load(tmp);
            }
            finally
            {
                File.Delete(tmp);
            }
        }

        //-- 楕円上の点: angleDeg は媒介変数角(度)、軸は全長、rotationDeg は長軸の傾き(度)
        private netDxf.Vector2 GetEllipsePoint(netDxf.Vector2 center, double majorAxis, double minorAxis, float angleDeg, double rotationDeg)
        {
            // Uses the parametric point (a cos t, b sin t) with half axes a and b, rotated by rot
            // about the centre. For example, axes 10 and 4, angle 90 and rotation 0 give centre +
            // (0, 2).
            double t = angleDeg * Math.PI / 180.0, rot = rotationDeg * Math.PI / 180.0;
            double x = majorAxis / 2 * Math.Cos(t), y = minorAxis / 2 * Math.Sin(t);
            return new netDxf.Vector2(center.X + x * Math.Cos(rot) - y * Math.Sin(rot), center.Y + x * Math.Sin(rot) + y * Math.Cos(rot));
        }

        //-- 楕円弧: 0〜360 の角を始点〜終点の媒介変数角(度)へ写す (両端が同じなら全周)
        private float EllipseAngle(netDxf.Entities.Ellipse ellipse, float angleDeg)
        {
            // A non-positive span wraps by 360, so equal ends mean a full turn. For example, start
            // 300 and end 60 give sweep 120, and input 180 maps to 360.
            double sweep = ellipse.EndAngle - ellipse.StartAngle;
            if (sweep <= 0) sweep += 360;
            return (float)(ellipse.StartAngle + angleDeg * sweep / 360);
        }

        //-- B-スプライン上の点 (de Boor): 次数・ノット・制御点から媒介変数 t の位置
        private netDxf.Vector3 EvaluateSplinePoint(Spline spline, double t)
        {
            // Uses degree p, knot vector u and n+1 control points.
            int p = spline.Degree;
            double[] u = spline.Knots;
            netDxf.Vector3[] cp = spline.ControlPoints;
            int n = cp.Length - 1;

            // u[k] <= t < u[k+1] となる区間 (終端は最後の区間)
            int k = p;
            while (k < n && t >= u[k + 1]) k++;

            // The span search starts at k = p and stops at n, so t at or beyond the last knot uses
            // the final span. The p+1 control points cp[k-p..k] that shape that span are copied.
            netDxf.Vector3[] d = new netDxf.Vector3[p + 1];
            for (int j = 0; j <= p; j++) d[j] = cp[j + k - p];
            for (int r = 1; r <= p; r++)
            {
                // Working downward from j = p leaves d[j-1] untouched until it has been used at
                // this level, so one array suffices.
                for (int j = p; j >= r; j--)
                {
                    double a = (t - u[j + k - p]) / (u[j + 1 + k - r] - u[j + k - p]);
                    d[j] = new netDxf.Vector3((1 - a) * d[j - 1].X + a * d[j].X, (1 - a) * d[j - 1].Y + a * d[j].Y, (1 - a) * d[j - 1].Z + a * d[j].Z);
                }
            }
            return d[p];
        }

        //-- スプラインを評価する媒介変数の刻み (設定 D_F1tSPL)
        private double SplineStep()
        {
            // The setting is read with double.Parse, so a non-numeric value throws here.
            double t = double.Parse(Settings.Default.D_F1tSPL);
            if (t <= 0) t = 1; // 0 以下の刻みでは終端に届かないので既定の 1
            return t;
        }

        private double DistanceBetweenPoints(netDxf.Vector3 a, netDxf.Vector3 b)
        {
            return Distance(a, b);
        }

        //-- 線分を始点側へ length だけ延ばした点
        private void ExtendLineStartPoint(float sx, float sy, float ex, float ey, float length, out float x, out float y)
        {
            // The unit direction from start to end is scaled by length and subtracted from the
            // start. For example, (0,0)-(3,4) with length 5 gives (-3,-4).
            float len = (float)Math.Sqrt((ex - sx) * (ex - sx) + (ey - sy) * (ey - sy));
            x = sx - (ex - sx) / len * length;
            y = sy - (ey - sy) / len * length;
        }

        //-- 線分を終点側へ length だけ延ばした点
        private void ExtendLineEndPoint(float sx, float sy, float ex, float ey, float length, out float x, out float y)
        {
            float len = (float)Math.Sqrt((ex - sx) * (ex - sx) + (ey - sy) * (ey - sy));
            // For example, (0,0)-(3,4) with length 5 gives (6,8).
            x = ex + (ex - sx) / len * length;
            y = ey + (ey - sy) / len * length;
        }

        //-- 線分1 (x1,y1)-(x2,y2) の終わりと線分2 (x3,y3)-(x4,y4) の始まりが作る角 [rad]
        //   直進で π、折り返しで 0。長さ 0 の線分では NaN
        private float GetAcuteAngle(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
        {
            // Vector a points back along the first segment and b forward along the second. A
            // straight continuation gives cosine -1 (π) and a reversal gives 1 (0). The cosine is
            // clamped to [-1, 1] before Acos.
            double ax = x1 - x2, ay = y1 - y2, bx = x4 - x3, by = y4 - y3;
            double c = (ax * bx + ay * by) / (Math.Sqrt(ax * ax + ay * ay) * Math.Sqrt(bx * bx + by * by));
            return (float)Math.Acos(Math.Max(-1.0, Math.Min(1.0, c)));
        }

        //-- 上の角が鋭角 (π/2 未満) か
        private bool IsAcuteAngle(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
        {
            // A right-angle turn gives exactly π/2 and counts as not acute.
            return GetAcuteAngle(x1, y1, x2, y2, x3, y3, x4, y4) < Math.PI / 2;
        }

        private bool AreSegmentsIntersecting(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
        {
            return AreSegmentsIntersecting(new PointF(x1, y1), new PointF(x2, y2), new PointF(x3, y3), new PointF(x4, y4));
        }

        //-- 原点からの距離 (原点に近い要素を優先)
        private float Distance1(float x, float y)
        {
            return (float)Math.Sqrt(x * x + y * y);
        }

        //-- 点 (px,py) からの距離 (要素間の距離を優先)
        private float Distance2(float x, float y, float px, float py)
        {
            return Distance1(x - px, y - py);
        }

        private float Distance3(float x, float y)
        {
            return Distance1(x, y);
        }

        private float Distance4(float x, float y, float px, float py)
        {
            return Distance2(x, y, px, py);
        }

        //-- 出力前の後処理: G00/G01 の行から現在位置と同じ X/Y を省く (座標はモーダル)
        //   移動しない早送りは "G00" だけの行になる (呼び出し側が消す)
        private string ProcessNCProgram(string ncText)
        {
            // Splits only on CRLF. Lines starting with '(' are skipped and do not change the
            // tracked position or mode.
            string[] lines = ncText.Split(new[] { "\r\n" }, StringSplitOptions.None);
            float? cx = null, cy = null;
            int motion = 0;
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n];
                if (line.TrimStart().StartsWith("(")) continue;
                // Any G0 to G3 on the line sets the modal motion code, with the last one winning;
                // codes like G90 leave it unchanged.
                foreach (Match g in Regex.Matches(line, @"G(\d+)"))
                    if (int.Parse(g.Groups[1].Value) <= 3) motion = int.Parse(g.Groups[1].Value);

                Match mx = Regex.Match(line, @"X[-+]?[0-9]+(?:\.[0-9]*)?");
                Match my = Regex.Match(line, @"Y[-+]?[0-9]+(?:\.[0-9]*)?");
                // An axis word missing from the line keeps the previous value, so position carries
                // over from line to line.
                float? x = mx.Success ? ExtractValue(mx.Value, 'X', 0) : cx;
                float? y = my.Success ? ExtractValue(my.Value, 'Y', 0) : cy;
                // Repeated words are removed only in G00/G01 mode; arc lines keep both words. For
                // example, at X10Y5 the line 'G01X10Y8' becomes 'G01Y8'. The first line always
                // keeps its words, because the position starts as null.
                if (motion <= 1)
                {
                    // 後ろの語から消して位置をずらさない
                    if (my.Success && y == cy) line = line.Remove(my.Index, my.Length);
                    if (mx.Success && x == cx) line = line.Remove(mx.Index, mx.Length);
                }
                lines[n] = line;
                cx = x;
                cy = y;
            }
            return string.Join("\r\n", lines);
        }

        //-- 切削距離 [mm]: G01～G03 の XY 移動の長さの合計 (G00 は含まない)
        private float CalculateNcDistance(string ncText)
        {
            // Position starts at (0,0) and the mode at G00, so any moves before the first G01 add
            // nothing.
            double total = 0;
            int motion = 0;
            PointF last = new PointF(0, 0);
            foreach (string raw in ncText.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None))
            {
                // Parenthesised comments are removed after upper-casing, so they cannot match as
                // axis words.
                string line = Regex.Replace(raw.ToUpper(), @"\([^\)]*\)", "");
                foreach (Match g in Regex.Matches(line, @"G(\d+)"))
                    if (int.Parse(g.Groups[1].Value) <= 3) motion = int.Parse(g.Groups[1].Value);

                PointF now = new PointF(ExtractValue(line, 'X', last.X), ExtractValue(line, 'Y', last.Y));
                if (motion == 1)
                {
                    total += Math.Sqrt((now.X - last.X) * (now.X - last.X) + (now.Y - last.Y) * (now.Y - last.Y));
                }
                else if ((motion == 2 || motion == 3) && Regex.IsMatch(line, "[XYIJR]"))
                {
                    PointF c = line.Contains("R")
                        ? CalculateArcCenterFromRadius(last, now, ExtractValue(line, 'R', 0), motion == 2)
                        : new PointF(last.X + ExtractValue(line, 'I', 0), last.Y + ExtractValue(line, 'J', 0));
                    double r = Math.Sqrt((last.X - c.X) * (last.X - c.X) + (last.Y - c.Y) * (last.Y - c.Y));
                    double a0 = Math.Atan2(last.Y - c.Y, last.X - c.X), a1 = Math.Atan2(now.Y - c.Y, now.X - c.X);
                    // G02 は時計回り、G03 は反時計回り。始点と終点が同じなら一周
                    double sweep = motion == 3 ? a1 - a0 : a0 - a1;
                    while (sweep <= 1e-9) sweep += 2 * Math.PI;
                    // Adds radius times swept angle. For example, G02 from (10,0) around (0,0) to
                    // (0,-10) gives a0 = 0, a1 = -π/2 and sweep π/2, which adds about 15.708.
                    total += r * sweep;
                }
                last = now;
            }
            return (float)total;
        }

        //-- 点を centre を中心に rotation で回す
        private netDxf.Vector3 RotatePointAbout(netDxf.Vector3 point, Matrix3 rotation, netDxf.Vector3 centre)
        {
            // Moves the point so the centre is the origin, rotates it, then moves it back.
            netDxf.Vector3 v = rotation * new netDxf.Vector3(point.X - centre.X, point.Y - centre.Y, point.Z - centre.Z);
            return new netDxf.Vector3(v.X + centre.X, v.Y + centre.Y, v.Z + centre.Z);
        }

        #region 画面の操作
        //-- タブ切換: [文字]タブの加工条件 (A 付き) を共通の値で表示する (起動時と同じ写し)
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies only when the third page becomes active; other tabs return straight away.
            if (tabControl1.SelectedTab != tabPage3) return;
            textBoxCAM_LA.Text = textBoxCAM_L.Text;
            textBoxCAM_FA.Text = textBoxCAM_F.Text;
            textBoxCAM_PsA.Text = textBoxCAM_Ps.Text;
            textBoxCAM_DwA.Text = textBoxCAM_Dw.Text;
            F1tOfsetA.Text = F1tOfset.Text;
        }

        //-- 移動量 (1～50) をスクロールバーの位置から
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // For example, scroll value 7 shows '7.0'.
            textBoxMoveLength.Text = e.NewValue.ToString("0.0##");
        }

        //-- オフセット経路 (描画データ) の消去
        private void buttonErase_Click(object sender, EventArgs e)
        {
            // Clears the offset path list, hides the two buttons tied to it and redraws.
            LdxfOffset.Clear();
            buttonOLeD.Visible = false;
            buttonOLsD.Visible = false;
            Graphic_OpenTK_DXF();
        }

        //-- オフセット処理 ON の時だけ 閉/開 と鋭角処理を選べる
        private void checkBoxOffset_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxOffset.Enabled = checkBoxOffset.Checked;
        }

        //-- 鋭角処理: [輪郭]タブと[文字]タブのチェックは同じ設定
        private void checkBoxE_CheckedChanged(object sender, EventArgs e)
        {
            // The two handlers feed each other. Assigning a value the box already has does not
            // raise CheckedChanged, so the exchange stops after one round.
            checkBoxEA.Checked = checkBoxE.Checked;
        }

        private void checkBoxEA_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxE.Checked = checkBoxEA.Checked;
        }

        //-- 文字アウトライン (描画データ) の消去
        private void buttonOLe_Click(object sender, EventArgs e)
        {
            // dxfAText is replaced by an empty document only if it holds lines, arcs or circles.
            // The buttons are hidden and the view redrawn in either case.
            if (dxfAText.Entities.Lines.Count() != 0 || dxfAText.Entities.Arcs.Count() != 0 || dxfAText.Entities.Circles.Count() != 0)  //図形があればクリア
            {
                dxfAText = new netDxf.DxfDocument();
            }
            buttonOLe.Visible = false;
            buttonOLs.Visible = false;
            Graphic_OpenTK_DXF();
        }
        #endregion
    }
}
