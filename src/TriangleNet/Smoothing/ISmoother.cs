/*
 * Smoothing contract with a single parameterless Smooth call that returns nothing.
 */
namespace TriangleNet.Smoothing
{
    public interface ISmoother
    {
        void Smooth();
    }
}
