/*
 * Spawns pooled digit objects for floor numbers and keeps them in a fixed table of twelve slots.
 * CreateFloorNum takes the first empty slot, and SetFloorNum spawns the prefab for the requested
 * digit, orients it, parents it under the given floor object and registers it with that object's
 * FloorParentArray. Each digit records its slot index, so when FloorParentArray clears a floor,
 * FloorNumberController calls RemoveFloorNumObj to despawn the digit and empty its slot for reuse.
 */
using UnityEngine;

public class FloorNumberManager : _ConstData
{
    /// <summary>
    /// Scratch reference to the last spawned transform; it only matters inside SetFloorNum.
    /// </summary>
    Transform a_FloorNumTransform;
    /// <summary>
    /// Slot table in which a null entry means free; SetFloorNum fills entries and RemoveFloorNumObj
    /// empties them.
    /// </summary>
    FloorNumberController[] a_FloorNumObjArray;

    /// <summary>
    /// Prefabs for digits 0 through 9, chosen in SetFloorNum by the matching FLOOR_NUM constant.
    /// </summary>
    public Transform number_0;
    public Transform number_1;
    public Transform number_2;
    public Transform number_3;
    public Transform number_4;
    public Transform number_5;
    public Transform number_6;
    public Transform number_7;
    public Transform number_8;
    public Transform number_9;

    void Awake()
    {
        // Twelve slots cap how many digit objects can exist at once across all floors; with at
        // most three digits per FloorParentArray, that covers four full floors.
        a_FloorNumObjArray = new FloorNumberController[12];
    }

    public void CreateFloorNum(int floorNumType, Vector3 createPos, GameObject parent)
    {
        // Linear scan for the first null slot: with slots 0 and 1 in use and 2 free, the digit
        // goes to slot 2. If all twelve are taken, the loop ends without spawning and the request
        // is dropped silently.
        for(int arrayIndex = 0; arrayIndex < a_FloorNumObjArray.Length; arrayIndex++)
        {
            if(a_FloorNumObjArray[arrayIndex] == null)
            {
                SetFloorNum(arrayIndex, floorNumType, createPos, parent);
                break;
            }
        }
    }

