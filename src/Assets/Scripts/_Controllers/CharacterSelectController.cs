/*
 * Highlights whichever minion enters this trigger on the character select floor: it plays a sound,
 * scales the minion up, shows its name and premium info, and either records it as the selected
 * character or swaps the play button for the gacha button when the minion is locked. On exit it
 * tweens the minion back to its resting scale and returns it to idle. The UI manager holds the
 * chosen minion between these calls, so every unlock check reads whatever OnTriggerEnter last
 * passed to ChoosenMinionType.
 */
using UnityEngine;
using DG.Tweening;

public class CharacterSelectController : _ConstData
{
    UIManagerGameScene g_UIManagerScript;
    GameStateManager g_GameMangerScript;
    MinionArrayManager g_MinionManagerScript;
    AudioManager g_AudioManagerScript;
    public int t_nGameState;
    bool boxCollider = false;

    /// <summary>
    /// GameStateManager and MinionArrayManager are looked up unconditionally, while the UI and
    /// audio objects are fetched only when found in the scene, leaving those fields null otherwise.
    /// </summary>
    void Awake()
    {
        g_GameMangerScript = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
        g_MinionManagerScript = GameObject.Find("MinionArrayManager").GetComponent<MinionArrayManager>();

        if (GameObject.Find("UI_Manager_Script")!=null)
        {
            g_UIManagerScript = GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>();
        }

        if (GameObject.Find("AudioManager") != null)
        {
            g_AudioManagerScript = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        }
    }

    /// <summary>
    /// Toggles this object's BoxCollider, and with it whether the enter and exit triggers below
    /// fire at all.
    /// </summary>
    public void BoxColliderState(bool state)
    {
        transform.GetComponent<BoxCollider>().enabled = state;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.CompareTag("Minion"))
        {
            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_FLOOR_MOVE);

            // Must run before the name, premium and unlock queries below, since those read the
            // minion type stored here.
            g_UIManagerScript.ChoosenMinionType(other.transform.GetComponent<MinionController>().GetMinionType());
            // Grows the minion to scale 1.5 over 0.3 s; OnTriggerExit tweens it back down.
            other.transform.DOScale(1.5f, 0.3f);

            g_UIManagerScript.TextCharacterName(true, "" + g_UIManagerScript.ChoosenMinionGetName(), g_UIManagerScript.ChoosenMinionGetPreminum());

            // Only an unlocked minion becomes the selected character; a locked one leaves the
            // previous selection in place and offers the gacha button instead.
            if (g_UIManagerScript.ChoosenMinionCheckIsUnLockd())
            {
                g_MinionManagerScript.SetSelectedCharacterNum(other.transform.GetComponent<MinionController>().GetMinionType());

                g_UIManagerScript.SwapPlayBtnToGachaBtn(false);
            }
            else
            {
                g_UIManagerScript.SwapPlayBtnToGachaBtn(true);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.CompareTag("Minion"))
        {
            // Resting scale depends on type: 1 for the listed types and 1.2 for SUPERROBOT, while
            // any type not listed keeps the 1.5 set on enter.
            switch (other.transform.GetComponent<MinionController>().GetMinionType())
            {
                case MINION_TYPE_SECURITY:
                case MINION_TYPE_YELLOW:
                case MINION_TYPE_RED:
                case MINION_TYPE_BLUE:
                case MINION_TYPE_GREEN:
                case MINION_TYPE_ANGEL:
                case MINION_TYPE_DEVIL:
                case MINION_TYPE_CHAINSAWER:
                case MINION_TYPE_MIGHTRANGER_BLACK:
                case MINION_TYPE_MIGHTRANGER_BLUE:
                case MINION_TYPE_MIGHTRANGER_PINK:
                case MINION_TYPE_MIGHTRANGER_RED:
                case MINION_TYPE_MIGHTRANGER_YELLOW:
                case MINION_TYPE_PUTIN:
                case MINION_TYPE_TRUMP:
                case MINION_TYPE_OBAMA:
                case MINION_TYPE_SUPREME:
                case MINION_TYPE_RUNNER:
                case MINION_TYPE_SKELLY:
                case MINION_TYPE_FOOTBALLPLAYER:
                case MINION_TYPE_LIBRE:
                case MINION_TYPE_PEANUTMAN:
                case MINION_TYPE_CHICKENMAN:
                case MINION_TYPE_GOLDSKLLY:
                case MINION_TYPE_MRSUSHI:
                case MINION_TYPE_NACHOS:
                case MINION_TYPE_NURSE:
                case MINION_TYPE_BASEBALL:
                case MINION_TYPE_ROADMAN:
                case MINION_TYPE_CHEF:
                case MINION_TYPE_MAN_OF_SKIN:
                case MINION_TYPE_ASTRONAUT:
                case MINION_TYPE_SWAT:
                case MINION_TYPE_TIMBERMAN:
                case MINION_TYPE_COLONEL:
                case MINION_TYPE_POLICEMAN:
                case MINION_TYPE_SAMURAI:
                case MINION_TYPE_SURVIVOR_OFFICEMAN_01:
                case MINION_TYPE_SURVIVOR_OFFICEMAN_02:
                case MINION_TYPE_SURVIVOR_OFFICELADY_01:
                case MINION_TYPE_SURVIVOR_OFFICEMAN_03:
                case MINION_TYPE_SURVIVOR_OFFICEMAN_04:
                case MINION_TYPE_SURVIVOR_OFFICEMAN_05:
                    other.transform.DOScale(1f, 0.3f);
                    break;

                case MINION_TYPE_SUPERROBOT:
                    other.transform.DOScale(1.2f, 0.3f);
                    break;
            }
            // Checks the UI manager's current chosen minion, which is the last one to enter, not
            // necessarily the one leaving.
            if (g_UIManagerScript.ChoosenMinionCheckIsUnLockd())
            {
                other.transform.GetComponent<MinionController>().SetMinionMotion(MinionState.IDLE);
            }
            
        }
    }


}
