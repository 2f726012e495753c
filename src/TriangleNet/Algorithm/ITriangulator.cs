/*
 * Contract for a mesh triangulation algorithm that returns an int result.
 */
using TriangleNet.Data;

namespace TriangleNet.Algorithm
{
    public interface ITriangulator
    {
        int Triangulate(Mesh mesh);
    }
}
