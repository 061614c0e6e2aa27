// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Graphics.SaveStateMode, which MonoGame lacks.
// Accepted by the SpriteBatch.Begin extensions and ignored: MonoGame's SpriteBatch never restores
// device state, and every Begin sets its own.

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SaveStateMode
    {
        None,
        SaveState
    }
}
