using Microsoft.Xna.Framework;

namespace DreamEngine
{
    /// <summary>
    /// Something with a screen rectangle for hit tests.
    /// </summary>
    public interface IBoundingBox
    {
        Rectangle Box { get; }
    }
}
