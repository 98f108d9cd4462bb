/*
 * Holds up to three digit objects shown on one floor, filled in order by InputNumber and cleared
 * together by NumberRemoveAll.
 */
using UnityEngine;

public class FloorParentArray : MonoBehaviour
{
    FloorNumberController[] arrayFloorNumbers;
    int curIndex;

    void Awake()
    {
        arrayFloorNumbers = new FloorNumberController[3];
        curIndex = 0;
    }

    /// <summary>
    /// At most three inserts are allowed between clears; a fourth would index past the array and
    /// throw.
    /// </summary>
    public void InputNumber(FloorNumberController number)
    {
        arrayFloorNumbers[curIndex] = number;
        curIndex++;
    }

    public void NumberRemoveAll()
    {
        for(int arrayIndex = 0; arrayIndex < arrayFloorNumbers.Length; arrayIndex++)
        {
            if(arrayFloorNumbers[arrayIndex] != null)
            {
                arrayFloorNumbers[arrayIndex].SelfDestoryFloorNumber();
                arrayFloorNumbers[arrayIndex] = null;
            }
        }

        // Resetting the cursor lets the next floor number fill from slot 0 again.
        curIndex = 0;
    }

}
