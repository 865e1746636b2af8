// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
namespace netDxf.Tables
{
    /// <summary>A drawing layer; entities refer to one by object.</summary>
    public sealed class Layer
    {
        internal Layer(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
