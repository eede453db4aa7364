    /*
     * Plays background music and short sound effects through one component that every static
     * method reaches via Instance. When no AudioManager is in the scene, the first access creates
     * a GameObject. Its Init adds one looping music source and a pool of three 2D effect sources,
     * and loads every AudioClip under Resources/Sounds into a static table keyed by clip name.
     * PlayMusic and both PlaySound overloads look clips up by that name and log an error for an
     * unknown name.
     */
    using UnityEngine;
    using System.Collections.Generic;

    public class AudioManager : MonoBehaviour
    {
        private static AudioManager instance;
        private const int MaxAudioSources = 3;
        private AudioSource musicSource;
        private AudioSource[] audioSources;
        /// <summary>
        /// Shared by all instances and filled only on the first Init. Keys are clip names, so a
        /// later clip with the same name replaces the earlier one.
        /// </summary>
        private static Dictionary<string, AudioClip> audioClips;


        private static AudioManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // Init runs only for an object created below; a component found here by
                    // FindObjectOfType is returned as it is.
                    instance = FindObjectOfType<AudioManager>();

                    if (instance == null)
                    {
                        instance = new GameObject("AudioManager").AddComponent<AudioManager>();
                        instance.Init();
                    }
                }

                return instance;
            }
        }


        private void Init()
        {
            musicSource = gameObject.AddComponent<AudioSource>();

            musicSource.playOnAwake = false;
            musicSource.loop = true;
            musicSource.maxDistance = 3000.0f;
            musicSource.minDistance = 2000.0f;
            musicSource.rolloffMode = AudioRolloffMode.Linear;

            // Pool of MaxAudioSources (3) effect sources. A spatialBlend of 0 makes them play as
            // 2D regardless of where the listener is.
            audioSources = new AudioSource[MaxAudioSources];

            for (int i = 0; i < audioSources.Length; i++)
            {
                audioSources[i] = gameObject.AddComponent<AudioSource>();
                audioSources[i].playOnAwake = false;
                audioSources[i].spatialBlend = 0.0f;
                audioSources[i].maxDistance = 3000.0f;
                audioSources[i].minDistance = 2000.0f;
                audioSources[i].rolloffMode = AudioRolloffMode.Linear;
                audioSources[i].volume = 1.0f;
            }

            if (audioClips == null)
            {
                audioClips = new Dictionary<string, AudioClip>();

                AudioClip[] audioList = Resources.LoadAll<AudioClip>("Sounds/");
                foreach (AudioClip clip in audioList)
                {
                    audioClips[clip.name] = clip;
                }
            }
        }

        private AudioSource GetFreeAudioSource()
        {
            // Returns the first pool source that is not playing. With all three busy it returns
            // null, and PlaySound then drops the sound without logging.
            foreach (AudioSource audioSource in audioSources)
            {
                if (!audioSource.isPlaying)
                {
                    return audioSource;
                }
            }
            return null;
        }


        public static void PlayMusic(string fileName, float volume = 0.5f)
        {
            if (Instance == null)
            {
                return;
            }

            if (audioClips.ContainsKey(fileName))
            {
                AudioClip clip = audioClips[fileName];
                // Restarts only when the clip differs or the same clip has stopped, so asking
                // again for the current track keeps it playing from its position. The volume is
                // applied in every case.
                if (Instance.musicSource.clip != clip
                    || (Instance.musicSource.clip == clip && Instance.musicSource.isPlaying == false))
                {
                    Instance.musicSource.clip = clip;
                    Instance.musicSource.Play();
                }
                Instance.musicSource.volume = volume;
            }
            else
            {
                Debug.LogError("Не загружен аудио клип \"" + fileName + "\"");
            }
        }

        public static void StopMusic()
        {
            Instance.musicSource.Stop();
        }

        public static void PlaySound(string fileName, float volume = 1.0f)
        {
            if (Instance == null)
            {
                return;
            }

            if (audioClips.ContainsKey(fileName))
            {
                AudioSource audioSource = Instance.GetFreeAudioSource();
                if (audioSource != null)
                {
                    audioSource.PlayOneShot(audioClips[fileName], volume);
                }
            }
            else
            {
                Debug.LogError("Не загружен аудио клип \"" + fileName + "\"");
            }
        }

        public static void PlaySound(string fileName, Vector3 position, float volume = 1.0f)
        {
            if (Instance == null)
            {
                return;
            }

            if (audioClips.ContainsKey(fileName))
            {
                // Bypasses the pool: PlayClipAtPoint creates its own temporary source at the
                // position, so these sounds are not limited to three at once.
                AudioSource.PlayClipAtPoint(audioClips[fileName], position, volume);
            }
            else
            {
                Debug.LogError("Не загружен аудио клип \"" + fileName + "\"");
            }
        }
    }
