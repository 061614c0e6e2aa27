// Stand-in for XNA 3.1's RenderTarget2D.GetTexture() and GraphicsDevice.SetRenderTarget(int,
// RenderTarget2D), which MonoGame lacks. A MonoGame RenderTarget2D is itself a Texture2D, and only
// target index 0 is used.

namespace Microsoft.Xna.Framework.Graphics
{
    public static class RenderTargetExtensions
    {

        public static Texture2D GetTexture(this RenderTarget2D renderTarget)
        {
            return renderTarget;
        }

        public static void SetRenderTarget(this GraphicsDevice device, int renderTargetIndex, RenderTarget2D renderTarget)
        {
            device.SetRenderTarget(renderTarget);
        }
    }
}
