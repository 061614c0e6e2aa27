// Stand-in for XNA 3.1's GraphicsDevice.RenderState, which MonoGame lacks: the blending fields
// PoodamoniumGame sets. MonoGame's BlendState objects are immutable, so each setter builds (or
// takes from a cache) the BlendState the fields describe and assigns it to the device. Alpha
// testing has no MonoGame equivalent: those fields are recorded and ignored.

using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Microsoft.Xna.Framework.Graphics
{
    public sealed class RenderState
    {

        readonly GraphicsDevice device;
        readonly Dictionary<(BlendFunction, Blend, Blend, BlendFunction, Blend, Blend), BlendState> blendStates =
            new Dictionary<(BlendFunction, Blend, Blend, BlendFunction, Blend, Blend), BlendState>();

        // XNA 3.1 defaults: no blending, One/Zero with Add.
        bool alphaBlendEnable;
        BlendFunction blendFunction = BlendFunction.Add;
        Blend sourceBlend = Blend.One;
        Blend destinationBlend = Blend.Zero;
        bool separateAlphaBlendEnabled;
        BlendFunction alphaBlendOperation = BlendFunction.Add;
        Blend alphaSourceBlend = Blend.One;
        Blend alphaDestinationBlend = Blend.Zero;

        internal RenderState(GraphicsDevice device)
        {
            this.device = device;
        }

        public bool AlphaTestEnable { get; set; }

        public CompareFunction AlphaFunction { get; set; } = CompareFunction.Always;

        public bool AlphaBlendEnable
        {
            get { return alphaBlendEnable; }
            set { alphaBlendEnable = value; Apply(); }
        }

        public BlendFunction BlendFunction
        {
            get { return blendFunction; }
            set { blendFunction = value; Apply(); }
        }

        public Blend SourceBlend
        {
            get { return sourceBlend; }
            set { sourceBlend = value; Apply(); }
        }

        public Blend DestinationBlend
        {
            get { return destinationBlend; }
            set { destinationBlend = value; Apply(); }
        }

        public bool SeparateAlphaBlendEnabled
        {
            get { return separateAlphaBlendEnabled; }
            set { separateAlphaBlendEnabled = value; Apply(); }
        }

        public BlendFunction AlphaBlendOperation
        {
            get { return alphaBlendOperation; }
            set { alphaBlendOperation = value; Apply(); }
        }

        public Blend AlphaSourceBlend
        {
            get { return alphaSourceBlend; }
            set { alphaSourceBlend = value; Apply(); }
        }

        public Blend AlphaDestinationBlend
        {
            get { return alphaDestinationBlend; }
            set { alphaDestinationBlend = value; Apply(); }
        }

        /// <summary>
        /// Assigns the device the BlendState the fields describe. Without separate alpha blending
        /// the alpha channel blends like the colour channels.
        /// </summary>
        void Apply()
        {
            if (!alphaBlendEnable)
            {
                device.BlendState = BlendState.Opaque;
                return;
            }

            var key = separateAlphaBlendEnabled
                ? (blendFunction, sourceBlend, destinationBlend, alphaBlendOperation, alphaSourceBlend, alphaDestinationBlend)
                : (blendFunction, sourceBlend, destinationBlend, blendFunction, sourceBlend, destinationBlend);

            BlendState state;
            if (!blendStates.TryGetValue(key, out state))
            {
                state = new BlendState {
                    ColorBlendFunction = key.Item1,
                    ColorSourceBlend = key.Item2,
                    ColorDestinationBlend = key.Item3,
                    AlphaBlendFunction = key.Item4,
                    AlphaSourceBlend = key.Item5,
                    AlphaDestinationBlend = key.Item6
                };
                blendStates.Add(key, state);
            }
            device.BlendState = state;
        }
    }

    public static class RenderStateExtensions
    {

        // One RenderState per device, released with the device.
        static readonly ConditionalWeakTable<GraphicsDevice, RenderState> renderStates =
            new ConditionalWeakTable<GraphicsDevice, RenderState>();

        extension(GraphicsDevice device)
        {
            public RenderState RenderState
            {
                get { return renderStates.GetValue(device, d => new RenderState(d)); }
            }
        }
    }
}
