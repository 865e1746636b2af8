// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
namespace netDxf.Entities
{
    /// <summary>A circular arc running counter-clockwise from StartAngle to EndAngle (degrees).</summary>
    public sealed class Arc : EntityObject
    {
        public Arc(Vector2 center, double radius, double startAngle, double endAngle)
            : this(new Vector3(center.X, center.Y, 0), radius, startAngle, endAngle) { }

        internal Arc(Vector3 center, double radius, double startAngle, double endAngle)
        {
            Center = center;
            Radius = radius;
            StartAngle = startAngle;
            EndAngle = endAngle;
        }

        public Vector3 Center { get; set; }
        public double Radius { get; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
    }
}
