using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Microsoft.VisualBasic;
using System.Text.RegularExpressions;
using netDxf;
using netDxf.Entities;
using netDxf.Header;
using netDxf.Blocks;
using netDxf.Tables;
using Color = System.Drawing.Color;
using OpenTK.Input;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        //text_Dxf-------------------------------------------
        public void DxfOpenPinkG19(string sFileName)
        {
            int i, j;
            float sx = 0, sy = 0, ex, ey;
            float ps = 0;
            float cps = 0;
            float oy = Properties.Settings.Default.D_DxfX;
            float oz = Properties.Settings.Default.D_DxfY;
            float ox = Properties.Settings.Default.D_DxfZ;

            DxfDocument dxf;
            try
            {
                dxf = DxfDocument.Load(sFileName);
            }
            catch (Exception ex1) when (ex1.Message.Contains("DXF file version not supported"))
            {
                dxf = DxfTextChange(sFileName);
            }
            catch (Exception ex2)
            {
                MessageBox.Show($"DXF形式のファイルを読込む際にエラーが発生しました:\n{ex2.Message}", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //線画像
            GL.LineWidth(1f);
            GL.Color3(0.9f, 0.5f, 0.9f);
            GL.Begin(BeginMode.Lines);

            //線
            foreach (Line line in dxf.Entities.Lines)
            {
                sx = (Math.Abs((float)line.StartPoint.X) <= 0.000001) ? 0 : (float)line.StartPoint.X;
                sy = (Math.Abs((float)line.StartPoint.Y) <= 0.000001) ? 0 : (float)line.StartPoint.Y;
                ex = (Math.Abs((float)line.EndPoint.X) <= 0.000001) ? 0 : (float)line.EndPoint.X;
                ey = (Math.Abs((float)line.EndPoint.Y) <= 0.000001) ? 0 : (float)line.EndPoint.Y;

                GL.Vertex3(0.01 * (ps + ox), 0.01 * (sx + oy), 0.01 * (sy + oz));
                GL.Vertex3(0.01 * (cps + ox), 0.01 * (ex + oy), 0.01 * (ey + oz));
            }

            //円弧
            foreach (Arc arc in dxf.Entities.Arcs)
            {
                float cx = (Math.Abs((float)arc.Center.X) <= 0.000001) ? 0 : (float)arc.Center.X;
                float cy = (Math.Abs((float)arc.Center.Y) <= 0.000001) ? 0 : (float)arc.Center.Y;
                float radius = (Math.Abs((float)arc.Radius) <= 0.000001) ? 0 : (float)arc.Radius;
                float startAngle = (Math.Abs((float)arc.StartAngle) <= 0.000001) ? 0 : (float)arc.StartAngle;
                float endAngle = (Math.Abs((float)arc.EndAngle) <= 0.000001) ? 0 : (float)arc.EndAngle;
                sx = cx + radius * (float)Math.Cos(startAngle * Math.PI / 180);
                sy = cy + radius * (float)Math.Sin(startAngle * Math.PI / 180);
                ex = cx + radius * (float)Math.Cos(endAngle * Math.PI / 180);
                ey = cy + radius * (float)Math.Sin(endAngle  * Math.PI / 180);
                sx = Math.Abs(sx) <= 0.000001 ? 0 : sx;
                sy = Math.Abs(sy) <= 0.000001 ? 0 : sy;
                ex = Math.Abs(ex) <= 0.000001 ? 0 : ex;
                ey = Math.Abs(ey) <= 0.000001 ? 0 : ey;

                if (startAngle<endAngle)
                {//開始角度<終了角度
                    i = (int)((endAngle - startAngle) / 10);
                    if(i!=0)
                    {
                        GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180) + cy + oz));
                        GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180+0.1745329) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 +0.1745329) + cy + oz));
                        for (j=1;j<i;j++)
                        {
                            GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329 * j) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329 * j) + cy + oz));

                            GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329 * (j + 1)) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329 * (j + 1)) + cy + oz));
                        }
                        GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329 * j) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329 * j) + cy + oz));
                        GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(endAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(endAngle * 3.14159 / 180) + cy + oz));
                    }
                    else
                    {
                        GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180) + cy + oz));
                        GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(endAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(endAngle * 3.14159 / 180) + cy + oz));
                    }
                }
                else
                {//開始角度>終了角度
                    i = (int)((360 - startAngle + endAngle) / 10);
                    if (i != 0)
                    {
                        GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180) + cy + oz));
                        GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329) + cy + oz));
                        for (j = 1; j < i; j++)
                        {
                            GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329 * j) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329 * j) + cy + oz));

                            GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329 * (j + 1)) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329 * (j + 1)) + cy + oz));
                        }
                        GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329 * j) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329 * j) + cy + oz));
                        GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(endAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(endAngle * 3.14159 / 180) + cy + oz));
                    }
                    else
                    {
                        GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180) + cy + oz));
                        GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(endAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(endAngle * 3.14159 / 180) + cy + oz));
                    }
                }
            }

            //円
            foreach (Circle circle in dxf.Entities.Circles)
            {
                float cx = (Math.Abs((float)circle.Center.X) <= 0.000001) ? 0 : (float)circle.Center.X;
                float cy = (Math.Abs((float)circle.Center.Y) <= 0.000001) ? 0 : (float)circle.Center.Y;
                float radius = (Math.Abs((float)circle.Radius) <= 0.000001) ? 0 : (float)circle.Radius;
                sx = cx + radius * (float)Math.Cos(0);
                sy = cy + radius * (float)Math.Sin(0);

                for (i=0;i<36;i++)
                {
                    GL.Vertex3(0.01 * (ps + ox), 0.01 * (radius * Math.Cos(0.1745329 * i) + cx + oy), 0.01 * (radius * Math.Sin(0.1745329 * i) + cy + oz));
                    GL.Vertex3(0.01 * (ps + ox), 0.01 * (radius * Math.Cos(0.1745329 * (i+1)) + cx + oy), 0.01 * (radius * Math.Sin(0.1745329 * (i + 1)) + cy + oz));
                }
            }

            //折れ線
            foreach (var polyline in dxf.Entities.Polylines2D)
            {
                float sx0 = 0f;
                float sy0 = 0f;
                bool isClosed = true;

                if (!polyline.IsClosed) isClosed = false;//ブレークリスト用に解除

                for (int vi = 0; vi < polyline.Vertexes.Count; vi++)
                {
                    var vertex = polyline.Vertexes[vi];
                    var nextVertex = polyline.Vertexes[(vi + 1) % polyline.Vertexes.Count];

                    sx = (Math.Abs((float)vertex.Position.X) <= 0.000001) ? 0 : (float)vertex.Position.X;
                    sy = (Math.Abs((float)vertex.Position.Y) <= 0.000001) ? 0 : (float)vertex.Position.Y;
                    ex = (Math.Abs((float)nextVertex.Position.X) <= 0.000001) ? 0 : (float)nextVertex.Position.X;
                    ey = (Math.Abs((float)nextVertex.Position.Y) <= 0.000001) ? 0 : (float)nextVertex.Position.Y;

                    if (!isClosed && vi == 0)
                    {// ブレークリスト図形の始線始点確保
                        sx0 = sx; sy0 = sy;
                    }


                    if (vertex.Bulge == 0)
                    {
                        if (isClosed)
                        {
                            GL.Vertex3(0.01 * (ps + ox), 0.01 * (sx + oy), 0.01 * (sy + oz));
                            GL.Vertex3(0.01 * (cps + ox), 0.01 * (ex + oy), 0.01 * (ey + oz));
                        }
                        else
                        {// ブレークリスト図形の場合、終点線・半径線の出力ブレーク
                            if (ex != sx0 || ey != sy0)//最終線
                            {
                                GL.Vertex3(0.01 * (ps + ox), 0.01 * (sx + oy), 0.01 * (sy + oz));
                                GL.Vertex3(0.01 * (cps + ox), 0.01 * (ex + oy), 0.01 * (ey + oz));
                            }
                        }
                    }
                    else // ブルージを含む曲線
                    {
                        double bulge = vertex.Bulge;

                        // 弦の長さ
                        double chordLength = Math.Sqrt(Math.Pow(ex - sx, 2) + Math.Pow(ey - sy, 2));

                        // 中心角の計算
                        double sagitta = Math.Abs(bulge) * chordLength / 2.0;
                        float radius = (float)(Math.Pow(chordLength, 2) / (8 * sagitta) + sagitta / 2.0);

                        // 中心点の計算
                        double midX = (sx + ex) / 2.0;
                        double midY = (sy + ey) / 2.0;
                        double centerOffsetX = -(ey - sy) * (Math.Sqrt(radius * radius - (chordLength / 2) * (chordLength / 2)) / chordLength);
                        double centerOffsetY = (ex - sx) * (Math.Sqrt(radius * radius - (chordLength / 2) * (chordLength / 2)) / chordLength);

                        double sign = (bulge < 0) ? -1 : 1;
                        if (Math.Abs(bulge) > 1) sign *= -1; // Bulgeの符号を考慮し、180°を超えた円弧を表現
                        float cx = (float)(midX + centerOffsetX * sign);
                        float cy = (float)(midY + centerOffsetY * sign);

                        // 角度を計算（Atan2を使用して全象限を考慮）
                        if (bulge < 0)
                        {// 小径円弧の場合、始点・終点を交換
                            (sx, ex) = (ex, sx);
                            (sy, ey) = (ey, sy);
                        }
                        double startAngle = Math.Atan2(sy - cy, sx - cx);
                        double endAngle = Math.Atan2(ey - cy, ex - cx);

                        // ラジアンから度への変換
                        startAngle = startAngle * 180.0 / Math.PI;
                        endAngle = endAngle * 180.0 / Math.PI;

                        // 角度を0～360°の範囲に補正
                        if (startAngle < 0) startAngle += 360.0f;
                        if (endAngle < 0) endAngle += 360.0f;


                        if (startAngle < endAngle)
                        {//--------開始角度<終了角度
                            i = (int)((endAngle - startAngle) / 10);
                            if (i != 0)
                            {
                                GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180) + cy + oz));
                                GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329) + cy + oz));

                                for (j = 1; j < i; j++)
                                {
                                    GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329 * j) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329 * j) + cy + oz));

                                    GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329 * (j + 1)) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329 * (j + 1)) + cy + oz));
                                }
                                GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329 * j) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329 * j) + cy + oz));
                                GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(endAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(endAngle * 3.14159 / 180) + cy + oz));
                            }
                            else
                            {
                                GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180) + cy + oz));
                                GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(endAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(endAngle * 3.14159 / 180) + cy + oz));
                            }
                        }

                        else
                        {//--------開始角度>終了角度
                            i = (int)((360 - startAngle + endAngle) / 10);
                            if (i != 0)
                            {
                                GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180) + cy + oz));
                                GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329) + cy + oz));

                                for (j = 1; j < i; j++)
                                {
                                    GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329 * j) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329 * j) + cy + oz));

                                    GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329 * (j + 1)) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329 * (j + 1)) + cy + oz));
                                }
                                GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180 + 0.1745329 * j) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180 + 0.1745329 * j) + cy + oz));
                                GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(endAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(endAngle * 3.14159 / 180) + cy + oz));
                            }
                            else
                            {
                                GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(startAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(startAngle * 3.14159 / 180) + cy + oz));
                                GL.Vertex3(0.01 * (cps + ox), 0.01 * (radius * Math.Cos(endAngle * 3.14159 / 180) + cx + oy), 0.01 * (radius * Math.Sin(endAngle * 3.14159 / 180) + cy + oz));
                            }
                        }
                    }
                }
            }

            //楕円弧
            foreach (Ellipse ellipse in dxf.Entities.Ellipses)
            {
                // 楕円の中心を取得
                netDxf.Vector2 center = new netDxf.Vector2(ellipse.Center.X, ellipse.Center.Y);

                // 楕円を多角形近似し、線分として描画
                for (int numSegments = int.Parse(Properties.Settings.Default.D_F1tELL), seg = 0; seg < numSegments; seg++)
                {
                    float angle1 = (float)(seg * 360.0 / numSegments);      // 現在の角度
                    float angle2 = (float)((seg + 1) * 360.0 / numSegments); // 次の角度

                    netDxf.Vector2 p1 = GetEllipsePoint(center, ellipse.MajorAxis, ellipse.MinorAxis, angle1, ellipse.Rotation);
                    netDxf.Vector2 p2 = GetEllipsePoint(center, ellipse.MajorAxis, ellipse.MinorAxis, angle2, ellipse.Rotation);

                    sx = (Math.Abs((float)p1.X) <= 0.000001) ? 0 : (float)p1.X;
                    sy = (Math.Abs((float)p1.Y) <= 0.000001) ? 0 : (float)p1.Y;
                    ex = (Math.Abs((float)p2.X) <= 0.000001) ? 0 : (float)p2.X;
                    ey = (Math.Abs((float)p2.Y) <= 0.000001) ? 0 : (float)p2.Y;

                    GL.Vertex3(0.01 * (ps + ox), 0.01 * (sx + oy), 0.01 * (sy + oz));
                    GL.Vertex3(0.01 * (cps + ox), 0.01 * (ex + oy), 0.01 * (ey + oz));
                }
            }

            //スプライン
            foreach (Spline spline in dxf.Entities.Splines)
            {
                double step = double.Parse(Properties.Settings.Default.D_F1tSPL);    // Tを補間分割
                List<netDxf.Vector2> points = new List<netDxf.Vector2>();

                // スプラインの始点と終点を取得
                double tMin = spline.Knots[0];
                double tMax = spline.Knots[spline.Knots.Length - 1];

                // 始点の座標を追加
                netDxf.Vector3 startPoint = EvaluateSplinePoint(spline, tMin);
                points.Add(new netDxf.Vector2(startPoint.X, startPoint.Y));

                double t = tMin;
                netDxf.Vector3? lastAddedPoint = startPoint;
                while (t < tMax)
                {
                    t += step;
                    if (t > tMax)
                        t = tMax;// 終点を超えた場合、終点を指定

                    // スプラインの評価ポイントを取得
                    netDxf.Vector3 point = EvaluateSplinePoint(spline, t);

                    //「点を制御する」フラグ（HasValueプロパティ）が設定されていない
                    //距離＋制御点が近い時はスルー
                    if (lastAddedPoint == null || DistanceBetweenPoints(lastAddedPoint.Value, point) > 1e-6)
                    {
                        // xとyの値を追加
                        points.Add(new netDxf.Vector2(point.X, point.Y));
                        lastAddedPoint = point;  // 最後に追加した点を更新
                    }
                }

                // 終点の座標を追加
                netDxf.Vector3 endPoint = EvaluateSplinePoint(spline, tMax);

                // 最後に追加した点と終点の距離をチェック
                if (DistanceBetweenPoints(lastAddedPoint.Value, endPoint) > 1e-6)
                {
                    points.Add(new netDxf.Vector2(endPoint.X, endPoint.Y));
                }

                for (int p = 0; p < points.Count - 1; p++)
                {
                    netDxf.Vector2 p1 = points[p];
                    netDxf.Vector2 p2 = points[p + 1];

                    if (!p1.Equals(p2))
                    {
                        GL.Vertex3(0.01 * (ps + ox), 0.01 * (p1.X + oy), 0.01 * (p1.Y + oz));
                        GL.Vertex3(0.01 * (cps + ox), 0.01 * (p2.X + oy), 0.01 * (p2.Y + oz));
                    }
                }
            }

            GL.End();
        }

        //オフセット出力（直線・円弧）
        public static void OffsetLine(float sx, float sy, float ex, float ey, float offset, out float osx, out float osy, out float oex, out float oey)
        {
            double dx = ex - sx;
            double dy = ey - sy;
            double len = Math.Sqrt(dx * dx + dy * dy);

            // 左に90度回転したベクトル
            double scaleX = -dy / len * offset;
            double scaleY = dx / len * offset;

            osx = (float)(sx + scaleX);
            osy = (float)(sy + scaleY);
            oex = (float)(ex + scaleX);
            oey = (float)(ey + scaleY);
        }

        public static void OffsetArc(float cx, float cy, float radius, float startAngle, float endAngle, float offset, out float startX, out float startY, out float endX, out float endY, out float newRadius)
        {
            newRadius = radius + offset;

            startX = cx + newRadius * (float)Math.Cos(startAngle * Math.PI / 180);
            startY = cy + newRadius * (float)Math.Sin(startAngle * Math.PI / 180);
            endX = cx + newRadius * (float)Math.Cos(endAngle * Math.PI / 180);
            endY = cy + newRadius * (float)Math.Sin(endAngle * Math.PI / 180);
        }

        //**************************/
        #region    --------CAM設定
        //circle方向ラジオボタン　表示・非表示
        private void radioButtonCAM_Cen_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonCAM_Cir.Checked)
            {
                textBoxCAM_Cir.Visible = true;
                labelCAM_Cir1.Visible = true;
                labelCAM_Cir2.Visible = true;
            }
            else
            {
                textBoxCAM_Cir.Visible = false;
                labelCAM_Cir1.Visible = false;
                labelCAM_Cir2.Visible = false;
            }
        }
        #endregion
        //**************************/
        //------置換ボタン
        private void 置換ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            if (form6 == null || form6.IsDisposed)
            {
                form6 = new Form6();
                form6.MaximizeBox = false;
            }
            form6.Show();
            form6.Activate();
            form6.F6textBox1.Text = this.textBox1.Text;
            Properties.Settings.Default.D_F6textBox1First = this.textBox1.Text;
            Form1Instance = this; //他Formへの手渡しチェンネル
        }
        //-------------------tabcontrol切換時
        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {   labelCAM_AppF.Visible = false;
            textBoxCAM_AppF.Visible = false;
            if (tabControl2.SelectedTab == tabPage5 && !radioButtonCAM_Cir.Checked)
            {
                textBoxCAM_Cir.Visible = false;
                labelCAM_Cir1.Visible = false;
                labelCAM_Cir2.Visible = false;
                checkBoxOffset.Visible = true;
                groupBoxOffset.Visible = true;
                buttonG4142.Visible = false;
                checkBoxE_Cr.Visible = false;
                checkBoxE_Cr.Enabled = false;
                checkBoxNTouch.Location = new Point(6, 6);
            }
            else if(tabControl2.SelectedTab == tabPage5)
            {
                checkBoxOffset.Visible = true;
                groupBoxOffset.Visible = true;
                buttonG4142.Visible = false;
                checkBoxE_Cr.Visible = false;
                checkBoxE_Cr.Enabled = false;
                checkBoxNTouch.Location = new Point(6, 6);
            }
            else if(tabControl2.SelectedTab == tabPage6)
            {
                textBoxCAM_Cir.Visible = true;
                labelCAM_Cir1.Visible = true;
                labelCAM_Cir2.Visible = true;
                checkBoxOffset.Visible = false;
                groupBoxOffset.Visible = false;
                buttonG4142.Visible = true;
                if (buttonG4142.BackColor == Color.GreenYellow) checkBoxE_Cr.Enabled = true;
                checkBoxE_Cr.Visible = true;
                labelCAM_AppF.Visible = true;
                textBoxCAM_AppF.Visible = true;
                checkBoxNTouch.Location = new Point(133, 6);
            }
        }
        //---textBoxCR:Reset button
        private void buttonCr_Click(object sender, EventArgs e)
        {
            textBoxGrblRe.Text = "";
        }
        //---textBoxCR:Setting 表示button
        private void buttonSS_Click(object sender, EventArgs e)
        {
            GrblTextSend("$$");
        }
        //---textBoxSendF:F値置換　button
        private void buttonF_Click(object sender, EventArgs e)
        {
            textBoxSendF.BackColor = SystemColors.Window; // 背景色リセット

            string newFStr = textBoxSendF.Text.Trim();
            // 数値チェック（0より大きい数値）
            if (!double.TryParse(newFStr, out double newF) || newF <= 0)
            {
                textBoxSendF.BackColor = Color.OrangeRed;
                MessageBox.Show("F > 0 の数値にしてください", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!textBox1.Text.Contains("F")) return;

            string text = textBox1.Text;
            string[] lines = text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

            StringBuilder sb = new StringBuilder();
            foreach (string line in lines)
            {
                if (line.Contains("G38.2"))
                {
                    sb.AppendLine(line);
                    continue;
                }
                if (Regex.IsMatch(line, @"F\d+(\.\d+)?"))
                {
                    string newLine = Regex.Replace(line, @"F\d+(\.\d+)?", $"F{newFStr}");
                    sb.AppendLine(newLine);
                }
                else
                {
                    sb.AppendLine(line);
                }
            }

            textBox1.Text = sb.ToString();
        }
        
        
        
        
        #region//--------ギアーマクロ コード生成--------- 
        //ギアー作図
        //--------------------------------
        private void buttonMakeGear_Click(object sender, EventArgs e)
        {
            if (textBoxGm.BackColor == Color.OrangeRed ||
                textBoxGz.BackColor == Color.OrangeRed ||
                textBoxGx.BackColor == Color.OrangeRed ||
                textBoxTipA.BackColor == Color.OrangeRed ||
                textBoxRootA.BackColor == Color.OrangeRed ||
                textBoxChaTip.BackColor == Color.OrangeRed ||
                textBoxChaRoot.BackColor == Color.OrangeRed ||
                textBoxGSX.BackColor == Color.OrangeRed ||
                textBoxGSY.BackColor == Color.OrangeRed ||
                textBoxGSD.BackColor == Color.OrangeRed ||
                textBoxFirDeg.BackColor == Color.OrangeRed ||
                textBoxSeg.BackColor == Color.OrangeRed ||
                textBoxGCD.BackColor == Color.OrangeRed)
            {
                MessageBox.Show($"入力設定が不完全です。");
                return;
            }
            MakeGear();//コード作成
            // textBox1 の末尾にスクロール
            textBox1.SelectionStart = textBox1.Text.Length;
            textBox1.ScrollToCaret();

            //自動Dxf化
            GetTextIfo_Text1();
            if (dxfAText.Entities.Lines.Count()!=0 || dxfAText.Entities.Arcs.Count() != 0 || dxfAText.Entities.Circles.Count() != 0)
            {
                button2.Visible=buttonOLeG.Visible=buttonOLsG.Visible = true;
            }
            Graphic_OpenTK_DXF();
        }

        #endregion
        //--------------------------
    }

}
