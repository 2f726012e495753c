/*
 * Contract for reading an InputGeometry from a file given by name.
 */
using TriangleNet.Geometry;

namespace TriangleNet.IO
{
    public interface IGeometryFormat
    {
        InputGeometry Read(string filename);
    }
}
