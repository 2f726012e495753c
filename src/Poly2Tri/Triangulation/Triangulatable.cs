/*
 * TriangulationMode chooses unconstrained, constrained or polygon triangulation. Triangulatable
 * exposes the input points and its mode, and collects the resulting DelaunayTriangle list through
 * add and clear calls. PrepareTriangulation receives the TriangulationContext.
 */
using System.Collections.Generic;
using Poly2Tri.Triangulation.Delaunay;

namespace Poly2Tri.Triangulation
{
    public enum TriangulationMode
    {
        Unconstrained,
        Constrained,
        Polygon
    }

    public interface Triangulatable
    {
        IList<TriangulationPoint> Points { get; }
        IList<DelaunayTriangle> Triangles { get; }
        TriangulationMode TriangulationMode { get; }

        void PrepareTriangulation(TriangulationContext tcx);

        void AddTriangle(DelaunayTriangle t);
        void AddTriangles(IEnumerable<DelaunayTriangle> list);
        void ClearTriangles();
    }
}
