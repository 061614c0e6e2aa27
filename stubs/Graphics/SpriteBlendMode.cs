// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Graphics.SpriteBlendMode, which MonoGame lacks.
// The SpriteBatch.Begin extensions map it to a MonoGame BlendState.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// How SpriteBatch blends sprites: None leaves the blend state to RenderState, AlphaBlend is
    /// SrcAlpha/InvSrcAlpha on non-premultiplied content, Additive is SrcAlpha/One.
    /// </summary>
    public enum SpriteBlendMode
    {
        None,
        AlphaBlend,
        Additive
    }
}
