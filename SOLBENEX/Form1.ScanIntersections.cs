/*
 * Computes hatch strokes for a shape made of line and arc elements, and holds several form event
 * handlers. YScanIntersections and XScanIntersections step a horizontal or vertical scan line
 * across a bounding box, which callers get from GetMinMaxXY. On each line they collect crossings
 * from LineIntersection or VerticalLineIntersection and from ArcIntersection or
 * ArcIntersectionWithVerticalLine, then sort and merge them and pair them into ScanningLdata
 * segments. radioButtonMIN decides whether scanning starts at the low edge or the high edge. The
 * handlers relabel the direction buttons, mark button1 after a scan-mode change, and validate the
 * CAM boxes on mouse leave. Others estimate machining time and save the DXF clean option.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
using System.Windows.Forms;
using netDxf;
using Vector2 = System.Numerics.Vector2;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns horizontal strokes in scan order, one stroke per pair of crossings on each line,
        /// left to right within a line. Elements with lac 0 are treated as segments and lac 2 or 3
        /// as arcs; any other lac is ignored. The y range is inclusive. With minY 0, maxY 2 and
        /// pitch 0.5 this gives lines at 0, 0.5, 1, 1.5 and 2, as long as the float sums land
        /// exactly.
        /// </summary>
        public List<ScanningLdata> YScanIntersections(List<DXFdata> Ldxf, float minX, float maxX, float minY, float maxY, float pitch)
        {
            List<ScanningLdata> ScanningLdataList = new List<ScanningLdata>();
            // When radioButtonMIN is checked, y walks upward from minY. Otherwise the else branch
            // walks down from maxY, so the stroke order follows the chosen direction.
            if (this.radioButtonMIN.Checked)
            {
                for (float y = minY; y <= maxY; y += pitch)
                {
                    // Holds the crossings for the current y only and is rebuilt on every scan
                    // line.
                    List<Vector2> vector2s = new List<Vector2>();
                    foreach (DXFdata line in Ldxf)
                    {
                        if (line.lac == 0)
                        {
                            // Skips segments whose ends differ in Y by less than 1e-6. This also
                            // catches nearly horizontal segments that the exact y1 == y2 test in
                            // LineIntersection would let through.
                            if (Math.Abs(line.sy - line.ey) < 0.000001)
                                continue;

                            Vector2? intersection = LineIntersection(line, y);
                            if (intersection.HasValue)
                            {
                                vector2s.Add(intersection.Value);
                            }
                        }
                        else if (line.lac == 2 || line.lac == 3)
                        {
                            // An arc can add zero, one or two crossings, depending on which of the
                            // two circle points lie on the arc.
                            vector2s.AddRange(ArcIntersection(line, y));
                        }
                    }
                    // Sorting by X puts the crossings in left-to-right order, so consecutive pairs
                    // bound the filled spans.
                    vector2s.Sort((a, b) => a.X.CompareTo(b.X));
                    for (int i = 0; i < vector2s.Count - 1; i++)
                    {
                        // A segment endpoint lying on the scan line is found by both elements that
                        // share it, because LineIntersection accepts t of 0 and 1. Such
                        // near-identical points (within 1e-6 in X and Y) are merged. Stepping i
                        // back rechecks the same position against the next point, so a run of
                        // three or more collapses to one.
                        if (Math.Abs(vector2s[i].X - vector2s[i + 1].X) < 0.000001 && Math.Abs(vector2s[i].Y - vector2s[i + 1].Y) < 0.000001)
                        {
                            vector2s.RemoveAt(i + 1);
                            i--;
                        }
                    }
                    // Pairs crossings 0-1, 2-3 and so on. Sorted X values 1, 3, 6, 9 give spans 1
                    // to 3 and 6 to 9, leaving the gap from 3 to 6 unfilled. An odd crossing left
                    // over at the end is dropped.
                    for (int index = 0; index < vector2s.Count - 1; index += 2)
                    {
                        // If the two X values are equal, index is decremented, so the += 2 moves
                        // it by only one place and the next pair starts at the second point.
                        if (vector2s[index].X != vector2s[index + 1].X)
                        {
                            ScanningLdata ld = new ScanningLdata(vector2s[index].X, y, vector2s[index + 1].X, y);
                            ScanningLdataList.Add(ld);
                        }
                        else
                            index--;
                    }
                }
            }
            else
            {
                // Same steps, walking down from maxY. Here horizontal segments are rejected only
                // by the exact y1 == y2 test in LineIntersection.
                for (float y = maxY; y >= minY; y -= pitch)
                {
                    List<Vector2> vector2s = new List<Vector2>();
                    foreach (DXFdata line in Ldxf)
                    {
                        if (line.lac == 0)
                        {
                            Vector2? intersection = LineIntersection(line, y);
                            if (intersection.HasValue)
                            {
                                vector2s.Add(intersection.Value);
                            }
                        }
                        else if (line.lac == 2 || line.lac == 3)
                        {
                            vector2s.AddRange(ArcIntersection(line, y));
                        }
                    }
                    vector2s.Sort((a, b) => a.X.CompareTo(b.X));
                    for (int i = 0; i < vector2s.Count - 1; i++)
                    {
                        if (Math.Abs(vector2s[i].X - vector2s[i + 1].X) < 0.000001 && Math.Abs(vector2s[i].Y - vector2s[i + 1].Y) < 0.000001)
                        {
                            vector2s.RemoveAt(i + 1);
                            i--;
                        }
                    }
                    for (int index = 0; index < vector2s.Count - 1; index += 2)
                    {
                        if (vector2s[index].X != vector2s[index + 1].X)
                        {
                            ScanningLdata ld = new ScanningLdata(vector2s[index].X, y, vector2s[index + 1].X, y);
                            ScanningLdataList.Add(ld);
                        }
                        else
                            index--;
                    }
                }
            }
            return ScanningLdataList;
        }
        /// <summary>
        /// Finds where segment (sx,sy)-(ex,ey) crosses the horizontal line at y, by linear
        /// interpolation. t is the fraction along the segment, and a value outside 0..1 means the
        /// line misses it. For example, (0,0)-(10,10) with y 4 gives t 0.4 and x 4. Exactly
        /// horizontal segments return null.
        /// </summary>
        public Vector2? LineIntersection(DXFdata line, float y)
        {
            float x1 = line.sx, y1 = line.sy;
            float x2 = line.ex, y2 = line.ey;
            if (y1 == y2)
                return null;

            float t = (y - y1) / (y2 - y1);
            if (t < 0 || t > 1)
                return null;

            float x = x1 + t * (x2 - x1);
            return new Vector2(x, y);
        }
        /// <summary>
        /// Finds where the horizontal line y crosses the arc's full circle, at x = cx ± sqrt(r² -
        /// (y - cy)²). Each point is kept only if IsWithinArcRange accepts it. With centre (0,0), r
        /// 5 and y 3, delta is 16 and the candidates are x -4 and 4. A line farther than r from the
        /// centre returns an empty list. A tangent line (delta 0) can add the same point twice, and
        /// the callers' merge step removes the copy.
        /// </summary>
        public List<Vector2> ArcIntersection(DXFdata arc, float y)
        {
            List<Vector2> result = new List<Vector2>();

            float cx = arc.cx, cy = arc.cy, r = arc.r;
            float startAngle = arc.sa, endAngle = arc.ea;

            float dy = y - cy;
            float delta = r * r - dy * dy;

            if (delta < 0)
                return result;

            float sqrtDelta = (float)Math.Sqrt(delta);
            float x1 = cx - sqrtDelta;
            float x2 = cx + sqrtDelta;

            if (IsWithinArcRange(arc, x1, y))
                result.Add(new Vector2(x1, y));
            if (IsWithinArcRange(arc, x2, y))
                result.Add(new Vector2(x2, y));

            return result;
        }
        /// <summary>
        /// Builds a bounding box from segment endpoints plus those axis-extreme circle points that
        /// an arc actually passes through. Take an arc of radius 5 about the origin from 45 to 135
        /// degrees with lac 3. Its ends reach only y ≈ 3.54, but the 90-degree point raises maxY to
        /// 5. With an empty list the outputs stay at float.MaxValue and float.MinValue.
        /// </summary>
        public void GetMinMaxXY(List<DXFdata> LdxfOffset, out float minX, out float minY, out float maxX, out float maxY)
        {

            minX = float.MaxValue;
            minY = float.MaxValue;
            maxX = float.MinValue;
            maxY = float.MinValue;

            foreach (var pair in LdxfOffset)
            {
                minX = Math.Min(minX, pair.sx);
                minY = Math.Min(minY, pair.sy);
                maxX = Math.Max(maxX, pair.sx);
                maxY = Math.Max(maxY, pair.sy);
                minX = Math.Min(minX, pair.ex);
                minY = Math.Min(minY, pair.ey);
                maxX = Math.Max(maxX, pair.ex);
                maxY = Math.Max(maxY, pair.ey);
                // 円弧の場合、0度、90度、180度、270度の座標もチェック
                if (pair.lac == 2 || pair.lac == 3)
                {
                    float[] anglesToCheck = { 0, 90, 180, 270 };
                    foreach (float angle in anglesToCheck)
                    {
                        if (IsAngleInArc(pair.sa, pair.ea, angle, pair.lac))
                        {
                            // Computes the point on the circle at that angle. DegreeToRadian
                            // supplies the argument for Math.Cos and Math.Sin.
                            float x = pair.cx + pair.r * (float)Math.Cos(DegreeToRadian(angle));
                            float y = pair.cy + pair.r * (float)Math.Sin(DegreeToRadian(angle));
                            minX = Math.Min(minX, x);
                            maxX = Math.Max(maxX, x);
                            minY = Math.Min(minY, y);
                            maxY = Math.Max(maxY, y);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Tells whether angle lies on the arc from startAngle to endAngle, where lac 2 sweeps
        /// clockwise and lac 3 counterclockwise. Both bounds are inclusive, and any other lac gives
        /// false.
        /// </summary>
        private bool IsAngleInArc(float startAngle, float endAngle, float angle, int lac)
        {
            if (lac == 2)//0度でも判定for時計回り
            {
                // A clockwise sweep from sa down to a smaller ea stays within 0..360, so the arc
                // is [ea, sa]. Otherwise it wraps through 0 and covers [0, sa] and [ea, 360]. For
                // example, sa 30 and ea 300 cover 0 to 30 and 300 to 360, so of the four checked
                // angles only 0 is accepted.
                if (endAngle < startAngle)
                    return angle >= endAngle && angle <= startAngle;
                else
                    return (angle == 0) || ((angle <= startAngle && angle >= 0) || (angle >= endAngle && angle <= 360));
            }
            else if (lac == 3)
            {
                // Mirror case for counterclockwise arcs: a larger ea gives [sa, ea]. Otherwise the
                // arc wraps through 360 and covers [0, ea] and [sa, 360]. For example, sa 300 and
                // ea 30 accept 0 but not 90, 180 or 270.
                if (endAngle > startAngle)
                    return angle >= startAngle && angle <= endAngle;
                else
                    return (angle == 0) || ((angle <= endAngle && angle >= 0) || (angle >= startAngle && angle <= 360));
            }
            return false;
        }
        private float DegreeToRadian(float angle)
        {
            // Scales the angle by the field PIs180I. GetMinMaxXY passes the result to Math.Cos and
            // Math.Sin.
            return PIs180I * angle;
        }
        /// <summary>
        /// Runs whenever radioButtonY changes, in either direction. When it becomes checked, it
        /// relabels the direction buttons with up and down arrows and the left-right option, and
        /// disables the angle box F1tSA.
        /// </summary>
        private void radioButtonY_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonY.Checked)
            {
                radioButtonMIN.Text = "↑";
                radioButtonMAX.Text = "↓";
                radioButtonTwo.Text = "左右";
                F1tSA.Enabled = false;
            }

            // preYChecked holds the last seen state. A real change updates it and marks button1 in
            // magenta bold. The font is rebuilt from button1.Font, so repeated changes keep it
            // bold.
            if (radioButtonY.Checked != preYChecked)
            {
                preYChecked = radioButtonY.Checked;
                button1.ForeColor = Color.Magenta;
                button1.Font = new Font(button1.Font, FontStyle.Bold);
            }

        }
        /// <summary>
        /// Counterpart for radioButtonX. It sets right and left arrows and the up-down label,
        /// disables F1tSA, and marks button1 the same way through preXChecked.
        /// </summary>
        private void radioButtonX_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonX.Checked)
            {
                radioButtonMIN.Text = "→";
                radioButtonMAX.Text = "←";
                radioButtonTwo.Text = "上下";
                F1tSA.Enabled = false;
            }

            if (radioButtonX.Checked != preXChecked)
            {
                preXChecked = radioButtonX.Checked;

                button1.ForeColor = Color.Magenta;
                button1.Font = new Font(button1.Font, FontStyle.Bold);
            }

        }
        /// <summary>
        /// Counterpart for radioButtonA, the angled mode. Of the three handlers it is the only one
        /// that enables F1tSA, whose value ScanStrokes uses as the scan angle.
        /// </summary>
        private void radioButtonA_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonA.Checked)
            {
                radioButtonMIN.Text = "正←";
                radioButtonMAX.Text = "負←";
                radioButtonTwo.Text = "往復";
                F1tSA.Enabled = true;
            }

            if (radioButtonA.Checked != preAChecked)
            {
                preAChecked = radioButtonA.Checked;
                button1.ForeColor = Color.Magenta;

                button1.Font = new Font(button1.Font, System.Drawing.FontStyle.Bold);
            }

        }

        /// <summary>
        /// Revalidates the B-side CAM boxes when the mouse leaves textBoxCAM_LB. Each box is first
        /// reset to the window colour, then evaluated with EvaluateExpression, reformatted, parsed
        /// and corrected. An exception in any step turns that box orange-red, and the remaining
        /// boxes are still processed.
        /// </summary>
        private void textBoxCAM_LB_MouseLeave(object sender, EventArgs e)
        {
            textBoxCAM_LB.BackColor = SystemColors.Window;
            textBoxCAM_FB.BackColor = SystemColors.Window;
            textBoxCAM_DwB.BackColor = SystemColors.Window;
            textBoxCAM_PsB.BackColor = SystemColors.Window;
            F1tSXYB.BackColor = SystemColors.Window;
            F1tOfsetB.BackColor = SystemColors.Window;
            F1tNextToleranceB.BackColor = SystemColors.Window;

            try
            {
                // The {0:0} format leaves no decimals, so int.Parse can read the result. Values
                // below 2 are replaced by 900.
                textBoxCAM_LB.Text = string.Format("{0:0}", EvaluateExpression(textBoxCAM_LB.Text));
                int TE1 = int.Parse(textBoxCAM_LB.Text);
                if (TE1 < 2)
                    textBoxCAM_LB.Text = "900";
            }
            catch
            {
                textBoxCAM_LB.BackColor = Color.OrangeRed;
            }

            try
            {
                // Feed keeps up to three decimals; zero or a negative value becomes 300.
                textBoxCAM_FB.Text = string.Format("{0:0.###}", EvaluateExpression(textBoxCAM_FB.Text));
                float TE1 = float.Parse(textBoxCAM_FB.Text);
                if (TE1 <= 0)
                    textBoxCAM_FB.Text = "300";
            }
            catch
            {
                textBoxCAM_FB.BackColor = Color.OrangeRed;
            }

            try
            {
                // A dwell of zero or less is written as 0, so a negative entry turns into 0.
                textBoxCAM_DwB.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxCAM_DwB.Text));
                float TE1 = float.Parse(textBoxCAM_DwB.Text);
                if (TE1 <= 0)
                    textBoxCAM_DwB.Text = "0";
            }
            catch
            {
                textBoxCAM_DwB.BackColor = Color.OrangeRed;
            }

            try
            {
                // Pass count: zero or a negative value becomes 1.
                textBoxCAM_PsB.Text = string.Format("{0:0}", EvaluateExpression(textBoxCAM_PsB.Text));
                int TE1 = int.Parse(textBoxCAM_PsB.Text);
                if (TE1 <= 0)
                    textBoxCAM_PsB.Text = "1";
            }
            catch
            {
                textBoxCAM_PsB.BackColor = Color.OrangeRed;
            }

            try
            {
                // Scan pitch, which Scanning3 uses as the line spacing. Zero or less becomes 1.0.
                F1tSXYB.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tSXYB.Text));
                float TE1 = float.Parse(F1tSXYB.Text);
                if (TE1 <= 0)
                    F1tSXYB.Text = "1.0";
            }
            catch
            {
                F1tSXYB.BackColor = Color.OrangeRed;
            }

            try
            {
                // The offset has no range rule, so any number, negative ones included, is kept.
                // Only parse failures are flagged.
                F1tOfsetB.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tOfsetB.Text));
                float TE1 = float.Parse(F1tOfsetB.Text);
            }
            catch (Exception)
            {
                F1tOfsetB.BackColor = Color.OrangeRed;
            }

            try
            {
                // A next-point tolerance of zero or less becomes 1.0.
                F1tNextToleranceB.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tNextToleranceB.Text));
                float TE1 = float.Parse(F1tNextToleranceB.Text);
                if (TE1 <= 0)
                    F1tNextToleranceB.Text = "1.0";
            }
            catch
            {
                F1tNextToleranceB.BackColor = Color.OrangeRed;
            }
        }

        /// <summary>
        /// A-side counterpart for textBoxCAM_LA, textBoxCAM_FA, textBoxCAM_PsA and textBoxCAM_DwA,
        /// with feed defaulting to 100. F1tOfsetA is not reset at the start; it returns to the
        /// window colour only after it evaluates successfully.
        /// </summary>
        private void textBoxCAM_FA_MouseLeave(object sender, EventArgs e)
        {
            textBoxCAM_LA.BackColor = SystemColors.Window;
            textBoxCAM_FA.BackColor = SystemColors.Window;
            textBoxCAM_PsA.BackColor = SystemColors.Window;
            textBoxCAM_DwA.BackColor = SystemColors.Window;

            try
            {
                textBoxCAM_LA.Text = string.Format("{0:0}", EvaluateExpression(textBoxCAM_LA.Text));
                int TE1 = int.Parse(textBoxCAM_LA.Text);
                if (TE1 < 2)
                    textBoxCAM_LA.Text = "900";
            }
            catch
            {
                textBoxCAM_LA.BackColor = Color.OrangeRed;
            }

            try
            {
                textBoxCAM_FA.Text = string.Format("{0:0.###}", EvaluateExpression(textBoxCAM_FA.Text));
                float TE1 = float.Parse(textBoxCAM_FA.Text);
                if (TE1 <= 0)
                    textBoxCAM_FA.Text = "100";
            }
            catch
            {
                textBoxCAM_FA.BackColor = Color.OrangeRed;
            }

            try
            {
                textBoxCAM_PsA.Text = string.Format("{0:0}", EvaluateExpression(textBoxCAM_PsA.Text));
                int TE1 = int.Parse(textBoxCAM_PsA.Text);
                if (TE1 <= 0)
                    textBoxCAM_PsA.Text = "1";
            }
            catch
            {
                textBoxCAM_PsA.BackColor = Color.OrangeRed;
            }

            try
            {
                textBoxCAM_DwA.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxCAM_DwA.Text));
                float TE1 = float.Parse(textBoxCAM_DwA.Text);
                // Both a negative and a zero dwell end up written as 0.
                if (TE1 < 0)
                    textBoxCAM_DwA.Text = "0";
                else if (TE1 == 0)
                    textBoxCAM_DwA.Text = "0";
            }
            catch
            {
                textBoxCAM_DwA.BackColor = Color.OrangeRed;
            }

            try
            {
                // Only this offset is also stored in the D_F1tOfset setting, and only after it
                // evaluates successfully.
                F1tOfsetA.Text = (string.Format("{0:0.0##}", EvaluateExpression(F1tOfsetA.Text)));
                SOLBENEX.Properties.Settings.Default.D_F1tOfset = F1tOfsetA.Text;
                F1tOfsetA.BackColor = SystemColors.Window;
            }
            catch (Exception)
            {
                F1tOfsetA.BackColor = Color.OrangeRed;
            }

        }

        /// <summary>
        /// Estimates machining time as the path length from CalculateNcDistance divided by the feed
        /// in mm/min. For example, 1500 mm at 300 mm/min shows about 5.0 minutes.
        /// </summary>
        private void buttonNcDistance_Click(object sender, EventArgs e)
        {


            float TNcD = CalculateNcDistance(textBox1.Text);
            float TNcF;
            try
            {
                TNcF = float.Parse(textBoxNcDistanceF.Text);
                // A parsed feed of zero or less shows a message and falls back to 100. Unparsable
                // text falls back to 100 silently. Either way the box is rewritten, so the
                // division below never uses zero.
                if (TNcF <= 0.0f)
                {
                    System.Windows.Forms.MessageBox.Show("送り　は　0　を超えて下さい");
                    TNcF = 100.0f;
                    textBoxNcDistanceF.Text = "100";
                }
            }
            catch
            {
                TNcF = 100.0f;
                textBoxNcDistanceF.Text = "100";
            }
            labelTotalD.Text = "加工時間：約 " + (TNcD / TNcF).ToString("0.0") + " [分] ( " + TNcD.ToString("0.0") + "[mm] / " + TNcF.ToString("0.###") + "[mm/min] )";


        }
        /// <summary>
        /// Saves the checkbox into D_checkBoxDxfClean, which ScanningDxfData reads to decide
        /// whether to run CleanDxfGeometry.
        /// </summary>
        private void checkBoxDxfClean_CheckedChanged(object sender, EventArgs e)
        {
            SOLBENEX.Properties.Settings.Default.D_checkBoxDxfClean = checkBoxDxfClean.Checked;
        }

        /// <summary>
        /// Column version of YScanIntersections. Vertical scan lines run at x from minX to maxX, or
        /// back from maxX, and crossings are sorted by Y and paired bottom to top into vertical
        /// strokes.
        /// </summary>
        public List<ScanningLdata> XScanIntersections(List<DXFdata> dxfDataList, float minX, float maxX, float minY, float maxY, float pitch)
        {
            List<ScanningLdata> ScanningLdataList = new List<ScanningLdata>();
            if (this.radioButtonMIN.Checked)
            {
                for (float x = minX; x <= maxX; x += pitch)
                {
                    List<Vector2> intervalPoints = new List<Vector2>();
                    foreach (DXFdata line in dxfDataList)
                    {
                        if (line.lac == 0)
                        {
                            // Skips segments whose ends differ in X by less than 1e-6, since they
                            // run along the vertical scan line.
                            if (Math.Abs(line.sx - line.ex) < 0.000001)
                                continue;

                            Vector2? intersection = VerticalLineIntersection(line, x);
                            if (intersection.HasValue)
                            {
                                intervalPoints.Add(intersection.Value);
                            }
                        }
                        else if (line.lac == 2 || line.lac == 3)
                        {
                            intervalPoints.AddRange(ArcIntersectionWithVerticalLine(line, x));
                        }
                    }
                    // All crossings on one vertical line share X, so sorting by Y orders them
                    // along the line.
                    intervalPoints.Sort((a, b) => a.Y.CompareTo(b.Y));
                    for (int i = 0; i < intervalPoints.Count - 1; i++)
                    {
                        if (Math.Abs(intervalPoints[i].X - intervalPoints[i + 1].X) < 0.000001 && Math.Abs(intervalPoints[i].Y - intervalPoints[i + 1].Y) < 0.000001)
                        {
                            intervalPoints.RemoveAt(i + 1);
                            i--;
                        }
                    }
                    // Pairs crossings 0-1, 2-3 and so on. If a pair has equal Y, index steps back
                    // so the pairing shifts by one point.
                    for (int index = 0; index < intervalPoints.Count - 1; index += 2)
                    {
                        if (intervalPoints[index].Y != intervalPoints[index + 1].Y)
                        {
                            ScanningLdata ld = new ScanningLdata(x, intervalPoints[index].Y, x, intervalPoints[index + 1].Y);
                            ScanningLdataList.Add(ld);
                        }
                        else
                            index--;
                    }
                }
            }
            else
            {
                for (float x = maxX; x >= minX; x -= pitch)
                {
                    List<Vector2> intervalPoints = new List<Vector2>();
                    foreach (DXFdata line in dxfDataList)
                    {
                        if (line.lac == 0)
                        {
                            Vector2? intersection = VerticalLineIntersection(line, x);
                            if (intersection.HasValue)
                            {
                                intervalPoints.Add(intersection.Value);
                            }
                        }
                        else if (line.lac == 2 || line.lac == 3)
                        {
                            intervalPoints.AddRange(ArcIntersectionWithVerticalLine(line, x));
                        }
                    }
                    intervalPoints.Sort((a, b) => a.Y.CompareTo(b.Y));
                    for (int i = 0; i < intervalPoints.Count - 1; i++)
                    {
                        if (Math.Abs(intervalPoints[i].X - intervalPoints[i + 1].X) < 0.000001 && Math.Abs(intervalPoints[i].Y - intervalPoints[i + 1].Y) < 0.000001)
                        {
                            intervalPoints.RemoveAt(i + 1);
                            i--;
                        }
                    }
                    for (int index = 0; index < intervalPoints.Count - 1; index += 2)
                    {
                        if (intervalPoints[index].Y != intervalPoints[index + 1].Y)
                        {
                            ScanningLdata ld = new ScanningLdata(x, intervalPoints[index].Y, x, intervalPoints[index + 1].Y);
                            ScanningLdataList.Add(ld);
                        }
                        else
                            index--;
                    }
                }
            }
            return ScanningLdataList;

        }
        /// <summary>
        /// Finds where the segment crosses the vertical line at x, using t = (x - x1)/(x2 - x1),
        /// which must lie in 0..1. For example, (0,0)-(10,5) with x 4 gives t 0.4 and y 2. Exactly
        /// vertical segments return null.
        /// </summary>
        public Vector2? VerticalLineIntersection(DXFdata line, float x)
        {
            float x1 = line.sx, y1 = line.sy;
            float x2 = line.ex, y2 = line.ey;
            if (x1 == x2)
                return null;

            float t = (x - x1) / (x2 - x1);
            if (t < 0 || t > 1)
                return null;

            float y = y1 + t * (y2 - y1);
            return new Vector2(x, y);
        }

        /// <summary>
        /// Finds where the vertical line x crosses the arc's circle, at y = cy ± sqrt(r² - (x -
        /// cx)²). Each point is kept only if IsWithinArcRange accepts it. A line farther than r
        /// from the centre gives an empty list.
        /// </summary>
        public List<Vector2> ArcIntersectionWithVerticalLine(DXFdata arc, float x)
        {
            List<Vector2> result = new List<Vector2>();

            float cx = arc.cx, cy = arc.cy, r = arc.r;
            float startAngle = arc.sa, endAngle = arc.ea;

            float dx = x - cx;
            float delta = r * r - dx * dx;

            if (delta < 0)
                return result;

            float sqrtDelta = (float)Math.Sqrt(delta);
            float y1 = cy - sqrtDelta;
            float y2 = cy + sqrtDelta;

            if (IsWithinArcRange(arc, x, y1))
                result.Add(new Vector2(x, y1));
            if (IsWithinArcRange(arc, x, y2))
                result.Add(new Vector2(x, y2));

            return result;
        }
    }
}
