using netDxf;
using netDxf.Entities;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
using static SOLBENEX.Form1;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using Path = System.IO.Path;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Vector3 = OpenTK.Vector3;
using DxfLine = netDxf.Entities.Line;
using DxfPolyline2D = netDxf.Entities.Polyline2D;
using DxfArc = netDxf.Entities.Arc;
using DxfCircle = netDxf.Entities.Circle;
using System.IO;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        #region Jog
        private void checkBoxJogON_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxJogON.Checked)
            {
                textBoxJog.Enabled = true;
                buttonSTOP.Enabled = true;
                buttonSTOP.BackColor = Color.Tomato;
                buttonUp.BackColor = Color.Tomato;
                buttonL.BackColor = Color.Tomato;
                buttonDL.BackColor = Color.Tomato;
                buttonDown.BackColor = Color.Tomato;
                buttonDR.BackColor = Color.Tomato;
                buttonR.BackColor = Color.Tomato;
                buttonUR.BackColor = Color.Tomato;
                buttonUL.BackColor = Color.Tomato;
                buttonG92.Enabled = false;
                buttonG00X0Y0.Enabled = false;
                F1toolTip.SetToolTip(buttonUR, "$J=G91XnYn");
                F1toolTip.SetToolTip(buttonUp, "$J=G91Yn");
                F1toolTip.SetToolTip(buttonUL, "$J=G91X-nYn");
                F1toolTip.SetToolTip(buttonR, "$J=G91Xn");
                F1toolTip.SetToolTip(buttonL, "$J=G91X-n");
                F1toolTip.SetToolTip(buttonDR, "$J=G91XnY-n");
                F1toolTip.SetToolTip(buttonDown, "$J=G91Y-n");
                F1toolTip.SetToolTip(buttonDL, "$J=G91X-nY-n");
            }
            else
            {
                textBoxJog.Enabled = false;
                buttonSTOP.Enabled = false;
                buttonSTOP.BackColor = Color.LightGray;
                buttonUp.BackColor = Color.Lime;
                buttonUL.BackColor = Color.Lime;
                buttonL.BackColor = Color.Lime;
                buttonDL.BackColor = Color.Lime;
                buttonDown.BackColor = Color.Lime;
                buttonDR.BackColor = Color.Lime;
                buttonR.BackColor = Color.Lime;
                buttonUR.BackColor = Color.Lime;
                buttonG92.Enabled = true;
                buttonG00X0Y0.Enabled = true;
                F1toolTip.SetToolTip(buttonUR, "G91G00(G01)XnYn");
                F1toolTip.SetToolTip(buttonUp, "G91G00(G01)Yn");
                F1toolTip.SetToolTip(buttonUL, "G91G00(G01)X-nYn");
                F1toolTip.SetToolTip(buttonR, "G91G00(G01)Xn");
                F1toolTip.SetToolTip(buttonL, "G91G00(G01)X-n");
                F1toolTip.SetToolTip(buttonDR, "G91G00(G01)XnY-n");
                F1toolTip.SetToolTip(buttonDown, "G91G00(G01)Y-n");
                F1toolTip.SetToolTip(buttonDL, "G91G00(G01)X-nY-n");
            }
        }

        private void buttonSTOP_Click(object sender, EventArgs e)
        {
            if (bJogON)
            {
                GrblTextSend("!");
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
                textBoxLaserOutput.Enabled = true;
                if (LaserON && laserOutput > MaxHistory)
                {
                    LaserON = false;
                    buttonM3.ForeColor = Color.Black;
                    GrblTextSend("M5");
                }
                if (!JogMode)
                {
                    GrblRealtimeSend(0x85);
                    GrblRealtimeSend(0x18);
                    GrblTextSend("$X");
                }
            }
            else
            {
                if (LaserON && laserOutput > MaxHistory)
                {
                    LaserON = false;
                    buttonM3.ForeColor = Color.Black;
                    GrblTextSend("M5");
                }
                GrblTextSend(((char)0x18).ToString());
                GrblTextSend("$X");
            }
        }
        #endregion

        #region TextInterface
        private void GrblRealtimeSend(byte code)
        {
            if (serialPort.IsOpen)
                serialPort.Write(new[] { code }, 0, 1);
        }
        #endregion

        #region DxfProcessing
        private static double NormalizeAngle(double a)
        {
            a %= 2 * Math.PI;
            if (a < 0) a += 2 * Math.PI;
            return a;
        }
        private static void RemoveShortArcs(DxfDocument dxf, double minLen)
        {
            // ① 先收集要删除的圆弧
            var arcsToRemove = new List<Arc>();

            foreach (var a in dxf.Entities.Arcs)
            {
                double angle = NormalizeAngle(
                    NormalizeAngle(a.EndAngle * Math.PI / 180.0) -
                    NormalizeAngle(a.StartAngle * Math.PI / 180.0));
                double arcLen = a.Radius * angle;

                if (arcLen < minLen)
                    arcsToRemove.Add(a);
            }

            // ② 再统一删除（不会影响枚举）
            foreach (var arc in arcsToRemove)
            {
                dxf.Entities.Remove(arc);
            }
        }
        private static string ArcKey(Arc a, double tol)
        {
            // 中心点坐标按容差量化
            double cx = Math.Round(a.Center.X / tol) * tol;
            double cy = Math.Round(a.Center.Y / tol) * tol;

            // 半径按容差量化
            double r = Math.Round(a.Radius / tol) * tol;

            // 角度一定要先归一化到 [0, 2π)，避免 350° 和 -10° 这种
            double sa = NormalizeAngle(a.StartAngle * Math.PI / 180.0);
            double ea = NormalizeAngle(a.EndAngle * Math.PI / 180.0);

            // 拼成一个稳定的 key（用于 HashSet 去重）
            return $"{cx:F6},{cy:F6},{r:F6},{sa:F6},{ea:F6}";
        }
        private static void RemoveDuplicateArcs(DxfDocument dxf, double tol)
        {
            var seen = new HashSet<string>();
            var toRemove = new List<Arc>();

            foreach (var arc in dxf.Entities.Arcs)
            {
                string key = ArcKey(arc, tol);

                // 如果 seen 里已经有这个 key，说明重复
                if (!seen.Add(key))
                {
                    toRemove.Add(arc);
                }
            }

            foreach (var arc in toRemove)
                dxf.Entities.Remove(arc);
        }
        private static int RemoveOverlappingArcs(DxfDocument dxf, double tol)
        {
            // 只处理圆弧（只返回 Arc）
            List<Arc> arcs = dxf.Entities.Arcs.ToList();

            // 按 “中心 + 半径（量化后）” 分组
            var groups = arcs.GroupBy(arc => new
            {
                CX = Math.Round(arc.Center.X / tol) * tol,
                CY = Math.Round(arc.Center.Y / tol) * tol,
                R = Math.Round(arc.Radius / tol) * tol
            });

            // 记录要删除的圆弧
            var toRemove = new HashSet<Arc>();

            foreach (var group in groups)
            {
                var list = group.ToList();
                int n = list.Count;

                // 对每一组中，两两比较
                for (int i = 0; i < n; i++)
                {
                    Arc a = list[i];
                    if (toRemove.Contains(a)) continue;

                    // 归一化角度到 [0, 2π)
                    double a_start = NormalizeAngle(Deg2Rad(a.StartAngle));
                    double a_end = NormalizeAngle(Deg2Rad(a.EndAngle));

                    var a_range = GetAngleRangesCCW(a_start, a_end);

                    for (int j = 0; j < n; j++)
                    {
                        if (i == j) continue;

                        Arc b = list[j];
                        if (toRemove.Contains(b)) continue;
                        double b_start = NormalizeAngle(Deg2Rad(b.StartAngle));
                        double b_end = NormalizeAngle(Deg2Rad(b.EndAngle));
                        var b_range = GetAngleRangesCCW(b_start, b_end);

                        // 判断 a 是否完全被 b 覆盖（允许精度误差）
                        bool contained = IsCompletelyContained(a_range, b_range, tol);

                        if (contained)
                        {
                            toRemove.Add(a);
                            break;
                        }
                    }
                }
            }

            // 删除所有完全重复/被覆盖的圆弧
            foreach (var arc in toRemove)
                dxf.Entities.Remove(arc);

            return toRemove.Count;
        }

        private static bool IsCompletelyContained(List<(double, double)> inner, List<(double, double)> outer, double tol)
        {
            foreach (var ia in inner)
            {
                bool found = false;
                foreach (var oa in outer)
                {
                    if (ia.Item1 >= oa.Item1 - tol && ia.Item2 <= oa.Item2 + tol)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found) return false;
            }
            return true;
        }

        private static List<(double, double)> GetAngleRangesCCW(double sa, double ea)
        {
            // 返回区间：若 ea < sa，则拆成 [sa, 2π] ∪ [0, ea]
            if (ea >= sa)
                return new List<(double, double)> { (sa, ea) };
            else
                return new List<(double, double)> { (sa, 2 * Math.PI), (0, ea) };
        }
        private static double Deg2Rad(double deg) => deg * Math.PI / 180.0;
        private static int RemoveDuplicateCircles(DxfDocument dxf, double tol)
        {
            // 取出所有圆
            var circles = dxf.Entities.Circles.ToList();

            // 要删除的圆（第一组保留，其余删除）
            var toRemove = new List<DxfCircle>();

            // 按 “中心 + 半径” 分组；量化 key，tol 用来抗浮点误差
            var groups = circles.GroupBy(c => new
            {
                X = Math.Round(c.Center.X / tol) * tol,
                Y = Math.Round(c.Center.Y / tol) * tol,
                R = Math.Round(c.Radius / tol) * tol
            });

            foreach (var g in groups)
            {
                bool first = true;
                foreach (var c in g)
                {
                    if (first)
                    {
                        first = false; // 保留第一个
                    }
                    else
                    {
                        toRemove.Add(c);
                    }
                }
            }

            // 从文档中移除重复圆
            foreach (var c in toRemove)
                dxf.Entities.Remove(c);

            return toRemove.Count;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
