using System;

//* The record of one floor (SaveData.GetStageSaveData hands it out; callers change it and then GameManager.Save)
[Serializable]
public class StageSaveData
{
    //* best clear time in seconds; 10000 or more means no record
    public float BestTime = 10000f;
    //* keys earned on this floor (0-3)
    public int KeyCount = 0;
}
