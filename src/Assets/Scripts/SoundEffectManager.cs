/*
 * Switches the audio mixer within 0.01 seconds to a player-dying or a time-countdown snapshot.
 */
using UnityEngine;
using UnityEngine.Audio;


public class SoundEffectManager : MonoBehaviour {

    public AudioMixerSnapshot snap_playerDying;
    public AudioMixerSnapshot snap_timeCountDown;

    public void SFX_PlayerDying()
    {
        snap_playerDying.TransitionTo(.01f);
    }

    public void SFX_TimeCountDown()
    {
        snap_timeCountDown.TransitionTo(.01f);
    }
}
