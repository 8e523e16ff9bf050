/*
 * Adds its own AudioSource right after registering. It plays the looping music and one-shot
 * effects through that source, reading the stored mute flag at each call.
 */
using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// Plays the looped music and the sound effects, unless the save has them muted.
    /// </summary>
    public class SoundManagerBase : LifeCycleAttacher, IInitializationEvents
    {
        public AudioClip MusicClip;

        private AudioSource m_AudioSource;

        protected override void Awake()
        {
            base.Awake();
            // Music and effects share this one source. PlayOneShot layers an effect over the music
            // and does not replace the looping clip.
            m_AudioSource = gameObject.AddComponent<AudioSource>();
        }

        public virtual void OnInit_Init() { }
        public virtual void OnInit_AppLaunch() { }
        public virtual void OnCoreLoop_Awake() { }

        public void PlayMusic()
        {
            // The flag is checked only when music starts. Muting later does nothing here to music
            // that is already playing.
            if (!StorageManager.StorageData.IsMusicMuted)
            {
                m_AudioSource.clip = MusicClip;
                m_AudioSource.loop = true;
                m_AudioSource.Play();
            }
        }

        public void PlaySFX(AudioClip i_Clip)
        {
            if (!StorageManager.StorageData.IsSFXMuted)
            {
                m_AudioSource.PlayOneShot(i_Clip);
            }
        }
    }
}
