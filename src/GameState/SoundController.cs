/*
 * Plays named sound effects through one AudioSource, which the creator must assign together with
 * clips. PlaySFX replaces whatever is playing, and a name with no matching clip throws because
 * First finds none.
 */
using System.Linq;
using UnityEngine;

namespace _Scripts.GameState
{
    /// <summary>
    /// Plays the sound effects by name; one instance lasts across scene loads.
    /// </summary>
    public class SoundController : MonoBehaviour
    {
        public static SoundController Instance;
        public AudioClip[] clips;
        public AudioSource sfxSource;

        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public void PlaySFX(string sfxName, bool loop = false)
        {
            sfxSource.clip = clips.First(clip => clip.name == sfxName);
            sfxSource.loop = loop;
            sfxSource.Play();
        }

        public void StopSFX()
        {
            sfxSource.Stop();
        }
    }
}
