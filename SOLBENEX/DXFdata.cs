namespace SOLBENEX
{
    /// <summary>
    /// DXF 要素 1 つ分 (lac: 0 直線, 1 切断直線, 2 CW 円弧, 3 CCW 円弧, 4 円)
    /// </summary>
    public class DXFdata
    {
        public int lac;
        public float sx, sy, ex, ey, cx, cy, r, sa, ea;

        public DXFdata(int lac, float sx, float sy, float ex, float ey, float cx, float cy, float r, float sa, float ea)
        {
            this.lac = lac; this.sx = sx; this.sy = sy; this.ex = ex; this.ey = ey;
            this.cx = cx; this.cy = cy; this.r = r; this.sa = sa; this.ea = ea;
        }
    }

    /// <summary>
    /// 領域走査線 1 本分 (始点 x1,y1 → 終点 x2,y2)
    /// </summary>
    public class ScanningLdata
    {
        public float x1, y1, x2, y2;

        public ScanningLdata(float x1, float y1, float x2, float y2)
        {
            this.x1 = x1; this.y1 = y1; this.x2 = x2; this.y2 = y2;
        }
    }

    /// <summary>
    /// NC 解析範囲の最大・最小座標 (MaxV / MinV)
    /// </summary>
    public struct XYZ
    {
        public float x, y, z;
    }
}
