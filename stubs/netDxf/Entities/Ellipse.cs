// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
namespace netDxf.Entities
{
    /// <summary>An ellipse, read from a file only.</summary>
    public sealed class Ellipse : EntityObject
    {
        internal Ellipse(Vector3 center, double majorAxis, double minorAxis, double rotation)
        {
            Center = center;
            MajorAxis = majorAxis;
            MinorAxis = minorAxis;
            Rotation = rotation;
        }

        public Vector3 Center { get; }

        /// <summary>Full length of the major axis (twice the semi-axis).</summary>
        public double MajorAxis { get; }

        /// <summary>Full length of the minor axis (twice the semi-axis).</summary>
        public double MinorAxis { get; }

        /// <summary>Angle of the major axis from the X axis, in degrees.</summary>
        public double Rotation { get; }
    }
}
