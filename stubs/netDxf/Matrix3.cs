// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
using System;

namespace netDxf
{
    /// <summary>A 3x3 matrix, row-major, applied to column vectors.</summary>
    public struct Matrix3
    {
        private readonly double m11, m12, m13, m21, m22, m23, m31, m32, m33;

        private Matrix3(double m11, double m12, double m13, double m21, double m22, double m23, double m31, double m32, double m33)
        {
            this.m11 = m11; this.m12 = m12; this.m13 = m13;
            this.m21 = m21; this.m22 = m22; this.m23 = m23;
            this.m31 = m31; this.m32 = m32; this.m33 = m33;
        }

        /// <summary>Counter-clockwise rotation about the Z axis by the given angle in radians.</summary>
        public static Matrix3 RotationZ(double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return new Matrix3(c, -s, 0, s, c, 0, 0, 0, 1);
        }

        public static Vector3 operator *(Matrix3 m, Vector3 v) =>
            new Vector3(m.m11 * v.X + m.m12 * v.Y + m.m13 * v.Z,
                        m.m21 * v.X + m.m22 * v.Y + m.m23 * v.Z,
                        m.m31 * v.X + m.m32 * v.Y + m.m33 * v.Z);
    }
}
