/*
 * Removes redundant geometry from a netDxf document: arcs shorter than a length, arcs whose
 * quantized center, radius and angles repeat, arcs whose angular span lies inside another arc on
 * the same quantized circle, and circles with the same quantized center and radius. Each pass
 * collects its victims while reading the entity collections and removes them afterwards. Center,
 * radius and key quantization all use the same idea: round value/tol to an integer and multiply
 * back by tol. The overlap and circle passes report how many entities they removed.
 */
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

        #endregion

        #region TextInterface
        #endregion

        #region DxfProcessing
        private static void RemoveShortArcs(DxfDocument dxf, double minLen)
        {
            // ① 先收集要删除的圆弧
            var arcsToRemove = new List<Arc>();

            foreach (var a in dxf.Entities.Arcs)
            {
                // netDxf stores arc angles in degrees, so each angle is converted to radians and
                // normalized before subtracting, and the difference is normalized again to give
                // the sweep.
                double angle = NormalizeAngle(
                    NormalizeAngle(a.EndAngle * Math.PI / 180.0) -
                    NormalizeAngle(a.StartAngle * Math.PI / 180.0));
                // Arc length is radius times sweep in radians; for example a sweep of π/2 at
                // radius 4 gives about 6.28, which is removed when minLen is 10.
                double arcLen = a.Radius * angle;

                // The comparison is strict, so an arc whose length equals minLen is kept.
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
            // With tol 0.01, a center X of 1.234 becomes Round(123.4) * 0.01 = 1.23, so centers
            // within about half a tol of the same grid point share a value.
            double cy = Math.Round(a.Center.Y / tol) * tol;

            // 半径按容差量化
            double r = Math.Round(a.Radius / tol) * tol;

            // 角度一定要先归一化到 [0, 2π)，避免 350° 和 -10° 这种
            double sa = NormalizeAngle(a.StartAngle * Math.PI / 180.0);
            // Angles are normalized but not quantized by tol; only the F6 formatting below limits
            // their precision.
            double ea = NormalizeAngle(a.EndAngle * Math.PI / 180.0);

            // 拼成一个稳定的 key（用于 HashSet 去重）
            return $"{cx:F6},{cy:F6},{r:F6},{sa:F6},{ea:F6}";
        }
        private static void RemoveDuplicateArcs(DxfDocument dxf, double tol)
        {
            // HashSet.Add returns false when the key is already present, so the first arc with a
            // key is kept and every later arc with the same key is queued for removal.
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
                // Groups keep the document order of their arcs, so list indices follow that order.
                var list = group.ToList();
                int n = list.Count;

                // 对每一组中，两两比较
                for (int i = 0; i < n; i++)
                {
                    Arc a = list[i];
                    // Arcs already marked are skipped both as a and as b, so when two arcs cover
                    // each other only the earlier one is marked and the other survives as the
                    // coverer.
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
                            // Once a is covered by any other arc, one match is enough and the
                            // inner loop stops.
                            toRemove.Add(a);
                            break;
                        }
                    }
                }
            }

            // 删除所有完全重复/被覆盖的圆弧
            foreach (var arc in toRemove)
                dxf.Entities.Remove(arc);

            // The returned value counts distinct arcs removed, because toRemove is a set.
            return toRemove.Count;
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

            // GroupBy keeps elements in source order, so the circle kept in each group is the
            // first one enumerated from the document.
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

            // One circle per quantized center and radius remains, and the count of removed circles
            // is returned.
            return toRemove.Count;
        }
        #endregion

    }
}
