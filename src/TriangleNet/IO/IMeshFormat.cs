/*
 * Contract to import a Mesh from a named file and write one back.
 */
namespace TriangleNet.IO
{
    public interface IMeshFormat
    {
        Mesh Import(string filename);
        void Write(Mesh mesh, string filename);
    }
}
