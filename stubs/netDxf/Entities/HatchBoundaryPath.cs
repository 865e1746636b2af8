// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
namespace netDxf.Entities
{
    /// <summary>Empty: SOLBENEX names it only in a `using static` directive.</summary>
    public static class HatchBoundaryPath { }
}
