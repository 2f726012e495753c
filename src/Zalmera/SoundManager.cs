/*
 * Plays audio clips by name from three inspector arrays, one per sound type. Each sound plays on a
 * child object with its own AudioSource, taken from a per-type pool that reuses idle sources. Play
 * can fade a new sound in, and Fade tweens a named sound's volume. Both drive one shared fadeGO
 * through iTween's onupdate callback UpdateVolume, and a fade to zero schedules the private Stop.
 * Setting Mute stops every AudioSource in the scene, and while muted Play returns null. The object
 * is kept across scene loads.
 */
#region Includes
using UnityEngine;
using System.Collections.Generic;
#endregion

namespace Zalmera
{
    public class SoundManager : MonoBehaviour
    {
        #region Enums
        public enum SoundType
        {
            Background,
            Effect,
            Voice
        }

        public enum FadeType
        {
            In,
            Out
        }
        #endregion

        #region Properties
        public static SoundManager Instance;
        public AudioClip[] audioVoices;
        public AudioClip[] audioEffs;
        public AudioClip[] audioBgs;

        private bool _mute = false;

        public bool Mute
        {
            get { return _mute; }
            // Setting it either way stops every AudioSource in the scene, not only this manager's;
            // unmuting does not restart them.
            set { _mute = value; StopAll(); }
        }

        #region Private Fields
        private GameObject targetGO;

        private List<GameObject> backgrounds = new List<GameObject>();
        private List<GameObject> voices = new List<GameObject>();
        private List<GameObject> effects = new List<GameObject>();
        private GameObject fadeGO;

        #endregion

        //methods
        #region Public Methods
        public void StopAll()
        {
            // Collects every AudioSource in the scene, including ones this manager does not own.
            AudioSource[] allStuff = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            foreach (AudioSource child in allStuff)
            {
                child.Stop();
            }
        }

        public void PlayAll()
        {
            AudioSource[] allStuff = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            foreach (AudioSource child in allStuff)
            {
                child.Play();
            }
        }
        #endregion

        #region Intialize
        void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        #endregion

        #region Play and Stop
        public AudioClip Play(SoundType clipType, string clipName, float volume = 1f, bool fade = false, bool loop = false)
        {
            if (_mute)
                return null;

            // No array entry may match clipName, and then this new clip is the one assigned and
            // returned. When several entries share the name, the last match wins.
            AudioClip clip = new AudioClip();

            switch (clipType)
            {
                case SoundType.Voice:
                    foreach (AudioClip c in audioVoices)
                    {
                        if (c.name == clipName)
                            clip = c;
                    }
                    targetGO = GetSoundObj(voices);
                    // The prefix plus clip name is the child name Fade later looks up with
                    // transform.Find.
                    targetGO.name = "v_" + clipName;
                    break;
                case SoundType.Background:
                    foreach (AudioClip c in audioBgs)
                    {
                        if (c.name == clipName)
                            clip = c;
                    }
                    targetGO = GetSoundObj(backgrounds);
                    targetGO.name = "bg_" + clipName;
                    break;
                case SoundType.Effect:
                    foreach (AudioClip c in audioEffs)
                    {
                        if (c.name == clipName)
                            clip = c;
                    }
                    targetGO = GetSoundObj(effects);
                    targetGO.name = "eff_" + clipName;
                    break;
            }

            targetGO.audio.clip = clip;
            if (!fade)
            {
                targetGO.audio.volume = volume;
            }
            else
            {
                // Only one fade is tracked at a time. A fade to silence still under way ends here
                // with its sound stopped, so neither its tween nor its Stop reaches the new object.
                if (IsInvoking("Stop"))
                {
                    CancelInvoke("Stop");
                    iTween.Stop(gameObject);
                    Stop();
                }
                // The new source starts silent, and iTween ramps a value from 0 to the requested
                // volume over 0.5 s, writing each step through UpdateVolume into fadeGO.
                fadeGO = targetGO;
                fadeGO.audio.volume = 0f;
                iTween.ValueTo(gameObject, iTween.Hash("from", fadeGO.audio.volume, "to", volume, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateVolume"));
            }
            targetGO.audio.loop = loop;
            targetGO.audio.Play();

            return clip;
        }

        public void Fade(SoundType clipType, string clipName, float volume, float duration = 0.5f)
        {
            string soundCategory = string.Empty;

            if (clipType == SoundType.Background)
                soundCategory = "bg_";
            else if (clipType == SoundType.Effect)
                soundCategory = "eff_";
            else if (clipType == SoundType.Voice)
                soundCategory = "v_";

            try
            {
                // Finds a direct child by name; if none exists, Find returns null and the
                // .gameObject access throws, which the catch turns into the printed message.
                fadeGO = transform.Find(soundCategory + clipName).gameObject;
                iTween.ValueTo(gameObject, iTween.Hash("from", fadeGO.audio.volume, "to", volume, "time", duration, "easetype", iTween.EaseType.linear, "onupdate", "UpdateVolume"));

                // Only a fade to exactly 0 schedules Stop, timed to the tween's end so the source
                // stops as it falls silent.
                if (volume == 0)
                    Invoke("Stop", duration);
            }
            catch
            {
                print("No sound found!");
            }
        }

        /// <summary>
        /// Reuses the first pooled object whose source is not playing. Otherwise it creates a child
        /// with a fresh AudioSource and adds it to the pool, so a pool grows only when every source
        /// in it is busy.
        /// </summary>
        private GameObject GetSoundObj(List<GameObject> list)
        {
            foreach (GameObject o in list)
            {
                if (!o.audio.isPlaying)
                {
                    return o;
                }
            }

            GameObject go = new GameObject();
            go.transform.parent = transform;

            go.AddComponent<AudioSource>();
            go.audio.playOnAwake = false;

            list.Add(go);
            return go;
        }
        #endregion

        #region In/Out Updating

        private void Stop()
        {
            // Acts on whatever fadeGO refers to when the call runs.
            fadeGO.audio.Stop();
        }

        private void UpdateVolume(float val)
        {
            fadeGO.audio.volume = val;
        }

        #endregion
        #endregion
    }
}
