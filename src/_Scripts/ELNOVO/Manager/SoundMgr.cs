/*
 * Plays background music and one-shot sound effects loaded from Resources. The on/off switches are
 * stored in the shared GLOBAL bBGM and bSFX flags. Music uses one looping AudioSource, created
 * from a prefab on the first play and reused afterwards. Each effect instantiates its own prefab
 * copy, parented under this object and tracked in sfxObjects. A coroutine started in Awake scans
 * that list once a second and destroys copies that have finished or have no AudioSource. Volumes
 * are either full or silent, and Init applies the stored flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using ELNOVO.Global;

namespace ELNOVO.Manager
{

    /// <summary>
    /// Sound manager.
    /// </summary>
    public class SoundMgr : MonoBehaviour
    {
        public static SoundMgr Inst = null;

        // bgm
        public AudioSource bgmAudio;
        public GameObject bgmObject;
        /// <summary>
        /// After SetBGM_ON runs this is only ever 1 or 0; it is applied whenever music starts.
        /// </summary>
        private float bgmVolume = 1f;

        // sfx
        public AudioSource sfxAudio;
        public GameObject sfxObject;
        /// <summary>
        /// Starts at 0.5, but SetSFX_ON replaces it with 1 or 0, so half volume applies only to
        /// effects played before that call.
        /// </summary>
        private float sfxVolume = 0.5f;
        /// <summary>
        /// Entries are added by PlaySFX and are removed and destroyed by checkForFinishedSFX.
        /// </summary>
        public LinkedList<GameObject> sfxObjects;


        private readonly string bgmPath = "Sound/BGM/";
        private readonly string bgmObjPath = "Sound/BGM/BGM_Object";
        private readonly string sfxPath = "Sound/SFX/";
        private readonly string sfxObjPath = "Sound/SFX/SFX_Object";

        void Awake()
        {
            Inst = this;
            sfxObjects = new LinkedList<GameObject>();

            // The loop runs for the lifetime of this component, polling once a second.
            StartCoroutine(checkForFinishedSFX());
        }

        public void Init()
        {
            Debug.Log("Sound Manager Init()");
            SetBGM_ON(ELNOVO.Global.GLOBAL.bBGM);
            // Both setters need Awake to have run first, because SetSFX_ON walks sfxObjects.
            SetSFX_ON(ELNOVO.Global.GLOBAL.bSFX);
        }

        IEnumerator checkForFinishedSFX()
        {
            while (true)
            {
                if (sfxObjects.First != null)
                {
                    var sound = sfxObjects.First;

                    while (sound != null)
                    {
                        var current = sound;
                        var audio = current.Value.GetComponent<AudioSource>();

                        // Next is read before the node may be removed, so removing it does not
                        // break the walk.
                        sound = current.Next;

                        if (audio == null)
                        {
                            Destroy(current.Value);
                            sfxObjects.Remove(current);
                        }
                        else if (audio.clip != null && !audio.isPlaying)
                        {
                            // A clip that is set but no longer playing means the effect has ended;
                            // copies whose clip is null are kept.
                            Destroy(current.Value);
                            sfxObjects.Remove(current);
                        }
                    }
                }

                // A finished effect can therefore linger for up to about a second before it is
                // destroyed.
                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// Sets the BGM on.
        /// </summary>
        /// <param name="_isOn">If set to <c>true</c> is on.</param>
        public void SetBGM_ON(bool _isOn)
        {
            ELNOVO.Global.GLOBAL.bBGM = _isOn;
            // There is no fade: on means volume 1 and off means 0.
            bgmVolume = ELNOVO.Global.GLOBAL.bBGM ? 1f : 0f;

            if (bgmAudio != null)
            {
                bgmAudio.volume = bgmVolume;
            }
        }

        /// <summary>
        /// Sets the SF.
        /// </summary>
        /// <param name="_isOn">If set to <c>true</c> is on.</param>
        public void SetSFX_ON(bool _isOn)
        {
            ELNOVO.Global.GLOBAL.bSFX = _isOn;
            sfxVolume = ELNOVO.Global.GLOBAL.bSFX ? 1f : 0f;

            // Only effects still listed in sfxObjects are changed; the music source is handled by
            // SetBGM_ON.
            var sound = sfxObjects.First;

            while (sound != null)
            {
                var current = sound;
                var audio = current.Value.GetComponent<AudioSource>();

                sound = current.Next;


                if (audio != null)
                {
                    audio.volume = sfxVolume;
                }
            }
        }
        public void PlayBGM(string _name, bool _bChange = false)
        {
            // Empty names are ignored. While music is off nothing starts, and switching it on
            // later does not start it by itself.
            if (_name.Length < 1) return;
            if (!ELNOVO.Global.GLOBAL.bBGM) return;

            // The music object is created lazily. If it exists and is already playing, a new name
            // only takes effect when _bChange is true.
            if (bgmAudio == null)
            {
                bgmObject = Instantiate(Resources.Load(bgmObjPath)) as GameObject;
                bgmAudio = bgmObject.GetComponent<AudioSource>();
            }
            else if (bgmAudio.isPlaying && !_bChange) return;

            // The path is the folder plus the name, for example "Title" gives Sound/BGM/Title.
            AudioClip clip = Resources.Load(bgmPath + _name) as AudioClip;

            bgmAudio.volume = bgmVolume;
            bgmAudio.clip = clip;
            bgmAudio.loop = true;
            bgmAudio.Play();
            // Parenting makes the music object get destroyed along with this manager's GameObject.
            bgmObject.transform.parent = this.gameObject.transform;
        }

        public void StopBGM()
        {
            if (bgmAudio != null)
            {
                bgmAudio.Stop();
                // Once the object is destroyed, Unity's null check on bgmAudio passes, so the next
                // PlayBGM builds a fresh object.
                Destroy(bgmObject);
            }
        }
        public void PlaySFX(string _name)
        {
            if (_name.Length < 1) return;
            if (!ELNOVO.Global.GLOBAL.bSFX) return;

            GameObject obj = Instantiate(Resources.Load(sfxObjPath)) as GameObject;
            AudioSource audio = obj.GetComponent<AudioSource>();

            AudioClip clip = Resources.Load(sfxPath + _name) as AudioClip;

            // Effects start at the current sfxVolume; later SetSFX_ON calls update them while they
            // are still listed.
            audio.volume = sfxVolume;
            audio.clip = clip;
            audio.loop = false;
            audio.PlayOneShot(audio.clip);
            obj.transform.parent = this.gameObject.transform;

            // Registered so checkForFinishedSFX destroys the copy once playback ends.
            sfxObjects.AddLast(obj);
        }

    }
}
