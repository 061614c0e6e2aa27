// Content reader for the Video stand-in (MonoGame's own VideoReader is not used). An .xnb names
// it as "Microsoft.Xna.Framework.Media.VideoStandInReader, SelnoVia". The object it reads is three
// little-endian Int32s: width, height and duration in milliseconds.

using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class VideoStandInReader : ContentTypeReader<Video>
    {

        protected override Video Read(ContentReader input, Video existingInstance)
        {
            int width = input.ReadInt32();
            int height = input.ReadInt32();
            int durationMilliseconds = input.ReadInt32();

            // The frame texture needs the device, which the VideoPlayer (made before the device
            // exists) cannot give.
            IGraphicsDeviceService graphicsDeviceService = (IGraphicsDeviceService)
                input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));

            return new Video(graphicsDeviceService.GraphicsDevice, width, height,
                TimeSpan.FromMilliseconds(durationMilliseconds));
        }
    }
}
