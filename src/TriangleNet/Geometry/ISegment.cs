/*
 * Segment contract with two endpoint indices, a boundary value, and index-based vertex and
 * triangle lookup.
 */
using TriangleNet.Data;

namespace TriangleNet.Geometry
{
    public interface ISegment
    {
        int P0 { get; }
        int P1 { get; }
        int Boundary { get; }

        Vertex GetVertex(int index);
        ITriangle GetTriangle(int index);
    }
}
