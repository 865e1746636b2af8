// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
using netDxf.Tables;

namespace netDxf.Entities
{
    /// <summary>Base of every drawing entity.</summary>
    public abstract class EntityObject
    {
        internal EntityObject() { }

        /// <summary>The entity's layer; "0" unless the entity was read from a file.</summary>
        public Layer Layer { get; internal set; } = new Layer("0");

        /// <summary>An independent copy with the same values (the layer object is shared).</summary>
        public virtual object Clone() => MemberwiseClone();
    }
}
