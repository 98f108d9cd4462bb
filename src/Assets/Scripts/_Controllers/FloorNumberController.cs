/*
 * Sits on a pooled floor-digit object and remembers its slot in FloorNumberManager, so
 * SelfDestoryFloorNumber can hand the object back and free that slot.
 */
using UnityEngine;

public class FloorNumberController : MonoBehaviour
{
    FloorNumberManager g_FloorNumberManagerScript;
    int n_ArrayIndex;

    void Awake()
    {
        // The manager is found among MapPoolManager's children; without that object the field
        // stays null.
        if (GameObject.Find("MapPoolManager") != null)
        {
            g_FloorNumberManagerScript = GameObject.Find("MapPoolManager").GetComponentInChildren<FloorNumberManager>();
        }


    }

    public void SetIndex(int index)
    {
        n_ArrayIndex = index;
    }

    public void SetRotation(float xAngle, float yAngle)
    {
        gameObject.transform.localEulerAngles = new Vector3(xAngle, yAngle, 0f);
    }

    public void SelfDestoryFloorNumber()
    {
        g_FloorNumberManagerScript.RemoveFloorNumObj(gameObject, n_ArrayIndex);
    }
        
}
