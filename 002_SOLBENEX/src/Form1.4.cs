using OpenTK.Graphics.OpenGL;
using System;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;
using System.Windows;
using Microsoft.VisualBasic.Devices;
using Microsoft.SqlServer.Server;
using System.Linq;

namespace SOLBENEX {
	public partial class Form1 : Form	{
		public void DxfOpenPinkG17(string sFileName) {
			int tm00;              // 回数
			int ii00;
			float fth1, fth2;
			float Zs = 0, Ze = 0;
			DxfDocument dxf;

			float sx, sy, ex, ey, cx, cy, r1;
			float ofx = Properties.Settings.Default.D_DxfX;     // DXFオフセットXの相当量
			float ofy = Properties.Settings.Default.D_DxfY;
			float ofz = Properties.Settings.Default.D_DxfZ;

			try {
				dxf = DxfDocument.Load(sFileName);
			} catch (Exception exc) when (exc.Message.Contains("DXF file version not supported")) {
				dxf = DxfTextChange(sFileName);
			} catch (Exception exc) {
				MessageBox.Show($"DXF形式のファイルを読込む際にエラーが発生しました:\n{exc.Message}", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			GL.LineWidth(1f);
			GL.Color3(0.9, 0.5, 0.9);
			GL.Begin(BeginMode.Lines);

			foreach (var line in dxf.Entities.Lines) {   //////////////////// Line
				sx = Math.Abs((float)line.StartPoint.X) <= 1e-06f ? 0 : (float)line.StartPoint.X;
				sy = Math.Abs((float)line.StartPoint.Y) <= 1e-06f ? 0 : (float)line.StartPoint.Y;

				ex = Math.Abs((float)line.EndPoint.X) <= 1e-06f ? 0 : (float)line.EndPoint.X;
				ey = Math.Abs((float)line.EndPoint.Y) <= 1e-06f ? 0 : (float)line.EndPoint.Y;


				GL.Vertex3((sx + ofx) * 0.01f, (sy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
				GL.Vertex3((ex + ofx) * 0.01f, (ey + ofy) * 0.01f, (Ze + ofz) * 0.01f);

			}

			foreach (var arc in dxf.Entities.Arcs) {  //////////////// Arc

				cx = Math.Abs((float)arc.Center.X) <= 1e-06f ? 0 : (float)arc.Center.X;
				cy = Math.Abs((float)arc.Center.Y) <= 1e-06f ? 0 : (float)arc.Center.Y;
				r1 = Math.Abs((float)arc.Radius) <= 1e-06f ? 0 : (float)arc.Radius;
				fth1 = Math.Abs((float)arc.StartAngle) <= 1e-06f ? 0 : (float)arc.StartAngle;
				fth2 = Math.Abs((float)arc.EndAngle) <= 1e-06f ? 0 : (float)arc.EndAngle;

				// 中心点からのAngle0, Angle1の方向にに対する始点と終点を計算
				sx = cx + r1 * (float)Math.Cos(fth1 * Math.PI / 180.0);
				sy = cy + r1 * (float)Math.Sin(fth1 * Math.PI / 180.0);
				ex = cx + r1 * (float)Math.Cos(fth2 * Math.PI / 180.0);
				ey = cy + r1 * (float)Math.Sin(fth2 * Math.PI / 180.0);

				sx = Math.Abs(sx) <= 1e-06f ? 0 : sx; // 値を丸めてデフォルトを確認
				sy = Math.Abs(sy) <= 1e-06f ? 0 : sy;
				ex = Math.Abs(ex) <= 1e-06f ? 0 : ex;
				ey = Math.Abs(ey) <= 1e-06f ? 0 : ey;



				if (fth1 < fth2) {
					tm00 = (int)((fth2 - fth1) / 10f) + 0;
					if (tm00 != 0) {
						GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
						GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + 0.1745329f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + 0.1745329f)) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);

						for (ii00 = 1; ii00 < tm00; ii00++) {
							GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
							GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)(ii00 + 1)))) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)(ii00 + 1)))) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
						}

						GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
						GL.Vertex3((r1 * (float)Math.Cos((double)(fth2 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth2 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Ze + ofz) * 0.01f);

					} else {

						GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
						GL.Vertex3((r1 * (float)Math.Cos((double)(fth2 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth2 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Ze + ofz) * 0.01f);
					}

				} else {
					tm00 = (int)((360 - fth1 + fth2) / 10f) + 0;


					if (tm00 != 0) {
						GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
						GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + 0.1745329f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + 0.1745329f)) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);

						for (ii00 = 1; ii00 < tm00; ii00++) {
							GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
							GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)(ii00 + 1)))) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)(ii00 + 1)))) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
						}

						GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
						GL.Vertex3((r1 * (float)Math.Cos((double)(fth2 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth2 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Ze + ofz) * 0.01f);
					} else {
						GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
						GL.Vertex3((r1 * (float)Math.Cos((double)(fth2 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth2 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Ze + ofz) * 0.01f);
					}
				}

			}

			foreach (var circle in dxf.Entities.Circles) {   //////////////////// Circle Pink  	工具
				cx = Math.Abs((float)circle.Center.X) <= 1e-06f ? 0 : (float)circle.Center.X;
				cy = Math.Abs((float)circle.Center.Y) <= 1e-06f ? 0 : (float)circle.Center.Y;
				r1 = Math.Abs((float)circle.Radius) <= 1e-06f ? 0 : (float)circle.Radius;


				// 円は0度から360度まで描画
				sx = cx + r1 * (float)Math.Cos(0);
				sy = cy + r1 * (float)Math.Sin(0);

				for (ii00 = 0; ii00 < 36; ii00++) {
					GL.Vertex3((r1 * (float)Math.Cos((double)(0.1745329f * (float)ii00)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(0.1745329f * (float)ii00)) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
					GL.Vertex3((r1 * (float)Math.Cos((double)(0.1745329f * (float)(ii00 + 1))) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(0.1745329f * (float)(ii00 + 1))) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
				}
			}

			foreach (var pline in dxf.Entities.Polylines2D) {    ///////////////////// Polylines  Pink
				float firstX = 0f, firstY = 0f;
				bool closed = true;

				if (pline.IsClosed == false) closed = false;

				for (int i = 0; i < pline.Vertexes.Count; i++) {
					var currentVertex = pline.Vertexes[i];
					var nextVertex = pline.Vertexes[(i + 1) % pline.Vertexes.Count];

					sx = Math.Abs((float)currentVertex.Position.X) <= 1e-06f ? 0 : (float)currentVertex.Position.X;
					sy = Math.Abs((float)currentVertex.Position.Y) <= 1e-06f ? 0 : (float)currentVertex.Position.Y;
					ex = Math.Abs((float)nextVertex.Position.X) <= 1e-06f ? 0 : (float)nextVertex.Position.X;
					ey = Math.Abs((float)nextVertex.Position.Y) <= 1e-06f ? 0 : (float)nextVertex.Position.Y;

					if (closed == false && i == 0) {
						firstX = sx;
						firstY = sy;
					}

					// 直線描画条件の判定
					if (currentVertex.Bulge == 0) {
						if (closed == true) {
							GL.Vertex3((sx + ofx) * 0.01f, (sy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
							GL.Vertex3((ex + ofx) * 0.01f, (ey + ofy) * 0.01f, (Ze + ofz) * 0.01f);
						} else {
							if ((ex != firstX) || (ey != firstY)) {
								GL.Vertex3((sx + ofx) * 0.01f, (sy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
								GL.Vertex3((ex + ofx) * 0.01f, (ey + ofy) * 0.01f, (Ze + ofz) * 0.01f);
							}
						}
					} else {
						double bulge = currentVertex.Bulge;
						double chordLength = Math.Sqrt(Math.Pow((ex - sx), 2) + Math.Pow((ey - sy), 2));

						double bova = Math.Abs(bulge) * chordLength / 2;
						r1 = (float)((Math.Pow(chordLength, 2) / (8 * bova)) + (bova * 0.5));

						double arcCenterX = (sx + ex) / 2.0f;
						double arcCenterY = (sy + ey) / 2.0f;
						double ofX = -(ey - sy) * (Math.Sqrt(r1 * r1 - (chordLength / 2) * (chordLength / 2)) / chordLength);
						double ofY = (ex - sx) * (Math.Sqrt(r1 * r1 - (chordLength / 2) * (chordLength / 2)) / chordLength);

						double signo = (bulge < 0) ? -1.0 : 1.0;
						if (Math.Abs(bulge) > 1.0) signo = signo * -1.0;

						cx = (float)(arcCenterX + (ofX * signo));
						cy = (float)(arcCenterY + (ofY * signo));

						double startAngle, endAngle;
						if (bulge < 0) {
							// 負のバルジでは始点と終点を入れ替える
							var tmp1 = sx;
							var tmp2 = sy;
							sx = ex;
							sy = ey;
							ex = tmp1;
							ey = tmp2;
						}
						startAngle = Math.Atan2(sy - cy, sx - cx);
						endAngle = Math.Atan2(ey - cy, ex - cx);

						fth1 = (float)(startAngle * 180.0 / Math.PI);
						fth2 = (float)(endAngle * 180.0 / Math.PI);

						if (fth1 < 0) fth1 = fth1 + 360f;
						if (fth2 < 0) fth2 = fth2 + 360f;

						if (fth1 < fth2) {
							tm00 = (int)((fth2 - fth1) / 10f) + 0;

							if (tm00 != 0) {
								GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
								GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + 0.1745329f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + 0.1745329f)) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);

								for (ii00 = 1; ii00 < tm00; ii00++) {
									GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
									GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)(ii00 + 1)))) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)(ii00 + 1)))) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
								}

								GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
								GL.Vertex3((r1 * (float)Math.Cos((double)(fth2 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth2 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Ze + ofz) * 0.01f);

							} else {

								GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
								GL.Vertex3((r1 * (float)Math.Cos((double)(fth2 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth2 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Ze + ofz) * 0.01f);
							}

						} else {
							tm00 = (int)((360 - fth1 + fth2) / 10f) + 0;


							if (tm00 != 0) {
								GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
								GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + 0.1745329f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + 0.1745329f)) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);

								for (ii00 = 1; ii00 < tm00; ii00++) {
									GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
									GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)(ii00 + 1)))) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)(ii00 + 1)))) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
								}

								GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f + (0.1745329f * (float)ii00))) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
								GL.Vertex3((r1 * (float)Math.Cos((double)(fth2 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth2 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Ze + ofz) * 0.01f);
							} else {
								GL.Vertex3((r1 * (float)Math.Cos((double)(fth1 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth1 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
								GL.Vertex3((r1 * (float)Math.Cos((double)(fth2 * 3.14159f / 180f)) + cx + ofx) * 0.01f, (r1 * (float)Math.Sin((double)(fth2 * 3.14159f / 180f)) + cy + ofy) * 0.01f, (Ze + ofz) * 0.01f);
							}

						}
						}
				}
			}



			foreach (var ellipse in dxf.Entities.Ellipses) {    //////////////// Ellipse Pink

				Vector2 center = new Vector2(ellipse.Center.X, ellipse.Center.Y);
				int divs = int.Parse(Properties.Settings.Default.D_F1tELL);

				for (int i = 0; i < divs; i++) {
					fth1 = (float)(i * 360.0 / divs);
					fth2 = (float)((i + 1) * 360.0 / divs);

					var p1 = GetEllipsePoint(center, ellipse.MajorAxis, ellipse.MinorAxis, fth1, ellipse.Rotation);
					var p2 = GetEllipsePoint(center, ellipse.MajorAxis, ellipse.MinorAxis, fth2, ellipse.Rotation);

					sx = Math.Abs((float)p1.X) <= 1e-06f ? 0 : (float)p1.X;
					sy = Math.Abs((float)p1.Y) <= 1e-06f ? 0 : (float)p1.Y;
					ex = Math.Abs((float)p2.X) <= 1e-06f ? 0 : (float)p2.X;
					ey = Math.Abs((float)p2.Y) <= 1e-06f ? 0 : (float)p2.Y;

					GL.Vertex3((sx + ofx) * 0.01f, (sy + ofy) * 0.01f, (Zs + ofz) * 0.01f);
					GL.Vertex3((ex + ofx) * 0.01f, (ey + ofy) * 0.01f, (Ze + ofz) * 0.01f);
					}
				}

			foreach (var spline in dxf.Entities.Splines) {    ///////////////// Spline Pink
				double step = double.Parse(Properties.Settings.Default.D_F1tSPL);   // 現状パラメータの参照有り

				// ステップ実行を保持すリストを格納(スプライン配列)
				var tSpl = spline.Knots[0];  // 開始位置
				var tEpl = spline.Knots[spline.Knots.Length - 1]; // 終了位置
				var Spl = EvaluateSplinePoint(spline, tSpl);
				var SplPoint = new System.Collections.Generic.List<Vector2> { new Vector2(Spl.X, Spl.Y) };
				double ttSpl = tSpl;
				Vector3? Splprev = Spl;

				//　start - end まで点をリストに、前の点の距離が一定以上なら、リストに格納
				while (ttSpl < tEpl) {
					ttSpl += step;
					if (ttSpl > tEpl) ttSpl = tEpl;

					var Sel = EvaluateSplinePoint(spline, ttSpl); // 実際の計算
					if (!Splprev.HasValue || DistanceBetweenPoints(Splprev.Value, Sel) > 1e-06) {
						SplPoint.Add(new Vector2(Sel.X, Sel.Y));
						Splprev = Sel;
					}
				}

				// 最後の値をリストの格納
				var Eel = EvaluateSplinePoint(spline, tEpl);
				if (DistanceBetweenPoints(Splprev.Value, Eel) > 1e-06) {
					SplPoint.Add(new Vector2(Eel.X, Eel.Y));
				}

				// リストを実行
				for (int i = 0; i < SplPoint.Count - 1; i++) {
					var sPoint = SplPoint[i];
					var nPoint = SplPoint[i + 1];



					if (!sPoint.Equals(nPoint)) {
						GL.Vertex3((sPoint.X + ofx) * 0.01f, (sPoint.Y + ofy) * 0.01f, (Zs + ofz) * 0.01f);
						GL.Vertex3((nPoint.X + ofx) * 0.01f, (nPoint.Y + ofy) * 0.01f, (Ze + ofz) * 0.01f);
					}
				}
				}
			GL.End();

		}
	}
}
