/*
 * Turns NC program text into tool-path segments for drawing. CommentCut takes the program one
 * chunk at a time and keeps position, modal state and line count between chunks, resetting them
 * only when Form1.bSplitText is false. It strips parenthesised comments from each line and hands
 * the rest to Block. Block either rejects the line through Error, which stops parsing for the rest
 * of the run, or updates modal state and adds an NcMove to Path. NcMove.Points flattens arcs into
 * polylines whose points also set the bounds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using OpenTK;

namespace SOLBENEX
{
    /// <summary>
    /// 工具経路 1 本分 (type: 0 早送り, 1 直線切削, 2 CW 円弧, 3 CCW 円弧)
    /// </summary>
    public class NcMove
    {
        public int type, plane, line;       //plane 17/18/19, line 元の行 (1 から)
        public Vector3 start, end, centre;

        //円弧は 5 度刻みの角度 (0,90,180,270 度を含む) で折れ線にする
        public List<Vector3> Points()
        {
            var pts = new List<Vector3> { start };
            if (type >= 2)
            {
                Vector3 s = NcAnalyzer.ToPlane(start, plane), e = NcAnalyzer.ToPlane(end, plane), c = NcAnalyzer.ToPlane(centre, plane);
                double a0 = Math.Atan2(s.Y - c.Y, s.X - c.X), a1 = Math.Atan2(e.Y - c.Y, e.X - c.X);
                double r0 = Math.Sqrt((s.X - c.X) * (s.X - c.X) + (s.Y - c.Y) * (s.Y - c.Y));
                double r1 = Math.Sqrt((e.X - c.X) * (e.X - c.X) + (e.Y - c.Y) * (e.Y - c.Y));
                // Sweep is made positive for G03 and negative for G02, so an arc whose start and
                // end angles match becomes a full circle. For example, G02 from 0° to 90° gives
                // 90° − 360° = −270°.
                double sweep = a1 - a0, step = Math.PI / 36;
                if (type == 3 && sweep <= 1e-9) sweep += 2 * Math.PI;
                if (type == 2 && sweep >= -1e-9) sweep -= 2 * Math.PI;
                int dir = type == 3 ? 1 : -1;
                // k starts at the first 5° multiple strictly beyond a0 in the arc's direction and
                // stops before the end angle, which is added after the loop. For example, G03 from
                // 0° to 90° adds 5° through 85°.
                for (long k = (long)(type == 3 ? Math.Floor(a0 / step) + 1 : Math.Ceiling(a0 / step) - 1); dir * (k * step - (a0 + sweep)) < 0; k += dir)
                {
                    // Radius and height are interpolated by the swept fraction, so unequal start
                    // and end radii give a spiral and a change along the plane's axis gives a
                    // helix.
                    double f = (k * step - a0) / sweep, r = r0 + (r1 - r0) * f;
                    pts.Add(NcAnalyzer.FromPlane(new Vector3((float)(c.X + r * Math.Cos(k * step)), (float)(c.Y + r * Math.Sin(k * step)), (float)(s.Z + (e.Z - s.Z) * f)), plane));
                }
            }
            pts.Add(end);
            return pts;
        }
    }

    /// <summary>
    /// NC プログラムの解析 (BackgroundWorker1_DoWork が分割して渡す)。工具経路を Path に、範囲を Form1.MaxV/MinV に、
    /// 扱えない指令は Form1.errorMessageNum に置く
    /// </summary>
    public class NcAnalyzer
    {
        public readonly List<NcMove> Path = new List<NcMove>();

        private Vector3 pos, g92;           //現在位置 (機械座標), G92 のずれ
        private int motion, plane, lineNo;
        private bool abs, ended;

        /// <summary>
        /// G18 maps (x,y,z) to (z,x,y) and G19 maps it to (y,z,x), so the arc plane is always local
        /// X-Y; FromPlane is the exact inverse.
        /// </summary>
        public static Vector3 ToPlane(Vector3 p, int g) { return g == 18 ? new Vector3(p.Z, p.X, p.Y) : g == 19 ? new Vector3(p.Y, p.Z, p.X) : p; }
        public static Vector3 FromPlane(Vector3 q, int g) { return g == 18 ? new Vector3(q.Y, q.Z, q.X) : g == 19 ? new Vector3(q.Z, q.X, q.Y) : q; }

        /// <summary>
        /// 分割された 1 片を解析し、コメントを除いた文を返す。新しい解析 (bSplitText = false) で初期化
        /// </summary>
        public string CommentCut(string input)
        {
            if (!Form1.bSplitText)
            {
                lock (Path) Path.Clear();
                pos = g92 = Vector3.Zero;
                motion = 0; plane = 17; lineNo = 0;
                abs = true; ended = false;
                Form1.errorMessageNum = 0;
                Form1.MaxV = new XYZ(); Form1.MinV = new XYZ();
            }
            var sb = new StringBuilder();
            string[] rows = input.Split('\n');
            for (int i = 0; i < rows.Length; i++)
            {
                // A trailing newline leaves an empty last element that is not a real line, so it
                // is neither counted nor returned; for example, "A\nB\n" gives two lines.
                if (i == rows.Length - 1 && rows[i] == "") break;
                lineNo++;
                //コメント ( ) を除く
                var code = new StringBuilder();
                int depth = 0;
                // Nested parentheses are counted, so "G01(A(B)C)X1" keeps "G01X1". A stray ')'
                // stops the line with depth −1 and an unclosed '(' leaves it positive; both are
                // reported as error 1.
                foreach (char ch in rows[i].TrimEnd('\r'))
                {
                    if (ch == '(') depth++;
                    else if (ch == ')') { if (--depth < 0) break; }
                    else if (depth == 0) code.Append(ch);
                }
                sb.Append(code).Append("\r\n");
                if (ended) continue;
                if (depth != 0) Error(1);
                else Block(code.ToString().ToUpper().Replace(" ", ""));
            }
            return sb.ToString();
        }

        private void Error(int num)
        {
            Form1.errorMessageNum = num;
            ended = true;
        }

        private void Block(string b)
        {
            if (b == "" || b.StartsWith("%")) return;

            //LGrbl で扱えない指令
            int num = 0;
            // The first matching pattern decides the number, and (?!\d) keeps, for example, M980
            // from matching M98.
            if (Regex.IsMatch(b, "M9[89](?!\\d)")) num = 9970;
            else if (Regex.IsMatch(b, "G6[567](?!\\d)")) num = 9971;
            else if (Regex.IsMatch(b, "G5[01]\\.0?(?!\\d)")) num = 9974;
            else if (Regex.IsMatch(b, "G5[01]\\.1|G69(?!\\d)")) num = 9973;
            else if (Regex.IsMatch(b, "G5[12](?![\\d.])|G68(?!\\d)")) num = 9972;
            else if (Regex.IsMatch(b, ",[RC]")) num = 9975;
            else if (b.Contains("GOTO")) num = 9976;
            else if (b.Contains("IF")) num = 9977;
            else if (b.Contains("WHILE")) num = 9979;
            else if (Regex.IsMatch(b, "(DO|END)\\d")) num = 9978;
            // With D_OSP set, CALL or RTS gives 9970, and any other unsupported match gives 9971.
            if (Properties.Settings.Default.D_OSP)   //OSP の表: CALL RTS と その他
                num = Regex.IsMatch(b, "CALL|RTS") ? 9970 : num != 0 ? 9971 : 0;
            if (num != 0) { Error(num); return; }

            var val = new Dictionary<char, float>();
            bool dwell = false, setG92 = false;
            foreach (Match m in Regex.Matches(b, "([A-Z])([-+]?[0-9]*\\.?[0-9]*)"))
            {
                char a = m.Groups[1].Value[0];
                float v;
                float.TryParse(m.Groups[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
                // For example, X100 becomes 0.1 but X100. stays 100, and a letter with no digits
                // parses as 0.
                if ("XYZIJKR".IndexOf(a) >= 0 && !m.Groups[2].Value.Contains(".")) v /= 1000;   //小数点なしは 1/1000mm (ExtractValue と同じ)
                if (a == 'G')
                {
                    if (v == 0 || v == 1 || v == 2 || v == 3) motion = (int)v;
                    else if (v == 4) dwell = true;
                    else if (v == 17 || v == 18 || v == 19) plane = (int)v;
                    else if (v == 90) abs = true;
                    else if (v == 91) abs = false;
                    else if (v == 92) setG92 = true;
                }
                else if (a == 'M' && (v == 2 || v == 30)) ended = true;
                else val[a] = v;
            }
            bool xyz = val.ContainsKey('X') || val.ContainsKey('Y') || val.ContainsKey('Z');
            bool ijk = val.ContainsKey('I') || val.ContainsKey('J') || val.ContainsKey('K');
            if (motion >= 2 && ijk && val.ContainsKey('R')) { Error(9000); return; }
            if (dwell) return;

            Vector3 t = pos;
            for (int n = 0; n < 3; n++)
            {
                float v;
                if (!val.TryGetValue("XYZ"[n], out v)) continue;
                // G92 stores the offset that maps the given coordinate onto the current position.
                // For example, at X10, G92X0 gives offset 10, so a later G90X5 goes to machine
                // X15; incremental moves ignore the offset.
                if (setG92) g92[n] = pos[n] - v;
                else t[n] = abs ? v + g92[n] : pos[n] + v;
            }
            if (setG92 || !(xyz || (motion >= 2 && ijk))) return;

            var mv = new NcMove { type = motion, plane = plane, line = lineNo, start = pos, end = t };
            if (motion >= 2 && val.ContainsKey('R'))
            {
                //R 指令: 弦の中点から垂直に h ずらした点が中心 (R < 0 は 180 度を超える円弧)
                Vector3 s = ToPlane(pos, plane), e = ToPlane(t, plane);
                float dx = e.X - s.X, dy = e.Y - s.Y, r = val['R'], d = (float)Math.Sqrt(dx * dx + dy * dy);
                // The centre is the chord midpoint shifted by h·(−dy, dx), a distance of √(r² −
                // d²/4). For example, (0,0) to (10,0) with G03 R10 gives centre (5, 8.66), while a
                // chord longer than 2|R| puts the centre on the midpoint.
                float h = (float)Math.Sqrt(Math.Max(0, r * r - d * d / 4)) / d;
                if ((motion == 2) != (r < 0)) h = -h;
                mv.centre = FromPlane(new Vector3(s.X + dx / 2 - dy * h, s.Y + dy / 2 + dx * h, s.Z), plane);
            }
            else if (motion >= 2)
            {
                float v;
                // I, J and K are always offsets from the start point, whatever G90/G91 says, and a
                // missing one counts as 0.
                mv.centre = pos;
                for (int n = 0; n < 3; n++)
                    if (val.TryGetValue("IJK"[n], out v)) mv.centre[n] += v;
            }
            lock (Path) Path.Add(mv);
            // Bounds use the flattened points, so an arc bulging past its end points still fits.
            foreach (Vector3 p in mv.Points())
            {
                Form1.MaxV.x = Math.Max(Form1.MaxV.x, p.X); Form1.MinV.x = Math.Min(Form1.MinV.x, p.X);
                Form1.MaxV.y = Math.Max(Form1.MaxV.y, p.Y); Form1.MinV.y = Math.Min(Form1.MinV.y, p.Y);
                Form1.MaxV.z = Math.Max(Form1.MaxV.z, p.Z); Form1.MinV.z = Math.Min(Form1.MinV.z, p.Z);
            }
            pos = t;
        }
    }
}
