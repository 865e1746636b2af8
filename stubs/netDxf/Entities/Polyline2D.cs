// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
using System.Collections.Generic;
using System.Linq;

namespace netDxf.Entities
{
    /// <summary>A 2D polyline (LWPOLYLINE, or a 2D POLYLINE with its VERTEX records), read from a file only.</summary>
    public sealed class Polyline2D : EntityObject
    {
        internal Polyline2D(bool isClosed)
        {
            IsClosed = isClosed;
        }

        public bool IsClosed { get; }

        public List<Polyline2DVertex> Vertexes { get; private set; } = new List<Polyline2DVertex>();

        public override object Clone()
        {
            var copy = (Polyline2D)base.Clone();
            copy.Vertexes = Vertexes.Select(v => new Polyline2DVertex(v.Position, v.Bulge)).ToList();
            return copy;
        }
    }

    public sealed class Polyline2DVertex
    {
        internal Polyline2DVertex(Vector2 position, double bulge)
        {
            Position = position;
            Bulge = bulge;
        }

        public Vector2 Position { get; internal set; }

        /// <summary>Tangent of a quarter of the arc angle to the next vertex; 0 is a straight segment.</summary>
        public double Bulge { get; internal set; }
    }
}
