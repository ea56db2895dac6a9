using System.Collections.Generic;
using UnityEngine;

namespace Belrora
{
    /// <summary>
    /// Plays sounds by their Resources path, once each, on the AudioSource prepared for the folder
    /// the path starts with.
    /// </summary>
    public static class Audio
    {
        private static Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

        public static void PrepareAudio(AudioSource source, string folder)
        {
            sources[folder] = source;
        }

        public static void Play(string clips)
        {
            Play(clips, 1f, 1f);
        }

        /// <summary>
        /// randomPitch varies the pitch a little, so that repeated sounds don't sound the same.
        /// </summary>
        public static void Play(string clips, bool randomPitch, float volume)
        {
            Play(clips, volume, randomPitch ? Random.Range(0.9f, 1.1f) : 1f);
        }

        /// <summary>
        /// clips may list several paths, comma separated; one of them is picked at random.
        /// </summary>
        public static void Play(string clips, float volume, float pitch)
        {
            string[] paths = clips.Split(',');
            string path = paths[Random.Range(0, paths.Length)].Trim();

            foreach (KeyValuePair<string, AudioSource> source in sources)
            {
                if (path.StartsWith(source.Key + "/"))
                {
                    source.Value.pitch = pitch;
                    source.Value.PlayOneShot(Resources.Load<AudioClip>(path), volume);
                }
            }
        }
    }
}
