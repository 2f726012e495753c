/*
 * Enumerations for the TriangleNet mesh code. The direction-finding, vertex-insertion and
 * point-location outcomes are internal. Node numbering, algorithm choice and vertex kinds are
 * public.
 */
namespace TriangleNet
{
    internal enum FindDirectionResult
    {
        Within,
        Leftcollinear,
        Rightcollinear
    }

    internal enum InsertVertexResult
    {
        Successful,
        Encroaching,
        Violating,
        Duplicate
    }

    /// <summary>
    /// Tells where a located point lies: inside a triangle, on an edge, on a vertex, or outside.
    /// </summary>
    internal enum LocateResult
    {
        InTriangle,
        OnEdge,
        OnVertex,
        Outside
    }

    public enum NodeNumbering
    {
        None,
        Linear,
        CuthillMcKee
    }

    public enum TriangulationAlgorithm
    {
        Dwyer,
        Incremental,
        SweepLine
    }

    public enum VertexType
    {
        InputVertex,
        SegmentVertex,
        FreeVertex,
        DeadVertex,
        UndeadVertex
    }
}
