/*
 * A singleton MonoBehaviour that plays sound effects, voice clips and background music through one
 * pool of at most ten AudioSources cloned from sourceAudio. A one-shot sound takes a disabled
 * pooled source, and a coroutine disables it again shortly after the clip ends, which frees it for
 * reuse; looping sources stay enabled. The music source comes from the same pool and is then
 * excluded from effect lookups and from effect volume changes. Init applies saved settings, and
 * voice playback lowers every other source until the clip ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;

public class SoundHelper : MonoBehaviour {
    /// <summary>
    /// Set in Awake by the first instance only; later instances never replace it, and Self is null
    /// until some instance has woken.
    /// </summary>
    private static SoundHelper self = null;

    public static SoundHelper Self {
        get {
            return self;
        }
    }
    AudioListener listener;
    AudioSource tingTmp;
    [SerializeField]
    AudioSource sourceAudio;
    GameObject backSound;
    AudioSource backSource;

    bool backSoundEnable = true;
    bool otherSoundEnable = true;
    /// <summary>
    /// Pool of AudioSources; a disabled entry other than the music source counts as free, so a
    /// source stays taken until its coroutine disables it.
    /// </summary>
    List<AudioSource> allAudio = new List<AudioSource>();
    float soundValBack = 1f;
    float soundValOther = 1f;
    /// <summary>
    /// When no music source exists yet, enabling starts the music; when one exists, the flag only
    /// enables or disables that source.
    /// </summary>
    public bool BackSoundEnable {
        set {
            backSoundEnable = value;
            if(backSource != null) {
                backSource.enabled = value;
            } else {
                if(backSoundEnable) {
                    PlayBackSound();
                }
            }
        }
    }
    public bool OtherSoundEnable {
        set {
            otherSoundEnable = value;
        }
    }
    public float SoundValBack {
        set {
            soundValBack = value;
            if(backSource != null) {
                backSource.volume = soundValBack;
            }
        }
    }
    public float SoundValOther {
        set {
            soundValOther = value;
            foreach(AudioSource al in allAudio) {
                if(al != backSource) {
                    al.volume = soundValOther;
                }
            }
        }
    }
    void Awake () {
        if (self == null) {
            self = this;
        }
        foreach(AudioSource al in allAudio) {
            al.enabled = false;
        }
    }

    public void Init(GameSet gset) {
        // The flags are assigned directly instead of through BackSoundEnable, so Init neither
        // starts nor stops music. Volumes arrive on a 0–100 scale, so 80 becomes 0.8.
        backSoundEnable = gset.MusicMute == 0;
        otherSoundEnable = gset.SountMute == 0;
        SoundValBack = gset.MusicVoice / 100f;
        SoundValOther = gset.SoundVoice / 100f;
    }
    public void PlaySound(string name) {
        PlaySound(name, false);
    }
    public AudioSource PlaySound(string name, bool isloop) {
        // Looping requests skip the effects switch, which lets the music use this same path.
        if(isloop == false && otherSoundEnable == false) {
            return null;
        }
        AudioClip clip = ResHelper.Self.LoadSound(name);
        if(clip != null) {
            AudioSource playSource = null;
            foreach(AudioSource al in allAudio) {
                if(al.enabled == false && al != backSource) {
                    playSource = al;
                    break;
                }
            }
            // When all ten sources are busy, no source is returned and the sound is dropped.
            if(playSource == null && allAudio.Count < 10) {
                playSource = Instantiate(sourceAudio);
                allAudio.Add(playSource);
                playSource.transform.parent = transform;
            }
            if(playSource != null) {
                if (name == "ting") {
                    // The "ting" source is kept so that PlayStop can cut it off early.
                    tingTmp = playSource;
                }
                playSource.enabled = true;
                playSource.clip = clip;
                playSource.Play();
                playSource.loop = isloop;
                playSource.volume = soundValOther;
                if(isloop == false) {
                    // The 0.1 s margin lets the clip finish before the source is disabled and
                    // returned to the pool.
                    StartCoroutine(enabledSource(playSource, clip.length + 0.1f));
                }
            }
            return playSource;
        }
        return null;
    }

    public void PlayStop() {
        if (tingTmp != null) {
            tingTmp.Stop();
            tingTmp = null;
        }
    }
    public void PlayBackSound() {
        if(backSoundEnable == false) {
            return;
        }

        int scene = UIManage.Self.CurrScene;
        // The hall uses "back", any other scene "back2".
        string name = scene == (int)RoomCutScene.inHall ? "back" : "back2";
        if(backSound == null) {
            AudioSource source = PlaySound(name, true);
            if(source == null) {
                return;
            }
            // The music source starts silent and is faded in by SetBackSound.
            source.volume = 0f;
            backSource = source;
            backSound = source.gameObject;
        } else {
            AudioSource source = backSound.GetComponent<AudioSource>();
            AudioClip clip = source.clip;
            // If the wanted track is already loaded, it keeps playing and is not restarted or
            // faded again.
            if(clip.name == name) {
                return;
            }
            AudioClip clip2 = ResHelper.Self.LoadSound(name);
            if(clip2 == null) {
                return;
            }
            source.enabled = false;
            source.clip = clip2;
            source.enabled = true;
        }
        // With soundValBack = 0.5, scene 0 fades to 0.4 and any other scene to 0.15, each over one
        // second.
        float to = scene == 0 ? 0.8f : 0.3f;

        SetBackSound(to, 1f);
    }

    public void SetBackSound(float to, float tm) {
        if(backSoundEnable == false) {
            return;
        }
        if(backSound != null) {
            // Fades the music's volume to soundValBack * to over tm seconds.
            TweenVolume.Begin(backSound, tm, soundValBack * to);
        }
    }

    public void SoundOtherBegin() {
        foreach(AudioSource al in allAudio) {
            if(al != backSource) {
                // All sources drop to a tenth of their set volume while a voice clip plays.
                al.volume = soundValOther * 0.1f;
            } else {
                al.volume = soundValBack * 0.1f;
            }
        }
    }

    public void SoundOtherEnd(float val) {
        foreach(AudioSource al in allAudio) {
            if(al != backSource) {
                al.volume = soundValOther;
            } else {
                // Effects return to full effect volume, and the music returns to soundValBack
                // scaled by val; playEnd passes 0.3.
                al.volume = soundValBack * val;
            }
        }
    }

    public void PlaySound(byte[] date, bool isloop) {
        AudioClip clip = RecordSound.byte2AudioClip(date);
        if(clip != null) {
            AudioSource playSource = null;
            foreach(AudioSource al in allAudio) {
                if(al.enabled == false && al != backSource) {
                    playSource = al;
                    break;
                }
            }
            if(playSource == null && allAudio.Count < 10) {
                playSource = Instantiate(sourceAudio);
                allAudio.Add(playSource);
                playSource.transform.parent = transform;
            }
            if(playSource != null) {
                // The volumes are lowered before this source's volume is set, so the voice clip
                // itself is not lowered and plays at twice the effect volume.
                Self.SoundOtherBegin();
                playSource.enabled = true;
                playSource.clip = clip;
                playSource.volume = soundValOther * 2f;
                playSource.Play();
                playSource.loop = isloop;
                if(isloop == false) {
                    // One coroutine frees the source 0.1 s after the clip and drops its clip
                    // reference; the other restores the volumes right at the clip's end.
                    StartCoroutine(enabledSource(playSource, clip.length + 0.1f, true));
                    StartCoroutine(playEnd(clip.length));
                }
            }
        }
    }

    IEnumerator playEnd(float time) {
        yield return new WaitForSeconds(time);
        Self.SoundOtherEnd(0.3f);
    }
    IEnumerator enabledSource(AudioSource ad, float time) {
        yield return new WaitForSeconds(time);
        ad.enabled = false;
    }

    /// <summary>
    /// When DestoryClip is true, the clip reference is also cleared, so the freed source no longer
    /// holds the clip.
    /// </summary>
    IEnumerator enabledSource(AudioSource ad, float time, bool DestoryClip) {
        yield return new WaitForSeconds(time);
        ad.enabled = false;

        if(DestoryClip) {
            ad.clip = null;
        }
    }
    public void PlayOper(byte playerIndex, PaiOper oper, byte pai) {
        int a = 0;
        // SoundID picks the voice set, which becomes the second field of the sound name.
        int sex = Desk.Players[playerIndex].SoundID;
        switch(oper) {
            case PaiOper.OPER_CHUPAI:
                // A discard uses the tile value itself, so SoundID 2 discarding tile 17 plays
                // "1_2_1_17"; operations not listed leave a at 0.
                a = pai;
                break;
            case PaiOper.OPER_CHI_L:
            case PaiOper.OPER_CHI_M:
            case PaiOper.OPER_CHI_R:
                a = 51;
                break;
            case PaiOper.OPER_PENG:
                a = 52;
                break;
            case PaiOper.OPER_MGANG:
            case PaiOper.OPER_BGANG:
            case PaiOper.OPER_AGANG:
                a = 53;
                break;
            case PaiOper.OPER_PIZI:
                if(pai == 5) {
                    a = 54;
                } else if(pai == 6) {
                    a = 57;
                } else {
                    a = 56;
                }
                break;
            case PaiOper.OPER_LAIZIG:
                a = 55;
                break;
            case PaiOper.OPER_HU:
                // A hu picks its sound by whether the desk's current tile value is zero.
                if(GameRun.Self.currDeskData.CurrPaiVal == 0) {
                    a = 59;
                } else {
                    a = 58;
                }
                break;

        }
        string name = string.Format("1_{0}_1_{1}", sex, a);
        PlaySound(name, false);
    }
}
