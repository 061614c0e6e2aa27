using Microsoft.Xna.Framework;

namespace DreamEngine
{
    /// <summary>
    /// A stopwatch driven by hand: it counts up only while it is running, and only when its owner
    /// calls Update. It never wraps by itself; IsLooping only changes what Reset does.
    /// </summary>
    public class Timer
    {
        public enum State
        {
            Stopped,
            Running
        }

        private State state = State.Stopped;
        private float seconds;

        public State TimerState
        {
            get { return state; }
        }

        /// <summary>
        /// A looping timer keeps running through Reset and counts again from 0; a timer that does
        /// not loop is stopped by Reset.
        /// </summary>
        public bool IsLooping { get; set; }

        /// <summary>
        /// Seconds counted since the last Start or Reset; 0 before the first Start.
        /// </summary>
        public float Seconds
        {
            get { return seconds; }
        }

        /// <summary>
        /// Starts counting from 0, also when the timer is already running.
        /// </summary>
        public void Start()
        {
            seconds = 0;
            state = State.Running;
        }

        public void Stop()
        {
            state = State.Stopped;
        }

        public void Reset()
        {
            seconds = 0;
            if (!IsLooping)
            {
                state = State.Stopped;
            }
        }

        public void Update(GameTime gameTime)
        {
            if (state == State.Running)
            {
                seconds += (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }
    }
}
