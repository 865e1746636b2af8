// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
namespace netDxf.Entities
{
    /// <summary>A B-spline given by degree, knot vector and control points, read from a file only.</summary>
    public sealed class Spline : EntityObject
    {
        internal Spline(short degree, double[] knots, Vector3[] controlPoints)
        {
            Degree = degree;
            Knots = knots;
            ControlPoints = controlPoints;
        }

        public short Degree { get; }
        public double[] Knots { get; private set; }
        public Vector3[] ControlPoints { get; private set; }

        public override object Clone()
        {
            var copy = (Spline)base.Clone();
            copy.Knots = (double[])Knots.Clone();
            copy.ControlPoints = (Vector3[])ControlPoints.Clone();
            return copy;
        }
    }
}
