/*
 * Drives one floor's props: it stores the floor's array index and number, opens and closes the two
 * elevator doors with DOTween local Y moves, toggles the chained-lock and unlock objects, and
 * clears the digit objects attached under obj_FloorNumPos through its FloorParentArray.
 */
using UnityEngine;
using DG.Tweening;

public class FloorController : _ConstData 
{
    int n_ArrayIndex;
    int n_FloorNum;

    Vector3 v_Default_Elevator_Left;
    Vector3 v_Default_Elevator_Right;

    public GameObject obj_FloorNumPos;
    FloorParentArray g_ParentFloorNumberArray;

    public GameObject obj_Elevator_Left;
    public GameObject obj_Elevator_Right;

    public GameObject obj_ChainedLock;
    public GameObject obj_ChainedUnlock;
  
    /// <summary>
    /// Door start positions are cached here so CloseElevatorDoor can tween back to them; both chain
    /// objects start hidden.
    /// </summary>
    void Awake()
    {
        v_Default_Elevator_Left = obj_Elevator_Left.transform.localPosition;
        v_Default_Elevator_Right = obj_Elevator_Right.transform.localPosition;
        g_ParentFloorNumberArray = obj_FloorNumPos.GetComponent<FloorParentArray>();

        SetVisibleChaindLocker(false);
        SetChaindUnLock(false);
    }

    public void SetFloorArrayIndex(int index)
    {
        n_ArrayIndex = index;
    }

    public int GetFloorArrayIndex()
    {
        return n_ArrayIndex;
    }

    public void SetFloorNum(int floor)
    {
        n_FloorNum = floor;
    }

    public GameObject GetFloorNumParentObj()
    {
        return obj_FloorNumPos;
    }

    /// <summary>
    /// The digits were registered on that parent by FloorNumberManager, and clearing hands each one
    /// back to the pool.
    /// </summary>
    public void FloorNumberRemoveAll()
    {
        g_ParentFloorNumberArray.NumberRemoveAll();
    }

    public int GetFloorNum()
    {
        return n_FloorNum;
    }

    public void OpenElevatorDoor()
    {
        // Opening moves each door to a fixed local Y over 3 s, while closing returns both to their
        // cached Y over 1 s.
        obj_Elevator_Left.transform.DOLocalMoveY(0.139F, 3.0f, false);
        obj_Elevator_Right.transform.DOLocalMoveY(2.857F, 3.0f, false);
    }

    public void CloseElevatorDoor()
    {
        obj_Elevator_Left.transform.DOLocalMoveY(v_Default_Elevator_Left.y, 1.0f, false);
        obj_Elevator_Right.transform.DOLocalMoveY(v_Default_Elevator_Right.y, 1.0f, false);
    }

    public void SetVisibleChaindLocker(bool state)
    {
        obj_ChainedLock.SetActive(state);
    }

    public void SetChaindUnLock(bool state)
    {
        obj_ChainedUnlock.SetActive(state);
    }
    
}
