using System;
using System.Collections.Generic;

//* Everything the game keeps between launches; GameManager.Save writes it, GameManager loads it on start
[Serializable]
public class SaveData
{
    public string SaveData_NickName = string.Empty;
    public bool SaveData_HasNickName = false;
    public string SaveData_uuid = string.Empty;

    public bool SaveData_BGM_ON = true;
    public bool SaveData_SoundEffect_ON = true;

    public int SaveData_Key_Count = 0;
    public int SaveData_Unlocked_Floor = 1;
    public int SaveData_Clear_Floor = 0;
    public int SaveData_Player_Character = _ConstData.MINION_TYPE_SECURITY;

    //* counters for achievements and leaderboards
    public int SaveData_Had_Key_Count = 0;
    public int SaveData_Save_Survivor_Count = 0;
    public int SaveData_Kill_Zombie_Count = 0;
    public int SaveData_Play_Gacha_Count = 0;
    public int SaveData_Had_Character_Count = 0;
    public int SaveData_GameOver_Count = 0;

    //* purchases
    public bool SaveData_Purchased_AD_Remove = false;
    public bool SaveData_Purchased_Item_AllCharacter = false;

    //* season characters already given
    public bool SaveData_Season_Character_01_Get = false;
    public bool SaveData_Season_Character_02_Get = false;
    public bool SaveData_Season_Character_03_Get = false;
    public bool SaveData_Season_Character_04_Get = false;

    //* codes of the cross promotions already downloaded (first free slot is used)
    public string[] SaveData_CrossPromotion_Count = new string[10];

    //* owned characters (MINION_TYPE_*); the first hero is owned from the start
    public List<int> SaveData_Character_UnLock = new List<int> { _ConstData.MINION_TYPE_SECURITY };

    //* records per floor, index = floor - 1
    public List<StageSaveData> SaveData_Stage = new List<StageSaveData>();

    public StageSaveData GetStageSaveData(int floorIndex)
    {
        if (floorIndex < 0)
        {
            return null;
        }

        while (SaveData_Stage.Count <= floorIndex)
        {
            SaveData_Stage.Add(new StageSaveData());
        }

        return SaveData_Stage[floorIndex];
    }

    //* marks the character as owned; true when it was not owned before
    public bool CheckCharacterUnlock(int minionType)
    {
        if (SaveData_Character_UnLock.Contains(minionType))
        {
            return false;
        }

        SaveData_Character_UnLock.Add(minionType);
        return true;
    }

    public void CharacterAllUnlock()
    {
        for (int type = _ConstData.MINION_TYPE_SECURITY; type <= _ConstData.MINION_TYPE_SAMURAI; type++)
        {
            CheckCharacterUnlock(type);
        }
    }
}