    /// <summary>
    /// A caller other than CreateFloorNum must pass a free index, because the slot is overwritten
    /// without a check and any previous occupant would lose its table entry.
    /// </summary>
    public void SetFloorNum(int index, int floorNumType, Vector3 createPos, GameObject parent)
    {
        // Every case runs the same steps with a different prefab; a floorNumType that matches no
        // constant spawns nothing and leaves the slot empty.
        switch (floorNumType)
        {
            case FLOOR_NUM_0:
                a_FloorNumTransform = EZ_Pooling.EZ_PoolManager.Spawn(number_0, createPos, Quaternion.identity);
                a_FloorNumObjArray[index] = a_FloorNumTransform.GetComponent<FloorNumberController>();
                // Orientation is set before parenting; assigning transform.parent keeps the
                // current world pose, so the digit stays where it was spawned.
                a_FloorNumObjArray[index].SetRotation(270, 270);
                a_FloorNumObjArray[index].transform.parent = parent.transform;
                // Stores the slot so the digit can later free exactly this entry when it is
                // despawned.
                a_FloorNumObjArray[index].SetIndex(index);
                // The parent must carry a FloorParentArray, because registering there is what lets
                // the floor clear its digits later.
                parent.transform.GetComponent<FloorParentArray>().InputNumber(a_FloorNumObjArray[index]);
                break;
            case FLOOR_NUM_1:
                a_FloorNumTransform = EZ_Pooling.EZ_PoolManager.Spawn(number_1, createPos, Quaternion.identity);
                a_FloorNumObjArray[index] = a_FloorNumTransform.GetComponent<FloorNumberController>();
                a_FloorNumObjArray[index].SetRotation(270, 270);
                a_FloorNumObjArray[index].transform.parent = parent.transform;
                a_FloorNumObjArray[index].SetIndex(index);
                parent.transform.GetComponent<FloorParentArray>().InputNumber(a_FloorNumObjArray[index]);
                break;
            case FLOOR_NUM_2:
                a_FloorNumTransform = EZ_Pooling.EZ_PoolManager.Spawn(number_2, createPos, Quaternion.identity);
                a_FloorNumObjArray[index] = a_FloorNumTransform.GetComponent<FloorNumberController>();
                a_FloorNumObjArray[index].SetRotation(270, 270);
                a_FloorNumObjArray[index].transform.parent = parent.transform;
                a_FloorNumObjArray[index].SetIndex(index);
                parent.transform.GetComponent<FloorParentArray>().InputNumber(a_FloorNumObjArray[index]);
                break;
            case FLOOR_NUM_3:
                a_FloorNumTransform = EZ_Pooling.EZ_PoolManager.Spawn(number_3, createPos, Quaternion.identity);
                a_FloorNumObjArray[index] = a_FloorNumTransform.GetComponent<FloorNumberController>();
                a_FloorNumObjArray[index].SetRotation(270, 270);
                a_FloorNumObjArray[index].transform.parent = parent.transform;
                a_FloorNumObjArray[index].SetIndex(index);
                parent.transform.GetComponent<FloorParentArray>().InputNumber(a_FloorNumObjArray[index]);
                break;
            case FLOOR_NUM_4:
                a_FloorNumTransform = EZ_Pooling.EZ_PoolManager.Spawn(number_4, createPos, Quaternion.identity);
                a_FloorNumObjArray[index] = a_FloorNumTransform.GetComponent<FloorNumberController>();
                a_FloorNumObjArray[index].SetRotation(270, 270);
                a_FloorNumObjArray[index].transform.parent = parent.transform;
                a_FloorNumObjArray[index].SetIndex(index);
                parent.transform.GetComponent<FloorParentArray>().InputNumber(a_FloorNumObjArray[index]);
                break;
            case FLOOR_NUM_5:
                a_FloorNumTransform = EZ_Pooling.EZ_PoolManager.Spawn(number_5, createPos, Quaternion.identity);
                a_FloorNumObjArray[index] = a_FloorNumTransform.GetComponent<FloorNumberController>();
                a_FloorNumObjArray[index].SetRotation(270, 270);
                a_FloorNumObjArray[index].transform.parent = parent.transform;
                a_FloorNumObjArray[index].SetIndex(index);
                parent.transform.GetComponent<FloorParentArray>().InputNumber(a_FloorNumObjArray[index]);
                break;
            case FLOOR_NUM_6:
                a_FloorNumTransform = EZ_Pooling.EZ_PoolManager.Spawn(number_6, createPos, Quaternion.identity);
                a_FloorNumObjArray[index] = a_FloorNumTransform.GetComponent<FloorNumberController>();
                a_FloorNumObjArray[index].SetRotation(270, 270);
                a_FloorNumObjArray[index].transform.parent = parent.transform;
                a_FloorNumObjArray[index].SetIndex(index);
                parent.transform.GetComponent<FloorParentArray>().InputNumber(a_FloorNumObjArray[index]);
                break;
            case FLOOR_NUM_7:
                a_FloorNumTransform = EZ_Pooling.EZ_PoolManager.Spawn(number_7, createPos, Quaternion.identity);
                a_FloorNumObjArray[index] = a_FloorNumTransform.GetComponent<FloorNumberController>();
                a_FloorNumObjArray[index].SetRotation(270, 270);
                a_FloorNumObjArray[index].transform.parent = parent.transform;
                a_FloorNumObjArray[index].SetIndex(index);
                parent.transform.GetComponent<FloorParentArray>().InputNumber(a_FloorNumObjArray[index]);
                break;
            case FLOOR_NUM_8:
                a_FloorNumTransform = EZ_Pooling.EZ_PoolManager.Spawn(number_8, createPos, Quaternion.identity);
                a_FloorNumObjArray[index] = a_FloorNumTransform.GetComponent<FloorNumberController>();
                a_FloorNumObjArray[index].SetRotation(270, 270);
                a_FloorNumObjArray[index].transform.parent = parent.transform;
                a_FloorNumObjArray[index].SetIndex(index);
                parent.transform.GetComponent<FloorParentArray>().InputNumber(a_FloorNumObjArray[index]);
                break;
            case FLOOR_NUM_9:
                a_FloorNumTransform = EZ_Pooling.EZ_PoolManager.Spawn(number_9, createPos, Quaternion.identity);
                a_FloorNumObjArray[index] = a_FloorNumTransform.GetComponent<FloorNumberController>();
                a_FloorNumObjArray[index].SetRotation(270, 270);
                a_FloorNumObjArray[index].transform.parent = parent.transform;
                a_FloorNumObjArray[index].SetIndex(index);
                parent.transform.GetComponent<FloorParentArray>().InputNumber(a_FloorNumObjArray[index]);
                break;


        }
    }

    /// <summary>
    /// Reparents the digit under this manager and zeroes its local position before despawning, so
    /// the pooled instance no longer follows the floor it was on; clearing the slot afterwards
    /// makes it available to CreateFloorNum again.
    /// </summary>
    public void RemoveFloorNumObj(GameObject obj, int index)
    {
        obj.transform.parent = this.gameObject.transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        EZ_Pooling.EZ_PoolManager.Despawn(obj.transform);
        a_FloorNumObjArray[index] = null;
    }
    
}
