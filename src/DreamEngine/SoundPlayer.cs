using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;

namespace DreamEngine
{
    /// <summary>
    /// Plays sound effects and keeps the instances, so a pause, resume or clear acts on every sound
    /// still going.
    /// </summary>
    public static class SoundPlayer
    {
        private static List<SoundEffectInstance> instances = new List<SoundEffectInstance>();
        private static float volume = 1.0f;

        /// <summary>
        /// 0..1, starts at 1.
        /// </summary>
        public static float Volume
        {
            get { return volume; }
        }

        /// <summary>
        /// Plays the sound at the current volume. A null sound (not loaded yet) plays nothing.
        /// </summary>
        public static void PlaySound(SoundEffect sound)
        {
            if (sound == null)
            {
                return;
            }

            // Finished sounds are let go here, so the list only holds sounds that still play or
            // are paused.
            instances.RemoveAll(delegate(SoundEffectInstance instance)
            {
                if (instance.State == SoundState.Stopped)
                {
                    instance.Dispose();
                    return true;
                }
                return false;
            });

            SoundEffectInstance newInstance = sound.CreateInstance();
            newInstance.Volume = volume;
            newInstance.Play();
            instances.Add(newInstance);
        }

        public static void PauseSounds()
        {
            foreach (SoundEffectInstance instance in instances)
            {
                if (instance.State == SoundState.Playing)
                {
                    instance.Pause();
                }
            }
        }

        /// <summary>
        /// Resumes the paused sounds only; sounds that have finished stay finished.
        /// </summary>
        public static void ResumeSounds()
        {
            foreach (SoundEffectInstance instance in instances)
            {
                if (instance.State == SoundState.Paused)
                {
                    instance.Resume();
                }
            }
        }

        /// <summary>
        /// Stops and lets go of every sound.
        /// </summary>
        public static void ClearSounds()
        {
            foreach (SoundEffectInstance instance in instances)
            {
                instance.Stop();
                instance.Dispose();
            }
            instances.Clear();
        }

        /// <summary>
        /// Increases the volume by 20%, up to 100%.
        /// </summary>
        public static void IncreaseVolume()
        {
            // Above 0.8 it goes straight to 1, so float drift never passes 1.
            if (volume < 0.8f)
            {
                volume += 0.2f;
            }
            else
            {
                volume = 1.0f;
            }
            applyVolume();
        }

        /// <summary>
        /// Decreases the volume by 20%, down to 0%.
        /// </summary>
        public static void DecreaseVolume()
        {
            // At or below 0.2 it goes straight to 0, so float drift never leaves a small volume.
            if (volume > 0.2f)
            {
                volume -= 0.2f;
            }
            else
            {
                volume = 0;
            }
            applyVolume();
        }

        private static void applyVolume()
        {
            foreach (SoundEffectInstance instance in instances)
            {
                instance.Volume = volume;
            }
        }
    }
}
