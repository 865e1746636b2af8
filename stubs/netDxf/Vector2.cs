// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
using System;

namespace netDxf
{
    /// <summary>A 2D point or direction.</summary>
    public struct Vector2
    {
        public Vector2(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }

        /// <summary>Length of the vector.</summary>
        public double Modulus() => Math.Sqrt(X * X + Y * Y);

        public bool Equals(Vector2 other) => X == other.X && Y == other.Y;

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);
        public static Vector2 operator *(Vector2 v, double s) => new Vector2(v.X * s, v.Y * s);
        public static Vector2 operator /(Vector2 v, double s) => new Vector2(v.X / s, v.Y / s);
    }
}
