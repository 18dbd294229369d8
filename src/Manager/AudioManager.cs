using System.Collections.Generic;
using Game.Core;
using UnityEngine;

namespace Game.Manager
{
    /// <summary>
    /// One AudioSource per channel, so a new sound stops only the one on its channel.
    /// </summary>
    public class AudioManager : Singleton<AudioManager>
    {
        private readonly GameObject audioObject = new GameObject("AudioManager");
        private readonly Dictionary<int, AudioSource> sources = new Dictionary<int, AudioSource>();

        public void PlaySound(string name, int channel)
        {
            if (!sources.ContainsKey(channel)) sources[channel] = audioObject.AddComponent<AudioSource>();
            sources[channel].clip = Resources.Load<AudioClip>("sounds/" + name);
            sources[channel].Play();
        }
    }
}
