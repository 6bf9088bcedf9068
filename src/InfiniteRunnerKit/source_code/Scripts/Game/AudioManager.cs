/*
 * Publishes itself as AudioManager.instance in Awake. PlaySoundEffect plays the tap clip once on
 * soundEffectsAudio, so both must be wired before the first call.
 */
using UnityEngine;

namespace InfiniteRunner.Game
{
    public enum SoundEffects { GUITapSoundEffect }

    public class AudioManager : MonoBehaviour
    {
        public static AudioManager instance;

        public AudioSource soundEffectsAudio;
        public AudioClip guiTapSoundEffect;

        void Awake()
        {
            instance = this;
        }

        public void PlaySoundEffect(SoundEffects effect)
        {
            if (effect == SoundEffects.GUITapSoundEffect)
            {
                soundEffectsAudio.PlayOneShot(guiTapSoundEffect);
            }
        }
    }
}
