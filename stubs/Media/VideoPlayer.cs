// Stand-in for Microsoft.Xna.Framework.Media.VideoPlayer, whose MonoGame DesktopGL version throws
// in its constructor. It "plays" a Video stand-in: State is Playing from Play until the video's
// duration has passed by the wall clock or Stop is called, then Stopped; every frame is blank.
// Dispose stops it and lets go of the video.

using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class VideoPlayer : IDisposable
    {

        readonly Stopwatch clock = new Stopwatch();
        Video video;
        bool isPlaying;

        public MediaState State
        {
            get
            {
                if (isPlaying && clock.Elapsed >= video.Duration)
                    Stop();
                return isPlaying ? MediaState.Playing : MediaState.Stopped;
            }
        }

        public void Play(Video video)
        {
            this.video = video;
            isPlaying = true;
            clock.Restart();
        }

        public void Stop()
        {
            isPlaying = false;
            clock.Stop();
        }

        /// <summary>
        /// The current frame: a blank frame the size of the video.
        /// </summary>
        public Texture2D GetTexture()
        {
            return video.Frame;
        }

        public void Dispose()
        {
            Stop();
            video = null;
        }
    }
}
