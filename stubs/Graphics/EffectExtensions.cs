// Stand-in for XNA 3.1's Effect.Begin/End and EffectPass.Begin/End, which MonoGame lacks.
// Effect.Begin/End do nothing; EffectPass.Begin applies the pass, EffectPass.End does nothing.

namespace Microsoft.Xna.Framework.Graphics
{
    public static class EffectExtensions
    {

        public static void Begin(this Effect effect)
        {
        }

        public static void End(this Effect effect)
        {
        }

        public static void Begin(this EffectPass pass)
        {
            pass.Apply();
        }

        public static void End(this EffectPass pass)
        {
        }
    }
}
