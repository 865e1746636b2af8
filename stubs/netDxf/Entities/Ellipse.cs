// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
namespace netDxf.Entities
{
    /// <summary>An ellipse, read from a file only.</summary>
    public sealed class Ellipse : EntityObject
    {
        internal Ellipse(Vector3 center, double majorAxis, double minorAxis, double rotation, double startAngle, double endAngle)
        {
            StartAngle = startAngle;
            EndAngle = endAngle;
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

        /// <summary>Start and end of an elliptical arc: parameter angles in degrees (DXF codes 41
        /// and 42); equal ends mean the full ellipse.</summary>
        public double StartAngle { get; }

        public double EndAngle { get; }
    }
}
