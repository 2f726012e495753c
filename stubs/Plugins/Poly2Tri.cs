// Stand-in for the Poly2Tri types that the fragments under src/Poly2Tri name but do not define (names only; nothing calls them).
namespace Poly2Tri.Triangulation
{
	public class TriangulationPoint { }

	public abstract class TriangulationContext { }
}

namespace Poly2Tri.Triangulation.Delaunay
{
	public class DelaunayTriangle { }
}
