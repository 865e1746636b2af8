// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
// SOLBENEX imports these namespaces with `using` but uses nothing from them; an internal type
// in each makes the namespace exist.
namespace netDxf.Blocks
{
    internal static class NamespacePlaceholder { }
}

namespace netDxf.Objects
{
    internal static class NamespacePlaceholder { }
}

namespace netDxf.Header
{
    internal static class NamespacePlaceholder { }
}
