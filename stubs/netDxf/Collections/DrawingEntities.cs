// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
using System.Collections.Generic;
using System.Linq;
using netDxf.Entities;

namespace netDxf.Collections
{
    /// <summary>The entities of a document, kept in insertion order.</summary>
    public sealed class DrawingEntities
    {
        private readonly List<EntityObject> items = new List<EntityObject>();

        internal DrawingEntities() { }

        public IEnumerable<EntityObject> All => items.AsReadOnly();
        public IEnumerable<Line> Lines => items.OfType<Line>();
        public IEnumerable<Arc> Arcs => items.OfType<Arc>();
        public IEnumerable<Circle> Circles => items.OfType<Circle>();
        public IEnumerable<Ellipse> Ellipses => items.OfType<Ellipse>();
        public IEnumerable<Polyline2D> Polylines2D => items.OfType<Polyline2D>();
        public IEnumerable<Spline> Splines => items.OfType<Spline>();

        public void Add(EntityObject entity)
        {
            items.Add(entity);
        }

        /// <summary>Removes this very object; false if the document does not hold it.</summary>
        public bool Remove(EntityObject entity)
        {
            int index = items.FindIndex(e => ReferenceEquals(e, entity));
            if (index < 0) return false;
            items.RemoveAt(index);
            return true;
        }

        /// <summary>Removes every object given (by identity); the sequence may be a view of this collection.</summary>
        public void Remove(IEnumerable<EntityObject> entities)
        {
            var set = new HashSet<EntityObject>(entities);
            items.RemoveAll(set.Contains);
        }
    }
}
