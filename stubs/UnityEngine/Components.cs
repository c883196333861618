// Stand-in for the Unity engine: audio, sprites and the trail renderer. As the sound device's
// stand-in, AudioSource prints a line for what it plays or stops.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Component
    {
        float volumeValue = 1;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public float volume
        {
            get => volumeValue;
            set => volumeValue = Math.Clamp(value, 0, 1);
        }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"audio: play {clip.name}{(loop ? " looped" : "")} at volume {volume}");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine($"audio: stop {clip?.name}");
        }

        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"audio: play once {clip.name} at volume {volume}");
    }

    public class TrailRenderer : Component
    {
        readonly List<Vector3> positions = new List<Vector3>();
        public int positionCount => positions.Count;
        public void AddPosition(Vector3 position) => positions.Add(position);
    }
}
