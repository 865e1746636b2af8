// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
namespace netDxf.Entities
{
    public sealed class Circle : EntityObject
    {
        public Circle(Vector2 center, double radius)
            : this(new Vector3(center.X, center.Y, 0), radius) { }

        public Circle(Vector3 center, double radius)
        {
            Center = center;
            Radius = radius;
        }

        public Vector3 Center { get; set; }
        public double Radius { get; }
    }
}
