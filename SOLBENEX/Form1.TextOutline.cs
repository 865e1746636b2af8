/*
 * Maps GDI+ glyph outline points into drawing coordinates. ScaleTurn shifts a point by moveX and
 * moveY, flips y against maxY, multiplies by the scale and rotates about the origin. The
 * per-character RotatePoint then adds the cell centre (cx, cy), while the whole-string RotatePoint
 * and TransformPoint apply ScaleTurn alone. CalculateBounds supplies the extents from which
 * callers derive those offsets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SOLBENEX
{
    // 1文字の置き位置 (cx, cy が回転中心、maxY は上下反転の基準、moveX/moveY は文字中心への移動量)
    public struct GlyphPlacement
    {
        public float cx, cy, maxY, moveX, moveY;
    }

    // 文字ごとの倍率と回転角 (度)
    public struct TextTransform
    {
        public float scaleXY, rotateAngleDeg;
    }

    // 文字列全体の倍率・移動量・反転基準・回転角 (度)
    public struct OutlineTransform
    {
        public float scaleXY, moveX, moveY, maxY, rotateAngleDeg;
    }

    public partial class Form1 : Form
    {
        // 点列の外接矩形 (GDI+ 座標: top が y の最小)
        private static (float left, float top, float right, float bottom) CalculateBounds(PointF[] points)
        {
            // Starting from the extreme values lets the first point set all four edges; an empty
            // array returns them unchanged, so left exceeds right.
            float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
            foreach (var p in points)
            {
                left = Math.Min(left, p.X); right = Math.Max(right, p.X);
                top = Math.Min(top, p.Y); bottom = Math.Max(bottom, p.Y);
            }
            return (left, top, right, bottom);
        }

        // 上下を反転して中心へ寄せ、倍率を掛け、原点回りに回す
        private static PointF ScaleTurn(PointF p, float moveX, float moveY, float maxY, float scale, float angleDeg)
        {
            float x = (p.X + moveX) * scale;
            // With maxY 80, moveY -40 and scale 0.5, a point at y = 0 becomes 20 and one at y = 80
            // becomes -20.
            float y = (maxY - p.Y + moveY) * scale;
            double a = angleDeg * Math.PI / 180.0;
            return new PointF((float)(x * Math.Cos(a) - y * Math.Sin(a)), (float)(x * Math.Sin(a) + y * Math.Cos(a)));
        }

        // 1文字分: 文字の中心で回してから置き位置 (cx, cy) へ
        private static PointF RotatePoint(PointF p, ref TextTransform t, ref GlyphPlacement g)
        {
            PointF q = ScaleTurn(p, g.moveX, g.moveY, g.maxY, t.scaleXY, t.rotateAngleDeg);
            return new PointF(q.X + g.cx, q.Y + g.cy);
        }

        // 文字列全体: 中心を原点にして回す
        private static PointF RotatePoint(PointF p, ref OutlineTransform t)
        {
            return TransformPoint(p, ref t);
        }

        // 文字列全体 (ベジェ分割なしの経路): 同じく倍率・移動・回転
        private static PointF TransformPoint(PointF p, ref OutlineTransform t)
        {
            return ScaleTurn(p, t.moveX, t.moveY, t.maxY, t.scaleXY, t.rotateAngleDeg);
        }
    }
}
