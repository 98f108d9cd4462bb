/*
 * When a collider enters this trigger, reports the minion type from the entering object's
 * MinionController to the MinionArrayManager as the selected character.
 */
using UnityEngine;

public class CharacterMoveChecker : MonoBehaviour
{
    private MinionArrayManager g_MinionManagerScript;

    private void Awake()
    {
        g_MinionManagerScript = GameObject.Find("MinionArrayManager").GetComponent<MinionArrayManager>();
    }

    void OnTriggerEnter(Collider other)
    {
        g_MinionManagerScript.SetSelectedCharacterNum(other.transform.GetComponent<MinionController>().GetMinionType());
    }
}
