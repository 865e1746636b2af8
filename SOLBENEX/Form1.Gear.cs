/*
 * Builds a spur gear outline as a netDxf document and keeps the input fields checked. MakeGear
 * reads the gear text boxes and derives the pitch, base, tip and root radii. It then draws every
 * tooth from an involute point list made by CreateInvolutePoints and turned by RotatePoint, and
 * rotates the finished entities when the start angle is not zero. The result stays in dxfAText,
 * which buttonOLsG_Click saves and buttonOLeG_Click replaces with an empty document. TxtLeave4 and
 * the other MouseLeave handlers evaluate and format the fields, write most of them to the
 * application settings and refresh the size labels. Static helpers find line-line, line-circle and
 * circle-circle intersections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Diagnostics;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Input;
using System.Linq;
using Vector3 = netDxf.Vector3;
using Vector2 = netDxf.Vector2;
using Vector4 = OpenTK.Vector4;
using Matrix4 = OpenTK.Matrix4;
using OpenTK.Graphics.OpenGL;
using Timer = System.Windows.Forms.Timer;
using netDxf;
using System.Drawing.Text;
using System.Drawing;
using System.Numerics;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using netDxf.Entities;
using System.Drawing.Design;
using System.Security.Policy;


namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The document shared by every method here: MakeGear replaces it with a new one each run,
        /// buttonOLsG_Click saves it, and buttonOLeG_Click swaps it for an empty one when it holds
        /// lines, arcs or circles.
        /// </summary>
        private DxfDocument dxfAText;

        public void MakeGear()
        {
            //--------------------------------------------------------------------
            double m = float.Parse(textBoxGm.Text);                              //歯車モジュール
            int z = int.Parse(textBoxGz.Text);                                       //歯数
            // The check box picks the pressure angle: checked gives 20°, unchecked gives 14.5°.
            // The same check box later picks the dedendum coefficient and the tooth thickness
            // factor, so all three always change together.
            double pressureAngleDeg = 20;if (!checkBoxGA.Checked) pressureAngleDeg = 14.5;
            double pressureAngleRad = pressureAngleDeg * Math.PI / 180;              //圧力角（並歯車＝２０°）
            double shift = float.Parse(textBoxGx.Text);                          //転位係数
            float sx = float.Parse(textBoxGSX.Text);                                 //ギヤ軸補正
            float sy = float.Parse(textBoxGSY.Text);                                 //ギヤ軸補正
            float tipAllowance = float.Parse(textBoxTipA.Text);                        //固定値
            float rootAllowance = float.Parse(textBoxRootA.Text);                       //固定値
            double HeadC = float.Parse(textBoxChaTip.Text);                      //固定値
            double RootC = float.Parse(textBoxChaRoot.Text);                     //固定値
            float add_gsdD = float.Parse(textBoxGSD.Text);                       //ギヤ軸直径
            float cDD = float.Parse(textBoxGCD.Text);                            //工具センター孔直径
            //-------------------------------------------------------------------


            //基本値 ----------------------
            double pitchRadius = m * z / 2.0;            // ピッチ円半径
            // Example: m=2 and z=20 give pitchRadius=20. At 20° the base radius is 20·cos20° ≈ 18.794. The
            // involute starts on this circle.
            double baseRadius = pitchRadius * Math.Cos(pressureAngleRad);
            // The radii match the labels in TxtLeave4 halved. With m=2, z=20, shift=0 and tipAllowance=0
            // the tip radius is 22. With rootAllowance=0 the root radius below is 20−2.5=17.5, or
            // 20−2.314=17.686 when the 1.157 coefficient is used.
            double tipRadius = pitchRadius + (m * (1.0 + shift)) + 0.5f * tipAllowance;
            double rootRadius = pitchRadius - (m * (1.25 - shift)) + 0.5f * rootAllowance;
            if (!checkBoxGA.Checked)
                rootRadius = pitchRadius - (m * (1.157f - shift)) + 0.5f * rootAllowance;
            // The angular pitch of one tooth. Example: z=20 gives 0.31416 rad (18°).
            double toothAngle = (2 * Math.PI) / z;
            // A factor that sets what fraction of the angular pitch the tooth base takes. Example:
            // z=20 at 20° gives 0.00475·20+0.5=0.595, so halfToothThick = 0.31416·0.595/2 ≈ 0.0935
            // rad (about 5.4°). At 14.5° the factor is 0.534.
            double toothThickFactor = 0.00475f * z + 0.5f; if (!checkBoxGA.Checked) toothThickFactor = 0.0017f * z + 0.5f;
            double halfToothThick = toothAngle * toothThickFactor / 2.0;
            // CreateInvolutePoints divides by this count, so it must be positive. TxtLeave4 resets
            // a value of zero or less to 10, but this line parses the box as it stands.
            int segments = int.Parse(textBoxSeg.Text);
            float firDeg = float.Parse(textBoxFirDeg.Text);
            //---------------------------
            // DXFドキュメント作成（歯車JAISE平歯車-歯形）
            dxfAText = new DxfDocument();
            // The centre marker is switched by a stored setting rather than by a control read
            // here. It draws a small circle of radius 1 at the origin, a radius line to (0.5·cDD,
            // 0), and two half arcs of diameter cDD. The arcs keep their start and end angles in
            // degrees so the rotation block can shift them.
            var drawCentreMark = SOLBENEX.Properties.Settings.Default.D_checkBoxGC;
            if (drawCentreMark)
            {
                // 1) 中心点
                netDxf.Vector2 p1 = new netDxf.Vector2(0,0);
                dxfAText.Entities.Add(new netDxf.Entities.Circle(p1,1));

                // 2) 直線: 原点から (0.5 * cDD) へ
                netDxf.Vector2 p2 = new netDxf.Vector2(0.5 * cDD,0);
                dxfAText.Entities.Add(new netDxf.Entities.Line(p1,p2));
                // 3) 上半円: (0.5banc,0) → (0, banc , 0) → (-0.5banc,0)
                dxfAText.Entities.Add(new netDxf.Entities.Arc(p1, 0.5f * cDD, 0, 180));
                // 4) 下半円: (0.5banc,0)→(0,-banc,0)→(-0.5banc,0)
                dxfAText.Entities.Add(new netDxf.Entities.Arc(p1, 0.5f * cDD, 180, 360));

            }
            // The shaft marker is likewise switched by a stored setting. It is a circle of radius
            // 1 at (sx, sy) with a line to (tipRadius, 0), which is the same tip point p0 that the
            // loop computes for tooth 0.
            var drawShaftMark = SOLBENEX.Properties.Settings.Default.D_checkBoxGS;
            if (drawShaftMark)
            {
                // The marker point is turned by −firDeg here, while the block after the tooth loop
                // hands +firDeg to RotationZ for all entities. The two rotations carry opposite
                // signs.
                if (firDeg != 0)
                {
                    float cosA = (float)Math.Cos((-1) * firDeg * (float)Math.PI / 180f);
                    float sinA = (float)Math.Sin((-1) * firDeg * (float)Math.PI / 180f);
                    float x0 = sx * cosA - sy * sinA;
                    float y0 = sx * sinA + sy * cosA;
                    sx = x0; sy = y0;
                }
                // 5) 直線: 軸補正点から歯先円半径の点へ
                netDxf.Vector2 p1 = new netDxf.Vector2(sx, sy);
                netDxf.Vector2 p2 = new netDxf.Vector2(tipRadius , 0);
                dxfAText.Entities.Add(new netDxf.Entities.Line(p1, p2));

                netDxf.Vector3 vector3 = new netDxf.Vector3((double)sx, (double)sy, 0.0);
                dxfAText.Entities.Add(new netDxf.Entities.Circle(vector3, 1));


            }

            // 歯を一周分回しながら描画
            for (int i = 0; i < z; i++)
            {
                //△(1)最初の歯幅の半分だけ回転して配置、そのと一番 i=0 の歯をオフセットさせれば歯車の中心に歯がくる
                double angle = i * toothAngle;

                // ピッチ円直径からインボリュート生成
                var involutePoints = CreateInvolutePoints(
                    baseRadius, tipRadius, rootRadius + RootC, segments
                );

                //インボリュート鏡像線をコピー（下半分線）
                var involuteMirrow = new List<Vector2>(involutePoints);

                //△(2)歯の近接線２点を追加する
                Vector2 p1 = new Vector2(0, 0);
                // Before rotation the first involute point lies at (baseRadius, 0) whenever the
                // start radius is inside the base circle, because t starts at 0. Its unit
                // direction is then (1, 0) and p lands on the root circle on the X axis.
                Vector2 p2 = involutePoints[0];
                Vector2 dir = p2 - p1; dir /= dir.Modulus(); // 正規化
                Vector2 p = p1 + dir * rootRadius; // 円の界面
                p = p + new Vector2(RootC, 0 );          // ちょっと外側へ移動
                // Two points go in front of the involute. The list becomes [root+(0,−RootC),
                // root+(RootC,0), involute…]. Example: rootRadius 17.5 and RootC 0.2 give
                // (17.5,−0.2), (17.7,0), (18.794,0). The offsets are added in the unrotated frame,
                // so they turn with the tooth.
                involutePoints.Insert(0, p);           // 界面線
                p = p + new Vector2(-RootC, -RootC);       // △を造る為に外側へ移動
                involutePoints.Insert(0, p);           // 頂点へ線

                Vector2 pp1 = new Vector2(0, 0);
                // The mirror list gets the same two root points. Both lists must have equal length
                // because the rotation loop indexes them with the same n.
                Vector2 pp2 = involuteMirrow[0];
                Vector2 dirr = pp2 - pp1; dirr /= dirr.Modulus(); // 正規化
                Vector2 pp = pp1 + dirr * rootRadius; // 円の界面
                pp = pp + new Vector2(RootC, 0);          // ちょっと外側へ移動
                involuteMirrow.Insert(0, pp);           // 界面線
                pp = pp + new Vector2(-RootC, -RootC);       // △を造る為に外側へ移動
                involuteMirrow.Insert(0, pp);           // 頂点へ線

                //インボリュート部と鏡像部の線を２点づつずらして、接線で結ぶ
                for (int n = 0; n < involutePoints.Count; n++)
                {
                    // 回転適用
                    involutePoints[n] = RotatePoint(involutePoints[n], angle - halfToothThick);
                    // Y軸対称（mirrorY単体ではなく X反転でもOK）
                    involuteMirrow[n] = new Vector2(involuteMirrow[n].X, -involuteMirrow[n].Y);
                    // The main flank turns to angle−halfToothThick and the Y‑flipped copy turns to
                    // angle+halfToothThick. An involute with t>0 bends toward +Y, so the two
                    // flanks lean toward each other and the tooth is centred on angle.
                    involuteMirrow[n] = RotatePoint(involuteMirrow[n], angle + halfToothThick);
                }

              
                //２点つづずらしでインボリュート曲線にする
                for (int j = 0; j < involutePoints.Count - 2; j++)
                {
                    // Segments are drawn only up to index Count−2. The last involute segment is
                    // left out because the tip chamfer lines below replace it.
                    dxfAText.Entities.Add(new netDxf.Entities.Line(involutePoints[j], involutePoints[j + 1]));
                    dxfAText.Entities.Add(new netDxf.Entities.Line(involuteMirrow[j], involuteMirrow[j + 1]));
                }

                //歯先の端点
                var flA = involutePoints[involutePoints.Count - 1];
                // For each flank the tip corner is cut. p1a steps back HeadC from the tip point
                // along the last involute segment. p2a steps HeadC from the tip point square to
                // the tooth axis, toward the tooth centre. Lines then run from the last kept point
                // to p1a, to p2a, and to p0 on the tip circle at the tooth centre. With HeadC = 0,
                // p1a and p2a both equal the tip point, so the middle line has zero length.
                var flB = involuteMirrow[involuteMirrow.Count - 1];

                //歯先を橋渡しする固定線
                Vector2 p0 = RotatePoint(new Vector2(tipRadius, 0), angle);
                // This is the unit vector at angle+90°. For the main flank, which sits on the
                // lower-angle side, it points toward the tooth centre line. The mirror flank uses
                // angle−90° for the same reason.
                Vector2 pAdir = new Vector2(Math.Cos(angle + Math.PI / 2), Math.Sin(angle + Math.PI / 2));
                Vector2 pAdirP = flA - involutePoints[involutePoints.Count - 2];
                pAdirP = pAdirP / pAdirP.Modulus();
                Vector2 p1a = flA - pAdirP * HeadC;
                Vector2 p2a = flA + pAdir * HeadC;
                dxfAText.Entities.Add(new netDxf.Entities.Line(involutePoints[involutePoints.Count - 2], p1a));
                dxfAText.Entities.Add(new netDxf.Entities.Line(p1a, p2a));
                dxfAText.Entities.Add(new netDxf.Entities.Line(p2a, p0));
                //変動線(歯先～定点を結ぶ直線
                Vector2 pBdir = new Vector2(Math.Cos(angle - Math.PI / 2), Math.Sin(angle - Math.PI / 2));
                // This is the same chamfer construction as above, built on the mirror flank and
                // meeting the same p0, so each tooth tip closes into one outline.
                Vector2 pBdirP = flB - involuteMirrow[involuteMirrow.Count - 2];
                pBdirP = pBdirP / pBdirP.Modulus();
                Vector2 p1b = flB - pBdirP * HeadC;
                Vector2 p2b = flB + pBdir * HeadC;
                dxfAText.Entities.Add(new netDxf.Entities.Line(involuteMirrow[involuteMirrow.Count - 2], p1b));
                dxfAText.Entities.Add(new netDxf.Entities.Line(p1b, p2b));
                dxfAText.Entities.Add(new netDxf.Entities.Line(p2b, p0));
                //合流部
                double toothDeg1 = 360.0 / z;
                // This is the same pitch as toothAngle, worked out again from degrees. Rotating a
                // point by it moves that point onto the matching point of the next tooth.
                double toothRad1 = toothDeg1 * Math.PI / 180.0;
                // Index 0 of each list is the outermost root point after rotation. The mirror one
                // belongs to the higher-angle side of this tooth.
                var rootPointA = involuteMirrow[0];
                var rootPointB = involutePoints[0];
                double cosA = Math.Cos(toothRad1);
                double sinA = Math.Sin(toothRad1);
                // Rotating this tooth's first main-flank point by one pitch gives exactly the
                // first main-flank point of tooth i+1. For the last tooth, z pitches make a full
                // turn, so the point wraps to tooth 0 and the ring closes.
                var rootPointC = new Vector2(rootPointB.X * cosA - rootPointB.Y * sinA, rootPointB.X * sinA + rootPointB.Y * cosA);
                // This root line joins one tooth's outline to the next. Each gap between teeth
                // gets exactly one.
                dxfAText.Entities.Add(new netDxf.Entities.Line(rootPointA, rootPointC));


            }//歯車を一周分線引き終了


            // The start angle rotates every line, arc and circle about the origin after all teeth
            // are drawn. TxtLeave4 keeps this field in the range 0 to below 360.
            if (firDeg != 0)
            {
                double firRad = firDeg * Math.PI / 180.0;
                // firRad holds radians. RotationZ gets radians here, while the arc
                // angles below are shifted by the same value converted back, which is firDeg in
                // degrees.
                netDxf.Matrix3 m3 = netDxf.Matrix3.RotationZ(firRad);
                var cen = new Vector3(0,0,0);
                // Each end point passes through RotatePointAbout together with the matrix and the origin, and
                // the result is written back onto the entity.
                foreach (var ln in dxfAText.Entities.Lines)
                {
                    ln.StartPoint = RotatePointAbout(ln.StartPoint, m3, cen);
                    ln.EndPoint = RotatePointAbout(ln.EndPoint, m3, cen);
                }//for

                foreach (var ar in dxfAText.Entities.Arcs)
                {
                    // 中心点を回転
                    ar.Center = RotatePointAbout(ar.Center, m3, cen);

                    // 角度を DXF 単位（度）で更新
                    ar.StartAngle += firRad * 180.0 / Math.PI;
                    // DXF arcs keep their angles in degrees. Adding firDeg to both ends turns the
                    // arc while keeping its sweep, and the sum may go past 360.
                    ar.EndAngle += firRad * 180.0 / Math.PI;
                }//foRearc

                // A circle has no angle, so only its centre is moved.
                foreach (var ar in dxfAText.Entities.Circles)
                {
                    // 中心点を回転
                    ar.Center = RotatePointAbout(ar.Center, m3, cen);
                }//foRearc
            }


        }//gear-jaise





        // === インボリュート点群生成 ===
        // 基礎円半径, 終端半径（歯先）, 開始半径（歯底側）
        private List<Vector2> CreateInvolutePoints(double baseRadius, double endRadius, double rootRadius, int segments)
        {
            // Samples the involute of the base circle between two radii in segments equal steps of
            // the roll parameter t, which gives segments+1 points. A point at parameter t lies at
            // radius baseRadius·√(1+t²), so t = √(r²/rb²−1) picks the point on radius r. Example:
            // rb 18.794 and tip 22 give an end t of about 0.6085.
            var points = new List<Vector2>();

            // 開始角・終了角（ラジアン）
            double startThetaTan = Math.Sqrt(
                Math.Max(
                    0,
                    (rootRadius * rootRadius) / (baseRadius * baseRadius) - 1.0
                )
            );
            // A start radius inside the base circle is clamped to t=0 by the Max above, so the
            // curve begins on the base circle. The end radius has no clamp, so a tip radius
            // smaller than the base radius gives NaN points.
            double endThetaTan = Math.Sqrt((endRadius * endRadius) / (baseRadius * baseRadius) - 1.0);

            for (int i = 0; i <= segments; i++)
            {
                double t = startThetaTan + (endThetaTan - startThetaTan) * i / segments;
                // x = rb(cos t + t·sin t) and y = rb(sin t − t·cos t). At t=0 this gives (rb, 0).
                // For small t, y grows like t³/3, so the curve bends toward +Y.
                double x = baseRadius * (Math.Cos(t) + t * Math.Sin(t));
                double y = baseRadius * (Math.Sin(t) - t * Math.Cos(t));
                points.Add(new Vector2(x, y));
            }

            return points;
        }

        /// <summary>
        /// Leaving the module box re-checks every gear field, not only the module.
        /// </summary>
        private void textBoxGm_MouseLeave(object sender, EventArgs e)
        {
            TxtLeave4();
        }
        /// <summary>
        /// Each gear field goes through the same steps. The text is evaluated with
        /// EvaluateExpression and formatted again, then written to the setting. The colour is
        /// cleared and the text is parsed. A value out of range turns the box OrangeRed and puts
        /// back a default text. An exception also turns the box OrangeRed, and the matching g_
        /// value keeps its starting default, so the labels at the end are still worked out.
        /// </summary>
        private void TxtLeave4()
        {
            // These starting values are what the size labels use for any field whose evaluation or
            // parse throws.
            float g_module = 2.0f, g_GST = 0.0f, g_TipAllowance = 0.0f, g_RootAllowance = 0.0f, g_TipCha = 0.10f, g_RootCha = 0.20f, g_GSX = 45.0f, g_GSY = 0.0f, g_centerFirDeg = 0.0f, g_GSD = 3.0f, g_GCD = 10.0f;
            int g_DtN = 20, g_segments = 10;

            //------------------------

            try
            {
                // The "0.0##" format keeps at least one decimal and at most three. For example, 2
                // is shown as "2.0" and 1.23456 as "1.235".
                textBoxGm.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxGm.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxGm = textBoxGm.Text;
                textBoxGm.BackColor = SystemColors.Window;
                g_module = float.Parse(textBoxGm.Text);
                // A module of zero or less is rejected. The text becomes "2.0", but g_module keeps
                // the rejected number for the labels below.
                if (g_module <= 0) { textBoxGm.BackColor = Color.OrangeRed; textBoxGm.Text = "2.0"; }

            }
            catch (Exception) { textBoxGm.BackColor = Color.OrangeRed; }
            //----
            try
            {
                // The "{0:0}" format rounds to a whole number, so int.Parse then succeeds on
                // inputs such as 19.6, which becomes 20.
                textBoxGz.Text = string.Format("{0:0}", EvaluateExpression(textBoxGz.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxGz = textBoxGz.Text;
                textBoxGz.BackColor = SystemColors.Window;
                g_DtN = int.Parse(textBoxGz.Text);
                if (g_DtN <= 0) { textBoxGz.BackColor = Color.OrangeRed; textBoxGz.Text = "20"; }
            }
            catch (Exception) { textBoxGz.BackColor = Color.OrangeRed; }
            //----
            try
            {
                textBoxSeg.Text = string.Format("{0:0}", EvaluateExpression(textBoxSeg.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxSeg = textBoxSeg.Text;
                textBoxSeg.BackColor = SystemColors.Window;
                g_segments = int.Parse(textBoxSeg.Text);
                if (g_segments <= 0) { textBoxSeg.BackColor = Color.OrangeRed; textBoxSeg.Text = "10"; }
            }
            catch (Exception) { textBoxSeg.BackColor = Color.OrangeRed; }
            //-------
            try
            {
                // The start angle must lie in [0, 360). Values outside that range reset the text
                // to "0".
                textBoxFirDeg.Text = string.Format("{0:0.###}", EvaluateExpression(textBoxFirDeg.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxFirDeg = textBoxFirDeg.Text;
                textBoxFirDeg.BackColor = SystemColors.Window;
                g_centerFirDeg = float.Parse(textBoxFirDeg.Text);
                // An angle of exactly 360 is rejected rather than wrapped, so 360 becomes 0 by
                // reset and not by arithmetic.
                if (g_centerFirDeg < 0 || g_centerFirDeg >= 360) { textBoxFirDeg.BackColor = Color.OrangeRed; textBoxFirDeg.Text = "0"; }
            }
            catch (Exception) { textBoxFirDeg.BackColor = Color.OrangeRed; }
            //----

            //-------
            try
            {
                // The profile shift has no range check, so negative shift values are accepted.
                textBoxGx.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxGx.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxGx = textBoxGx.Text;
                textBoxGx.BackColor = SystemColors.Window;
                g_GST = float.Parse(textBoxGx.Text);
            }
            catch (Exception) { textBoxGx.BackColor = Color.OrangeRed; }
            //----
            try
            {
                textBoxTipA.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxTipA.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxTipA = textBoxTipA.Text;
                textBoxTipA.BackColor = SystemColors.Window;
                g_TipAllowance = float.Parse(textBoxTipA.Text);
            }
            catch (Exception) { textBoxTipA.BackColor = Color.OrangeRed; }
            //----
            try
            {
                textBoxRootA.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxRootA.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxRootA = textBoxRootA.Text;
                textBoxRootA.BackColor = SystemColors.Window;
                g_RootAllowance = float.Parse(textBoxRootA.Text);
            }
            catch (Exception) { textBoxRootA.BackColor = Color.OrangeRed; }
            //----
            try
            {
                textBoxChaTip.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxChaTip.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxChaTip = textBoxChaTip.Text;
                textBoxChaTip.BackColor = SystemColors.Window;
                g_TipCha = float.Parse(textBoxChaTip.Text);
                // Chamfer sizes may be zero but not negative. A negative value resets the text to
                // 0.1 for the tip or 0.2 for the root.
                if (g_TipCha < 0) { textBoxChaTip.BackColor = Color.OrangeRed; textBoxChaTip.Text = "0.1"; }
            }
            catch (Exception) { textBoxChaTip.BackColor = Color.OrangeRed; }

            //-----------

            try
            {
                textBoxChaRoot.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxChaRoot.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxChaRoot = textBoxChaRoot.Text;
                textBoxChaRoot.BackColor = SystemColors.Window;
                g_RootCha = float.Parse(textBoxChaRoot.Text);
                if (g_RootCha < 0) { textBoxChaRoot.BackColor = Color.OrangeRed; textBoxChaRoot.Text = "0.2"; }
            }
            catch (Exception) { textBoxChaRoot.BackColor = Color.OrangeRed; }

            //-------
            try
            {
                // The X value of the shaft point is read into g_GSX. It has no range check and
                // the labels do not use it.
                textBoxGSX.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxGSX.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxGSX = textBoxGSX.Text;
                textBoxGSX.BackColor = SystemColors.Window;
                g_GSX = float.Parse(textBoxGSX.Text);
            }
            catch (Exception) { textBoxGSX.BackColor = Color.OrangeRed; }
            //----
            try
            {
                textBoxGSY.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxGSY.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxGSY = textBoxGSY.Text;
                textBoxGSY.BackColor = SystemColors.Window;
                g_GSY = float.Parse(textBoxGSY.Text);
            }
            catch (Exception) { textBoxGSY.BackColor = Color.OrangeRed; }
            //----
            try
            {
                textBoxGSD.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxGSD.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxGSD = textBoxGSD.Text;
                textBoxGSD.BackColor = SystemColors.Window;
                g_GSD = float.Parse(textBoxGSD.Text);
                if (g_GSD <= 0) { textBoxGSD.BackColor = Color.OrangeRed; textBoxGSD.Text = "3.0"; }
            }
            catch (Exception) { textBoxGSD.BackColor = Color.OrangeRed; }
            //-----------
            try
            {
                textBoxGCD.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxGCD.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxGCD = textBoxGCD.Text;
                textBoxGCD.BackColor = SystemColors.Window;
                g_GCD = float.Parse(textBoxGCD.Text);
                if (g_GCD <= 0) { textBoxGCD.BackColor = Color.OrangeRed; textBoxGCD.Text = "10.0"; }
            }
            catch (Exception) { textBoxGCD.BackColor = Color.OrangeRed; }
            //---------------
            labelGPD.Text = "ピッチ円： " + string.Format("{0:0.0##}", (g_module * g_DtN));
            // These diameters are the MakeGear radii times two. Example: m=2, z=20, shift=0 and no
            // extra allowance give pitch 40, circular pitch 6.283 and tip 44. The root is 35 at
            // 20°, or 35.372 with the 1.157 coefficient.
            labelGCP.Text = "円ピッチ： " + string.Format("{0:0.0##}", (g_module * 3.14159f));
            
            labelGTD.Text = "歯先円： " + string.Format("{0:0.0##}", (g_module * g_DtN + 2.0f * g_module * (1.0f + g_GST) + g_TipAllowance));
            // The root label follows the same check box as MakeGear, so switching the pressure
            // angle changes the root diameter shown.
            if(checkBoxGA.Checked)
                labelGRD.Text = "歯底円： " + string.Format("{0:0.0##}", (g_module * g_DtN - 2.0f * g_module * (1.25f - g_GST) + g_RootAllowance));
            else
                labelGRD.Text = "歯底円： " + string.Format("{0:0.0##}", (g_module * g_DtN - 2.0f * g_module * (1.157f - g_GST) + g_RootAllowance));
        }

        private void buttonOLeG_Click(object sender, EventArgs e)
        {
            // The document is replaced only when it holds lines, arcs or circles. An empty
            // document is kept as it is. Three buttons are hidden before Graphic_OpenTK_DXF is
            // called.
            if (dxfAText.Entities.Lines.Count() != 0 || dxfAText.Entities.Arcs.Count() != 0 || dxfAText.Entities.Circles.Count() != 0)  //図形があればクリア
            {
                dxfAText = new netDxf.DxfDocument(); //アウトライン利用。
            }
            buttonOLeG.Visible = false;
            buttonOLsG.Visible = false;
            button2.Visible = false;
            Graphic_OpenTK_DXF();
        }

        /// <summary>
        /// Each of these five boxes is evaluated on its own. Errors are ignored without a colour
        /// change, and nothing is written to the settings. Width and height values of zero or less
        /// fall back to 100.0 and 20.0.
        /// </summary>
        private void F1tTextW_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                F1tTextW.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tTextW.Text));
                float w = float.Parse(F1tTextW.Text);
                if (w <= 0) F1tTextW.Text = "100.0";
            }
            catch { }
            try
            {
                F1tTextA.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tTextA.Text));
            }
            catch { }
            try
            {
                F1tTextHB.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tTextHB.Text));
                float h = float.Parse(F1tTextHB.Text);
                if (h <= 0) F1tTextHB.Text = "20.0";
            }
            catch { }
            try
            {
                F1tTextS.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tTextS.Text));
            }
            catch { }
            try
            {
                F1tTextH.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tTextH.Text));
            }
            catch { }

        }

        /// <summary>
        /// Only the offset and Cir boxes are stored to the settings and coloured on error. The
        /// other four are only normalised: L below 2 becomes 900, F of zero or less becomes 100, Dw
        /// of zero or less becomes 0.0, and Ps of zero or less becomes 1.
        /// </summary>
        private void textBoxCAM_L_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                F1tOfset.Text = string.Format("{0:0.0##}", EvaluateExpression(F1tOfset.Text));
                SOLBENEX.Properties.Settings.Default.D_F1tOfset = F1tOfset.Text;
                F1tOfset.BackColor = SystemColors.Window;
            }
            catch (Exception) { F1tOfset.BackColor = Color.OrangeRed; }
            //----

            //-------
            try
            {
                textBoxCAM_Cir.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxCAM_Cir.Text));
                SOLBENEX.Properties.Settings.Default.D_textBoxCAM_Cir = textBoxCAM_Cir.Text;
                textBoxCAM_Cir.BackColor = SystemColors.Window;
            }
            catch (Exception) { textBoxCAM_Cir.BackColor = Color.OrangeRed; }
            //----
            try
            {
                textBoxCAM_L.Text = string.Format("{0:0}", EvaluateExpression(textBoxCAM_L.Text));
                int z = int.Parse(textBoxCAM_L.Text);
                if (z < 2) textBoxCAM_L.Text = "900";
            }
            catch {  }
            //----
            try
            {
                textBoxCAM_F.Text = string.Format("{0:0.###}", EvaluateExpression(textBoxCAM_F.Text));
                float camValue = float.Parse(textBoxCAM_F.Text);
                if (camValue <= 0) textBoxCAM_F.Text = "100";
            }
            catch { }
            try
            {
                textBoxCAM_Dw.Text = string.Format("{0:0.0##}", EvaluateExpression(textBoxCAM_Dw.Text));
                float camValue = float.Parse(textBoxCAM_Dw.Text);
                if (camValue <= 0) textBoxCAM_Dw.Text = "0.0";
            }
            catch { }
            try
            {
                textBoxCAM_Ps.Text = string.Format("{0:0}", EvaluateExpression(textBoxCAM_Ps.Text));
                int segments = int.Parse(textBoxCAM_Ps.Text);
                if (segments <= 0) textBoxCAM_Ps.Text = "1";
            }
            catch { }

        }


        private void checkBoxGA_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxGA.Checked)
            {
                checkBoxGA.Text = "圧力角 20°";
            }
            else
            {
                checkBoxGA.Text = "圧力角 14.5°";
            }
            // Calling TxtLeave4 refreshes the root diameter label for the new pressure angle. It
            // also evaluates and formats every gear field again.
            TxtLeave4();

        }

        /// <summary>
        /// Intersects the two infinite lines through the given segment end points, with t not
        /// clamped to a segment. The result is never null. When the cross product is below 1e-6 the
        /// lines count as parallel and the start of the second segment is returned. Example:
        /// (0,0)-(2,2) and (0,2)-(2,0) give cross −8 and t 0.5, so the result is (1,1).
        /// </summary>
        public static System.Numerics.Vector2? FindLLIntersection(float sx1, float sy1, float ex1, float ey1, float sx2, float sy2, float ex2, float ey2)
        {
            // 各線分の始点と終点を定義
            System.Numerics.Vector2 p1 = new System.Numerics.Vector2(sx1, sy1);
            System.Numerics.Vector2 p2 = new System.Numerics.Vector2(ex1, ey1);
            System.Numerics.Vector2 p3 = new System.Numerics.Vector2(sx2, sy2);
            System.Numerics.Vector2 p4 = new System.Numerics.Vector2(ex2, ey2);

            // 線分の方向ベクトルを計算
            System.Numerics.Vector2 d1 = p2 - p1;
            System.Numerics.Vector2 d2 = p4 - p3;

            // クロス積を計算
            float cross = (d1.X * d2.Y) - (d1.Y * d2.X);

            // 平行またはほぼ平行な場合（交点なし）
            if (Math.Abs(cross) < 1e-6)
            {
                // 線分2の始点を返す
                return p3;
            }

            // 線分の交点を計算
            System.Numerics.Vector2 p1p3 = p3 - p1;
            // t is the position along the first line, where the cross product of (p3−p1) with d2
            // equals t times the cross of d1 with d2.
            float t = (p1p3.X * d2.Y - p1p3.Y * d2.X) / cross;
            System.Numerics.Vector2 intersection = p1 + t * d1;
            return intersection;
        }
        /// <summary>
        /// Intersects the infinite line through (sx,sy)-(ex,ey) with a circle. A negative
        /// discriminant is clamped to 0, so a miss returns the foot of the tangent-like closest
        /// solution instead of null. The two branches choose a point by different rules: the
        /// vertical one by angle toward (ex,ey), the sloped one by distance to (px,py).
        /// </summary>
        public static System.Numerics.Vector2? FindLAIntersection(float px, float py, float sx, float sy, float ex, float ey, float cx, float cy, float r)
        {
            if (sx == ex) // 直線が垂直の場合
            {
                float a = sx;
                float A = 1;
                float B = -2 * cy;
                // The vertical line x=a is put into the circle equation, giving y² − 2·cy·y +
                // (a−cx)² + cy² − r² = 0 with A=1.
                float C = (a * a) - (2 * a * cx) + (cx * cx) + (cy * cy) - (r * r);
                float d = B * B - 4 * A * C;
                if (d < 0) d = 0;
                if (d >= 0)
                {
                    float sqrtDiscriminant = (float)Math.Sqrt(d);
                    float y1 = (-B + sqrtDiscriminant) / (2 * A);
                    float y2 = (-B - sqrtDiscriminant) / (2 * A);
                    float angle1 = (float)(Math.Atan2(y1 - cy, a - cx) * 180d / Math.PI);
                    if (angle1 < 0) angle1 += 360f;
                    float angle2 = (float)(Math.Atan2(y2 - cy, a - cx) * 180d / Math.PI);
                    if (angle2 < 0) angle2 += 360f;
                    // y1 is returned when its angle around the centre is nearer the direction of
                    // (ex,ey), or tied with the other. Otherwise y2 is returned.
                    if (ArcIntersectionCheck(angle1, angle2, ex, ey, cx, cy, r))
                    {
                        return new System.Numerics.Vector2(a, y1);
                    }
                    else
                    {
                        return new System.Numerics.Vector2(a, y2);
                    }
                }
            }
            else
            {
                float m = ex - sx; // 係数
                float mm = ey - sy;//
                // dy is the slope and dx the intercept of y = dy·x + dx. Putting this into the
                // circle gives A = 1+dy², B = 2(dy·dx − dy·cy − cx), and C = cx² + cy² + dx² −
                // 2·dx·cy − r².
                float dy = mm / m;
                float dx = sy - dy * sx;
                float A = 1 + (dy * dy);
                float B = ((dy * dx) - (dy * cy) - cx) * 2;
                float C = (cx * cx) + (cy * cy) + (dx * dx) - ((2 * dx) * cy) - (r * r);
                float d = B * B - 4 * A * C;
                if (d < 0) d = 0;
                if (d >= 0)
                {
                    float sqrtDiscriminant = (float)Math.Sqrt(d);
                    float x1 = (-B + sqrtDiscriminant) / (2 * A);
                    float x2 = (-B - sqrtDiscriminant) / (2 * A);
                    float y1 = dy * x1 + dx;
                    float y2 = dy * x2 + dx;
                    // Example: the line y=0 through (−5,0)-(5,0) and a circle at the origin with
                    // r=2 give x=±2. With (px,py)=(3,0), the point (2,0) is nearer and is
                    // returned.
                    if (Math.Sqrt((Math.Pow(px - x1, 2)) + (Math.Pow(py - y1, 2))) < Math.Sqrt((Math.Pow(px - x2, 2)) + (Math.Pow(py - y2, 2))))
                        return new System.Numerics.Vector2(x1, y1);
                    return new System.Numerics.Vector2(x2, y2);
                }

            }
            return null;
        }
        /// <summary>
        /// Intersects two circles and returns the crossing whose angle on circle 1 is nearer the
        /// direction of (ex,ey). Circles that are nearly tangent, within eps=0.01 outside each
        /// other, still count as meeting. Example: (0,0) r5 and (8,0) r5 give a=4 and h=3, so the
        /// crossings are (4,−3) and (4,3).
        /// </summary>
        public static System.Numerics.Vector2? FindAAIntersection(float ex, float ey, float cx1, float cy1, float r1, float cx2, float cy2, float r2)
        {
            // 各円の中心間距離を計算
            float dx = cx2 - cx1;
            float dy = cy2 - cy1;
            float d = (float)Math.Sqrt(dx * dx + dy * dy);
            float eps = 0.01f;
            // 同心かつ同一半径なら一致弧とみなす
            if (Math.Abs(r1 - r2) < 1e-5 && d < 1e-5)
            {
                float ddx = ex - cx2;
                float ddy = ey - cy2;
                float dist = (float)Math.Sqrt(ddx * ddx + ddy * ddy);

                float ux = ddx / dist;
                float uy = ddy / dist;

                return new System.Numerics.Vector2(
                    cx2 + ux * r2,
                    cy2 + uy * r2
                );

            }

            // 交点が存在しない場合
            if ((d > (r1 + r2 + eps)) || (d < (Math.Abs(r1 - r2))) || d == 0)
            {
                return null;
            }

            // 基準点を計算
            float a = (r1 * r1 - r2 * r2 + d * d) / (2 * d);
            float h = (float)Math.Sqrt(r1 * r1 - a * a);
            // When the circles are separated by up to eps, r1² − a² goes slightly negative and the
            // square root gives NaN. Setting h to 0 turns both crossings into the single point on
            // the line joining the centres.
            if (float.IsNaN(h)) { h = 0; }

            // 基準点P
            float px = cx1 + a * dx / d;
            float py = cy1 + a * dy / d;

            // 交点1
            float ix1 = px + h * dy / d;
            float iy1 = py - h * dx / d;

            // 交点2
            float ix2 = px - h * dy / d;
            float iy2 = py + h * dx / d;
            // 指定座標の角度に近い側の交点を返す

            float bAng1 = (float)(Math.Atan2(iy1 - cy1, ix1 - cx1) * (180.0 / Math.PI));
            if (bAng1 < 0) bAng1 += 360;
            float bAng2 = (float)(Math.Atan2(iy2 - cy1, ix2 - cx1) * (180.0 / Math.PI));
            if (bAng2 < 0) bAng2 += 360;
            if (ArcIntersectionCheck(bAng1, bAng2, ex, ey, cx1, cy1, r1))
            {
                return new System.Numerics.Vector2(ix1, iy1);
            }
            else
            {
                return new System.Numerics.Vector2(ix2, iy2);
            }

        }

        /// <summary>
        /// Returns true when afterAngle1 is at least as close as afterAngle2 to the angle of (x,y)
        /// around (cx,cy). Differences are wrapped into 0–180°, so 350° and 10° are 20° apart.
        /// Example: the angles 10 and 350 with a point at 0° tie at 10° each, and a tie within
        /// 0.001 returns true.
        /// </summary>
        private static bool ArcIntersectionCheck(float afterAngle1, float afterAngle2, float x, float y, float cx, float cy, float r)
        {
            double dx = x - cx;
            double dy = y - cy;
            double posAngle = Math.Atan2(dy, dx) * 180d / Math.PI;
            if (posAngle < 0) posAngle += 360;

            // 各角度との差を0～360°で計算
            double diff1 = Math.Min(Math.Abs(afterAngle1 - posAngle), 360 - Math.Abs(afterAngle1 - posAngle));
            double diff2 = Math.Min(Math.Abs(afterAngle2 - posAngle), 360 - Math.Abs(afterAngle2 - posAngle));
            if (Math.Abs(diff1 - diff2) <= 0.001) return true;
            return diff1 < diff2;//cosは距離の一致で比較できるが、角度は方向性を持つので同次元で比較できない。そのため最小値で判定する
        }
        /// <summary>
        /// A lac of 2 treats the arc as sweeping clockwise from sa to ea, and any other value
        /// treats it as counter-clockwise. For lac 2 with sa&lt;ea, angles from 0 up to, but not
        /// including, sa count, along with angles from ea to 360. When sa equals ea, neither
        /// comparison holds, so the result is always false.
        /// </summary>
        public bool IsWithinArcRange(DXFdata arc, float x, float y)
        {
            float angle = (float)(Math.Atan2(y - arc.cy, x - arc.cx) * (180d / Math.PI));

            if (angle < 0) angle += 360;

            if (arc.lac == 2)
            {
                return (arc.sa < arc.ea && ((angle >= 0 && angle < arc.sa) || (angle <= 360 && angle >= arc.ea))) ||
                        (arc.sa > arc.ea && (angle <= arc.sa && angle >= arc.ea));
            }
            else
            {
                return (arc.sa > arc.ea && ((angle >= 0 && angle <= arc.ea) || (angle <= 360 && angle >= arc.sa))) ||
                        (arc.sa < arc.ea && (angle >= arc.sa && angle <= arc.ea));
            }
        }

        private void nCくDreadmetxtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The file is looked for next to the executable. Process.Start hands the path to the
            // shell, which opens it with the program associated with that file type.
            string filePath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "PLGrbl_readme.txt");
            if (System.IO.File.Exists(filePath))
            {
                System.Diagnostics.Process.Start(filePath);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("PLGrbl_readme.txt が見つかりませんでした。");
            }
        }

        private void nCくDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 探すファイル名を指定
            var filePath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "LGrbl.pdf");
            // ファイルが存在するか確認してから実行
            if (System.IO.File.Exists(filePath))
            {
                System.Diagnostics.Process.Start(filePath);
            }
            else
            {
                // When the first PDF name is missing, the second name is tried before the message
                // is shown.
                filePath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "LGrbl_説明.pdf");
                if (System.IO.File.Exists(filePath))
                {
                    System.Diagnostics.Process.Start(filePath);
                }
                else
                {
                    // プラズマ側の説明書の名前を試す
                    string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "PGrbl.pdf");
                    if (!System.IO.File.Exists(path))
                    {
                        path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "PGrbl_説明.pdf");
                    }
                    if (System.IO.File.Exists(path))
                        System.Diagnostics.Process.Start(path);
                    else
                        System.Windows.Forms.MessageBox.Show("LGrbl.pdf または LGrbl_説明.pdf が見つかりませんでした。");
                }
            }
        }
    }
}//名前空間 end
