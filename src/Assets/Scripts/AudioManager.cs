/*
 * Plays the game's sound effects and background music and switches audio mixer snapshots.
 * Audio_Play_Effect maps an integer effect code either to a one-shot clip on this object's
 * AudioSource or, for the countdown and dying sounds, to a GameObject in SFX_Audio. That object is
 * switched on and later off by a timed Invoke or a coroutine. The snapshot methods change the
 * mixer state, and BGMOn starts or pauses both music sources from the GameManager setting.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections;
public class AudioManager : _ConstData
{
   
    /// <summary>
    /// Used only to reset its time-alert flag whenever the countdown sound is switched off.
    /// </summary>
    public UIManagerGameScene g_UIManagerScript;

    public GameObject BGM_Game_Wait;
    public GameObject BGM_Game_Play;

    AudioSource BGM_Game_Wait_audioSource;
    AudioSource BGM_Game_Play_audioSource;

    /// <summary>
    /// The AudioSource on this GameObject, fetched in Awake. Every one-shot effect plays through
    /// it, so effects overlap instead of cutting each other off.
    /// </summary>
    AudioSource source;

    //////////////////////////////////////////////////////

    public GameObject[] SFX_Audio;         
    /// <summary>
    /// Indexed directly by Audio_Play_Effect, which reads slots 0 to 24, so it needs at least 25
    /// clips.
    /// </summary>
    public AudioClip[] audio_Once_SFX;      
    public AudioMixerSnapshot MainBGM;      
    public AudioMixerSnapshot GamePaused;
    public AudioMixerSnapshot MachinePlaying;
    public AudioMixerSnapshot GamePlaying;
    public AudioMixerSnapshot GameWaiting;
    public AudioMixerSnapshot GameOver;
    public AudioMixerSnapshot VideoShow;


    /// <summary>
    /// The sources are fetched first because BGMOn, called last, uses both music sources.
    /// </summary>
    void Awake()
    {
        source = GetComponent<AudioSource>();
        BGM_Game_Play_audioSource = BGM_Game_Play.GetComponent<AudioSource>();
        BGM_Game_Wait_audioSource = BGM_Game_Wait.GetComponent<AudioSource>();
        BGMOn();
    }

    public void Audio_Play_Effect(int type)
    {
        // With the sound-effect setting off every code is ignored, and codes without a case are
        // ignored as well.
        if (GameManager.Instance.B_SoundEffect_On)
        {
            switch (type)
            {
                case AUDIO_EFFECT_PLAYER_TURN:
                    source.PlayOneShot(audio_Once_SFX[0]);
                    break;
                case AUDIO_EFFECT_TIME_COUNTDOWN:
                    // The countdown GameObject is switched on, then off after 5 seconds by
                    // OffTimeCountDown unless ForceOffTimeCountDown cancels the call first.
                    SFX_Audio[2].SetActive(true);
                    Invoke("OffTimeCountDown", 5);
                    break;
                case AUDIO_EFFECT_TAKE_VICTIM:
                    source.PlayOneShot(audio_Once_SFX[1]);
                    break;
                case AUDIO_EFFECT_PLAYER_DYING:
                    SFX_Audio[3].SetActive(true);
                    // Timeline of the dying sound: on at 0 s, a 3-second mixer move to GamePlaying
                    // starts at 2 s, and the object goes off at 5 s.
                    StartCoroutine(OffPlayerDying());
                    break;
                case AUDIO_EFFECT_OPEN_DOOR:
                    source.PlayOneShot(audio_Once_SFX[2]);
                    break;
                case AUDIO_EFFECT_LEVEL_UP:
                    source.PlayOneShot(audio_Once_SFX[3]);
                    break;
                case AUDIO_EFFECT_GET_COIN:
                    source.PlayOneShot(audio_Once_SFX[4]);
                    break;
                case AUDIO_EFFECT_ZOMBIE_DIE:
                    // The second argument scales clip volume; cases use 0.8, 0.5 or 1.
                    source.PlayOneShot(audio_Once_SFX[5],0.8f);
                    break;
                case AUDIO_EFFECT_VICTIM_MALE_SAVE:
                    source.PlayOneShot(audio_Once_SFX[6]);
                    break;
                case AUDIO_EFFECT_VICTIM_EXIT:
                    source.PlayOneShot(audio_Once_SFX[7]);
                    break;
                case AUDIO_EFFECT_FLOOR_MOVE:
                    source.PlayOneShot(audio_Once_SFX[8]);
                    break;
                case AUDIO_EFFECT_BOOST:
                    source.PlayOneShot(audio_Once_SFX[9],1f);
                    break;
                case AUDIO_EFFECT_MACHINE_PLAYING:
                    source.PlayOneShot(audio_Once_SFX[10], 1f);
                    break;
                case AUDIO_EFFECT_MACHINE_WINNING:
                    source.PlayOneShot(audio_Once_SFX[11], 1f);
                    break;
                case AUDIO_EFFECT_ZOMBIE_EAT:
                    source.PlayOneShot(audio_Once_SFX[12], .5f);
                    break;
                case AUDIO_EFFECT_SLASH:
                    source.PlayOneShot(audio_Once_SFX[13], 1f);
                    break;
                case AUDIO_EFFECT_ZOMBIE_STEPPED:
                    source.PlayOneShot(audio_Once_SFX[14], 1f);
                    break;
                case AUDIO_EFFECT_BUTTON:
                    source.PlayOneShot(audio_Once_SFX[15], 1f);
                    break;
                case AUDIO_EFFECT_BUTTON_ALERT:
                    source.PlayOneShot(audio_Once_SFX[16], .5f);
                    break;
                case AUDIO_EFFECT_COIN_DROP:
                    source.PlayOneShot(audio_Once_SFX[17], 1f);
                    break;
                case AUDIO_EFFECT_OPEN_CHAIN_LOCKER:
                    source.PlayOneShot(audio_Once_SFX[18], 1f);
                    break;
                case AUDIO_EFFECT_VICTIM_FEMALE_SAVE:
                    source.PlayOneShot(audio_Once_SFX[19], 1f);
                    break;
                case AUDIO_EFFECT_SHOOT_GUN:
                    source.PlayOneShot(audio_Once_SFX[20], 1f);
                    break;
                case AUDIO_EFFECT_ELEVATOR_BELL:
                    source.PlayOneShot(audio_Once_SFX[21], 1f);
                    break;
                case AUDIO_EFFECT_ELEVATOR_OPEN_DOOR:
                    source.PlayOneShot(audio_Once_SFX[22], 1f);
                    break;
                case AUDIO_EFFECT_CHAINSAW:
                    source.PlayOneShot(audio_Once_SFX[23], 1f);
                    break;
                case AUDIO_EFFECT_DRUM:
                    source.PlayOneShot(audio_Once_SFX[24], 1f);
                    break;

            }
        }
    }

    void OffPlayerTurnAudio()
    {
        SFX_Audio[0].SetActive(false);
    }
    void OffPlayerTakeVictim()
    {
        SFX_Audio[1].SetActive(false);
    }
    void OffTimeCountDown()
    {
        g_UIManagerScript.b_TimeAlertAudioPlay = false;
        SFX_Audio[2].SetActive(false);
    }

    /// <summary>
    /// Cancels the pending 5-second Invoke before switching off, so the countdown stops now and no
    /// scheduled call runs later.
    /// </summary>
    public void ForceOffTimeCountDown()
    {
        CancelInvoke("OffTimeCountDown");
        g_UIManagerScript.b_TimeAlertAudioPlay = false;
        SFX_Audio[2].SetActive(false);
    }

    IEnumerator OffPlayerDying()
    {
        yield return new WaitForSeconds(2.0f);
        ToGamePlaying(3f);
        yield return new WaitForSeconds(3.0f);
        SFX_Audio[3].SetActive(false);
    }
    

    public void ToGameOver(float transition)
    {
        GameOver.TransitionTo(transition);
    }
    public void ToPaused()
    {
        // Near-instant 0.01-second transition. ToVideoShow uses a fixed 1 second, and the other
        // methods take the caller's duration.
        GamePaused.TransitionTo(.01f);
    }
    public void ToVideoShow()
    {
        VideoShow.TransitionTo(1f);
    }
    public void ToGamePlaying(float transition)
    {
        GamePlaying.TransitionTo(transition);
    }
    public void ToGameWait(float transition)
    {
        GameWaiting.TransitionTo(transition);
    }
    public void ToMachinePlaying(float transition)
    {
        MachinePlaying.TransitionTo(transition);
    }

    /// <summary>
    /// Both music sources play or pause together according to B_BGM_On, so calling it again applies
    /// a changed setting.
    /// </summary>
    public void BGMOn()
    {
        if (GameManager.Instance.B_BGM_On)
        {
            BGM_Game_Play_audioSource.Play();
            BGM_Game_Wait_audioSource.Play();
        }
        else
        {
            BGM_Game_Play_audioSource.Pause();
            BGM_Game_Wait_audioSource.Pause();
        }
    }
}
