// Stand-in for the Triangle.NET types that the fragments under src/TriangleNet name but do not define (names only; nothing calls them).
namespace TriangleNet
{
	public class Mesh { }
}

namespace TriangleNet.Data
{
	public class Vertex : TriangleNet.Geometry.Point { }

	public interface ITriangle { }
}

namespace TriangleNet.Geometry
{
	public class Point { }

	public class InputGeometry { }
}

namespace TriangleNet.Tools
{
	public class VoronoiRegion { }
}
