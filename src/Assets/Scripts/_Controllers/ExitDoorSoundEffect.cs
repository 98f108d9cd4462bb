/*
 * Reacts to the head or tail minion touching the exit door by playing the exit sound, hiding the
 * pause button and turning off key input on MinionArrayManager.
 */
using UnityEngine;

public class ExitDoorSoundEffect : _ConstData 
{
    AudioManager g_AudioManagerScript;
    MinionArrayManager g_MinionManagerScript;
    UIManagerGameScene g_UIManagerScript;
 
    /// <summary>
    /// The audio and UI managers are fetched only if their objects exist, yet OnTriggerEnter calls
    /// both, so both must be present in any scene using this component.
    /// </summary>
    void Awake()
    {
        if(GameObject.Find("AudioManager") != null)
        {
            g_AudioManagerScript = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        }
        
        if (GameObject.Find("UI_Manager_Script") != null)
        {
            g_UIManagerScript = GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>();
        }

        g_MinionManagerScript = GameObject.Find("MinionArrayManager").GetComponent<MinionArrayManager>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("HeadMinion") || other.gameObject.CompareTag("TailMinion"))
        {
            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_VICTIM_EXIT);

            g_UIManagerScript.PauseBtnAppearState(false);
            g_MinionManagerScript.SetKeyInputState(false);
            
        }
    }
}
