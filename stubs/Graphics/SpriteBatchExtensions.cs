// Stand-in for XNA 3.1's SpriteBatch.Begin overloads that take a SpriteBlendMode (and a
// SaveStateMode), which MonoGame lacks; they forward to MonoGame's Begin.

namespace Microsoft.Xna.Framework.Graphics
{
    public static class SpriteBatchExtensions
    {

        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, ToBlendState(spriteBatch, blendMode));
        }

        /// <summary>
        /// Always Immediate, whatever sortMode says: the state set after Begin (RenderState,
        /// EffectPass.Begin) then reaches the draws, as it did in XNA 3.1.
        /// </summary>
        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode,
            SpriteSortMode sortMode, SaveStateMode stateMode)
            {
            spriteBatch.Begin(SpriteSortMode.Immediate, ToBlendState(spriteBatch, blendMode));
        }

        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode,
            SpriteSortMode sortMode, SaveStateMode stateMode, Matrix transformMatrix)
            {
            spriteBatch.Begin(SpriteSortMode.Immediate, ToBlendState(spriteBatch, blendMode),
                null, null, null, null, transformMatrix);
        }

        static BlendState ToBlendState(SpriteBatch spriteBatch, SpriteBlendMode blendMode)
        {
            switch (blendMode)
            {
                case SpriteBlendMode.AlphaBlend:
                    // XNA 3.1 alpha blending: SrcAlpha/InvSrcAlpha.
                    return BlendState.NonPremultiplied;
                case SpriteBlendMode.Additive:
                    return BlendState.Additive;
                default:
                    // None: keep what the device has, which RenderState sets.
                    return spriteBatch.GraphicsDevice.BlendState;
            }
        }
    }
}
