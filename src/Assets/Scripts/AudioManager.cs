using UnityEngine;
using UnityEngine.Audio;
using System.Collections;
public class AudioManager : _ConstData
{
   
    public UIManagerGameScene g_UIManagerScript;

    public GameObject BGM_Game_Wait;
    public GameObject BGM_Game_Play;

    AudioSource BGM_Game_Wait_audioSource;
    AudioSource BGM_Game_Play_audioSource;

    AudioSource source;

    //////////////////////////////////////////////////////

    public GameObject[] SFX_Audio;         
    public AudioClip[] audio_Once_SFX;      
    public AudioMixerSnapshot MainBGM;      
    public AudioMixerSnapshot GamePaused;
    public AudioMixerSnapshot MachinePlaying;
    public AudioMixerSnapshot GamePlaying;
    public AudioMixerSnapshot GameWaiting;
    public AudioMixerSnapshot GameOver;
    public AudioMixerSnapshot VideoShow;


    void Awake()
    {
        source = GetComponent<AudioSource>();
        BGM_Game_Play_audioSource = BGM_Game_Play.GetComponent<AudioSource>();
        BGM_Game_Wait_audioSource = BGM_Game_Wait.GetComponent<AudioSource>();
        BGMOn();
    }

    public void Audio_Play_Effect(int type)
    {
        if (GameManager.Instance.B_SoundEffect_On)
        {
            switch (type)
            {
                case 55101:
                    source.PlayOneShot(audio_Once_SFX[0]);
                    break;
                case 55102:
                    SFX_Audio[2].SetActive(true);
                    Invoke("OffTimeCountDown", 5);
                    break;
                case 55103:
                    source.PlayOneShot(audio_Once_SFX[1]);
                    break;
                case 55104:
                    SFX_Audio[3].SetActive(true);
                    StartCoroutine(OffPlayerDying());
                    break;
                case 55105:
                    source.PlayOneShot(audio_Once_SFX[2]);
                    break;
                case 55106:
                    source.PlayOneShot(audio_Once_SFX[3]);
                    break;
                case 55107:
                    source.PlayOneShot(audio_Once_SFX[4]);
                    break;
                case 55108:
                    source.PlayOneShot(audio_Once_SFX[5],0.8f);
                    break;
                case 55109:
                    source.PlayOneShot(audio_Once_SFX[6]);
                    break;
                case 55110:
                    source.PlayOneShot(audio_Once_SFX[7]);
                    break;
                case 55111:
                    source.PlayOneShot(audio_Once_SFX[8]);
                    break;
                case 55112:
                    source.PlayOneShot(audio_Once_SFX[9],1f);
                    break;
                case 55113:
                    source.PlayOneShot(audio_Once_SFX[10], 1f);
                    break;
                case 55114:
                    source.PlayOneShot(audio_Once_SFX[11], 1f);
                    break;
                case 55115:
                    source.PlayOneShot(audio_Once_SFX[12], .5f);
                    break;
                case 55116:
                    source.PlayOneShot(audio_Once_SFX[13], 1f);
                    break;
                case 55117:
                    source.PlayOneShot(audio_Once_SFX[14], 1f);
                    break;
                case 55118:
                    source.PlayOneShot(audio_Once_SFX[15], 1f);
                    break;
                case 55119:
                    source.PlayOneShot(audio_Once_SFX[16], .5f);
                    break;
                case 55120:
                    source.PlayOneShot(audio_Once_SFX[17], 1f);
                    break;
                case 55121:
                    source.PlayOneShot(audio_Once_SFX[18], 1f);
                    break;
                case 55122:
                    source.PlayOneShot(audio_Once_SFX[19], 1f);
                    break;
                case 55123:
                    source.PlayOneShot(audio_Once_SFX[20], 1f);
                    break;
                case 55124:
                    source.PlayOneShot(audio_Once_SFX[21], 1f);
                    break;
                case 55125:
                    source.PlayOneShot(audio_Once_SFX[22], 1f);
                    break;
                case 55126:
                    source.PlayOneShot(audio_Once_SFX[23], 1f);
                    break;
                case 55127:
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
