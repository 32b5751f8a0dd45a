// Stand-in for the Unity engine (UnityEngine.AudioSource, AudioClip): not Unity's code. Nothing is heard: a source keeps its settings and the clips it was told to play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A blank placeholder: a name and a length in seconds.
    public sealed class AudioClip : Object
    {
        private float m_Length;

        private AudioClip()
        {
        }

        internal float length
        {
            get { return m_Length; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, m_Length = (float)lengthSamples / frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_Clip;

        [SerializeField]
        private bool m_Mute;

        [SerializeField]
        private bool m_Loop;

        [NonSerialized]
        private bool m_Playing;

        [NonSerialized]
        private float m_Started;

        internal readonly List<AudioClip> played = new List<AudioClip>();

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        // Audio runs on unscaled time: a clip that is not looped stops after its length.
        public bool isPlaying
        {
            get { return m_Playing && m_Clip != null && (m_Loop || Time.unscaledTime < m_Started + m_Clip.length); }
        }

        public void Play()
        {
            if (m_Clip == null)
            {
                return;
            }
            m_Playing = true;
            m_Started = Time.unscaledTime;
            played.Add(m_Clip);
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                played.Add(clip);
            }
        }
    }
}

namespace EngineStandIn
{
    using UnityEngine;

    // The host's part of the audio stand-in: NOT Unity's API.
    public static class AudioHost
    {
        // The clips the source was told to play (Play or PlayOneShot), oldest first.
        public static List<AudioClip> Played(AudioSource source)
        {
            return source.played;
        }
    }
}
