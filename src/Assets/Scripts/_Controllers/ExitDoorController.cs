/*
 * When the head or tail of the minion line touches this trigger, tells MinionArrayManager that the
 * minions have reached the exit so it can clear the area.
 */
using UnityEngine;

public class ExitDoorController : MonoBehaviour
{

    MinionArrayManager g_MinionManagerScript;
  
    void Awake()
    {
        g_MinionManagerScript = GameObject.Find("MinionArrayManager").GetComponent<MinionArrayManager>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("HeadMinion") || other.gameObject.CompareTag("TailMinion"))
        {
            g_MinionManagerScript.ArrivedMinionClearArea();
            
        }
        
    }

}
