// Stand-in for Microsoft.Xna.Framework.Media.Video, whose MonoGame DesktopGL version throws in its
// constructor. It holds the placeholder video's size and duration, read by VideoStandInReader, and
// a blank (black) frame texture, made on first use with the device the video was loaded with.

using System;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Video : IDisposable
    {

        readonly GraphicsDevice graphicsDevice;
        Texture2D frame;

        internal Video(GraphicsDevice graphicsDevice, int width, int height, TimeSpan duration)
        {
            this.graphicsDevice = graphicsDevice;
            Width = width;
            Height = height;
            Duration = duration;
        }

        public int Width { get; }

        public int Height { get; }

        public TimeSpan Duration { get; }

        internal Texture2D Frame
        {
            get
            {
                if (frame == null)
                {
                    Color[] pixels = new Color[Width * Height];
                    Array.Fill(pixels, Color.Black);
                    frame = new Texture2D(graphicsDevice, Width, Height);
                    frame.SetData(pixels);
                }
                return frame;
            }
        }

        /// <summary>
        /// Called by ContentManager.Unload: releases the frame texture.
        /// </summary>
        public void Dispose()
        {
            if (frame != null)
            {
                frame.Dispose();
                frame = null;
            }
        }
    }
}
