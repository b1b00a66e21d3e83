// Stand-in for Unity's AudioSource and AudioListener: playback state only (lastPlayed keeps the last clip played;
// a clip that starts on an unmuted source is added to Engine.PlayedSounds).
using System;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] bool m_Mute;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;
        bool playing;
        [NonSerialized] public AudioClip lastPlayed;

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

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public bool isPlaying => playing;

        public void Play()
        {
            playing = true;
            lastPlayed = m_Clip;
            // Playback never ends by itself: isPlaying stays true until Stop or disable, whatever
            // the clip's length or loop flag, unlike Unity, where a clip that is not looping stops
            // at its end.
            Heard(m_Clip);
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
            Heard(clip);
        }

        void Heard(AudioClip played)
        {
            if (!m_Mute && played != null)
            {
                Engine.PlayedSounds.Add(played.name);
            }
        }

        internal override void EngineEnable()
        {
            if (m_PlayOnAwake && m_Clip != null)
            {
                Play();
            }
        }

        internal override void EngineDisable()
        {
            playing = false;
        }
    }

    public sealed class AudioListener : Behaviour
    {
    }
}
