/*
 * Keeps the game's shared progress and settings and moves them between memory and a JSON save
 * file. Awake builds the character table, loads the save into that table and into the progress
 * fields, then counts the floors in FloorDB. Other scripts reach the one component through the
 * static Instance. Load and GameDataClear both end in SetSaveDataToGame, which copies the save
 * into the public fields. Save writes SaveData back as it stands, so a change to a field such as
 * N_keyCount only lasts if the caller also puts it into SaveData before calling Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

//* On the scene object "GameManager" (with Fading, UnityAdManager, AdColonySupportMgr, TapjoyManager, iOSGameCenterManager).
//* Holds the progress, the current floor and stage, the character table and the save data.
public class GameManager : _ConstData
{
    /// <summary>
    /// Set in Awake; if more than one GameManager wakes, the last one to run holds it.
    /// </summary>
    public static GameManager Instance;

    //* save data (file under Application.persistentDataPath)
    public SaveData SaveData;

    private const string s_SaveFileName = "SaveData.json";
    /// <summary>
    /// IncludeFields is needed because SaveData keeps its values in public fields, which
    /// System.Text.Json skips by default; without it the file would be an empty object and every
    /// load would fall back to default values. WriteIndented only makes the file readable.
    /// </summary>
    private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

    //* sound
    public bool B_BGM_On = true;
    public bool B_SoundEffect_On = true;

    //* network (from Application.internetReachability)
    public bool B_Internet_Connect = true;

    //* server settings (no control request is sent; these are the values the game runs with)
    public bool B_server_info_service = true;
    public bool B_server_info_unityads_use = true;
    public bool B_server_info_adcolony_use = true;
    public int N_server_info_unityads_percent = 50;
    public bool B_server_info_View_CrossPromotion = true;
    public int N_server_info_CrossPromotion_percent = 30;
    public int N_server_info_season_character = 1;
    public int N_SeasonCharacterPercent = 30;
    public int N_SkipBtnWithAdPercent = 50;

    //* progress
    public int N_keyCount = 0;
    public int N_Selected_Floor = 1;
    public int N_UnLockedFloorNum = 1;
    public int N_ClearedFloorNum = 0;
    public int N_NoMoreFloorNum = 1;            //* last floor in FloorDB + 1
    public int N_Next_Floor_Need_Key_Count = 0;

    //* current floor and stage (FloorDB values are set by ArrayManager)
    public int N_Floor_Stage_Count = 0;
    public int N_Floor_Stage_Play_Count = 0;
    public float F_FloorLimitTime = 0f;
    public int N_PlayerSightRange = 1;
    public int N_VictimCount = 0;
    public int N_SaveCount = 0;
    public int N_CurLevel = 1;

    //* map grid: rows x columns of every stage map (layers[0].data holds rows * columns cells)
    public int N_ArrayMinionYHight = 10;
    public int N_ArrayMinionXWidth = 10;
    public int N_MapStartYHeight = 0;
    public int N_MapStartXWidth = 0;
    public int N_MapLastYHeight = 10;
    public int N_MapLastXWidth = 10;

    //* characters
    public int N_PlayerCharacter = MINION_TYPE_SECURITY;
    /// <summary>
    /// Built by SetCharacterData; the n_unLocked flags written in the table are replaced from the
    /// save by CharacterUnlockCheck each time the save is applied.
    /// </summary>
    public g_Character_Struct[] g_Character_Data;
    public int N_Character_All_Num;
    public List<int> CharacterList;                 //* gacha pool
    /// <summary>
    /// The selected hero's values, copied in by SetSelectedCharacterData; these defaults stay when
    /// no table row matches.
    /// </summary>
    public float F_MinionMoveSpeed = 3f;
    public float F_MinionBoostSpeed = 3f;
    public float F_MinionBoostTime = 3f;

    //* shop: [PurchaseItem number, 0] = item name, [PurchaseItem number, 1] = price (US)
    public string[,] IAPList = new string[,]
    {
        { "key_50_pack", "0.99" },
        { "key_100_pack", "1.99" },
        { "key_300_pack", "4.99" },
        { "unlock_all", "9.99" },
        { "remove_ad_save", "2.99" },
        { "special_character", "1.99" },
    };

    /// <summary>
    /// The order matters: Load ends in CharacterUnlockCheck and SetSelectedCharacterData, which
    /// loop over g_Character_Data, so the table must exist before Load runs. SetFloorCount does not
    /// depend on the save.
    /// </summary>
    void Awake()
    {
        Instance = this;

        SetCharacterData();
        Load();
        SetFloorCount();
        // Set here so the flag is right before the first Update, which then refreshes it every
        // frame.
        B_Internet_Connect = Application.internetReachability != NetworkReachability.NotReachable;
    }

    void Update()
    {
        B_Internet_Connect = Application.internetReachability != NetworkReachability.NotReachable;
    }

    //* every hero: type, name, level, speed, boost speed, boost time (s), unlocked, premium, gacha weight
    private void SetCharacterData()
    {
        g_Character_Data = new g_Character_Struct[]
        {
            new g_Character_Struct(MINION_TYPE_SECURITY, "Security", 1, 3f, 3f, 3f, 1, 0, 1),
            new g_Character_Struct(MINION_TYPE_YELLOW, "Yellow", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_RED, "Red", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_BLUE, "Blue", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_GREEN, "Green", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_ANGEL, "Angel", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_DEVIL, "Devil", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_CHAINSAWER, "Chainsawer", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_MIGHTRANGER_BLACK, "Mightranger Black", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_MIGHTRANGER_BLUE, "Mightranger Blue", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_MIGHTRANGER_PINK, "Mightranger Pink", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_MIGHTRANGER_RED, "Mightranger Red", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_MIGHTRANGER_YELLOW, "Mightranger Yellow", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_PUTIN, "Putin", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_TRUMP, "Trump", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_OBAMA, "Obama", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_SUPREME, "Supreme", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_RUNNER, "Runner", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_SKELLY, "Skelly", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_FOOTBALLPLAYER, "Football Player", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_LIBRE, "Libre", 1, 3f, 3f, 3f, 0, 0, 1),
            new g_Character_Struct(MINION_TYPE_PEANUTMAN, "Peanut Man", 1, 3f, 3f, 3f, 0, 0, 1),
            //* season characters: given by the season present, not by the gacha
            new g_Character_Struct(MINION_TYPE_CHICKENMAN, "Chicken Man", 1, 3.2f, 3f, 3.5f, 0, 0, 0),
            new g_Character_Struct(MINION_TYPE_GOLDSKLLY, "Gold Skelly", 1, 3.2f, 3f, 3.5f, 0, 0, 0),
            new g_Character_Struct(MINION_TYPE_MRSUSHI, "Mr. Sushi", 1, 3.2f, 3f, 3.5f, 0, 0, 0),
            new g_Character_Struct(MINION_TYPE_NACHOS, "Nachos", 1, 3.2f, 3f, 3.5f, 0, 0, 0),
            //* premium characters: bought
            new g_Character_Struct(MINION_TYPE_NURSE, "Nurse", 1, 3.5f, 3.5f, 4f, 0, 1, 0),
            new g_Character_Struct(MINION_TYPE_BASEBALL, "Baseball Player", 1, 3.5f, 3.5f, 4f, 0, 1, 0),
            new g_Character_Struct(MINION_TYPE_ROADMAN, "Road Man", 1, 3.5f, 3.5f, 4f, 0, 1, 0),
            new g_Character_Struct(MINION_TYPE_CHEF, "Chef", 1, 3.5f, 3.5f, 4f, 0, 1, 0),
            new g_Character_Struct(MINION_TYPE_MAN_OF_SKIN, "Man of Skin", 1, 3.5f, 3.5f, 4f, 0, 1, 0),
            new g_Character_Struct(MINION_TYPE_ASTRONAUT, "Astronaut", 1, 3.5f, 3.5f, 4f, 0, 1, 0),
            new g_Character_Struct(MINION_TYPE_SUPERROBOT, "Super Robot", 1, 3.5f, 3.5f, 4f, 0, 1, 0),
            new g_Character_Struct(MINION_TYPE_SWAT, "SWAT", 1, 3.5f, 3.5f, 4f, 0, 1, 0),
            new g_Character_Struct(MINION_TYPE_TIMBERMAN, "Timberman", 1, 3.5f, 3.5f, 4f, 0, 1, 0),
            new g_Character_Struct(MINION_TYPE_COLONEL, "Colonel", 1, 3.5f, 3.5f, 4f, 0, 1, 0),
            new g_Character_Struct(MINION_TYPE_POLICEMAN, "Policeman", 1, 3.5f, 3.5f, 4f, 0, 1, 0),
            //* the remove-ads character
            new g_Character_Struct(MINION_TYPE_SAMURAI, "Sashimi Maker", 1, 3.5f, 3.5f, 4f, 0, 1, 0),
        };

        // Counts every row, season and premium ones included, so this is the full table size and
        // not the size of the gacha pool.
        N_Character_All_Num = g_Character_Data.Length;

        //* each character enters the gacha pool n_Percent times
        CharacterList = new List<int>();
        // A character is added as many times as its n_Percent: a weight of 2 puts its type in
        // twice, doubling its share of the list, and a weight of 0 leaves it out, so such
        // characters never appear in CharacterList.
        for (int i = 0; i < g_Character_Data.Length; i++)
        {
            for (int j = 0; j < g_Character_Data[i].n_Percent; j++)
            {
                CharacterList.Add(g_Character_Data[i].n_TypeNum);
            }
        }
    }

    /// <summary>
    /// Linear search for the first row with this type; an unknown type leaves the three speed
    /// fields as they were, since nothing is changed before the break.
    /// </summary>
    public void SetSelectedCharacterData(int minionType)
    {
        for (int i = 0; i < g_Character_Data.Length; i++)
        {
            if (g_Character_Data[i].n_TypeNum == minionType)
            {
                F_MinionMoveSpeed = g_Character_Data[i].f_Speed;
                F_MinionBoostSpeed = g_Character_Data[i].f_BoostSpeed;
                F_MinionBoostTime = g_Character_Data[i].f_BoostTime;
                break;
            }
        }
    }

    //* the table's lock flags follow the owned characters of the save data
    public void CharacterUnlockCheck()
    {
        // Needs SaveData loaded. Both branches set the flag, so every row is rewritten: a type
        // owned in the save becomes unlocked, any other becomes locked.
        for (int i = 0; i < g_Character_Data.Length; i++)
        {
            if (SaveData.SaveData_Character_UnLock.Contains(g_Character_Data[i].n_TypeNum))
            {
                g_Character_Data[i].n_unLocked = 1;
            }
            else
            {
                g_Character_Data[i].n_unLocked = 0;
            }
        }
    }

    //* the number of floors is the length of FloorDB
    private void SetFloorCount()
    {
        int floorCount = 0;
        TextAsset Json_TextAsset = Resources.Load("StageJson/FloorDB") as TextAsset;

        if (Json_TextAsset != null)
        {
            SimpleJSON.JSONNode floorData = SimpleJSON.JSONNode.Parse(Json_TextAsset.text);

            if (floorData != null)
            {
                // Counts entries from index 0 until the lookup gives null, so a FloorDB with 5
                // floors gives 5 and N_NoMoreFloorNum 6; a missing file or a null parse leaves the
                // count at 0 and the value at 1.
                while (floorData[floorCount] != null)
                {
                    floorCount++;
                }
            }
        }

        N_NoMoreFloorNum = floorCount + 1;
    }

    private string GetSaveFilePath()
    {
        return Path.Combine(Application.persistentDataPath, s_SaveFileName);
    }

    public void Save()
    {
        string path = GetSaveFilePath();
        // The save folder may not exist yet; CreateDirectory does nothing when it already does.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // Writes the whole object in one call, replacing the previous file.
        File.WriteAllText(path, JsonSerializer.Serialize(SaveData, jsonOptions));
    }

    private void Load()
    {
        string path = GetSaveFilePath();
        SaveData = null;

        // A missing file, a file that fails to parse, or one holding the JSON literal null all
        // leave SaveData null and fall through to a fresh SaveData. Fields absent from an older
        // file keep the initial values SaveData declares.
        if (File.Exists(path))
        {
            try
            {
                SaveData = JsonSerializer.Deserialize<SaveData>(File.ReadAllText(path), jsonOptions);
            }
            catch (Exception)
            {
                //* a broken file starts a new game
                SaveData = null;
            }
        }

        if (SaveData == null)
        {
            SaveData = new SaveData();
        }

        // Runs on every path, so after Load the public fields always reflect SaveData.
        SetSaveDataToGame();
    }

    private void SetSaveDataToGame()
    {
        N_keyCount = SaveData.SaveData_Key_Count;
        N_UnLockedFloorNum = SaveData.SaveData_Unlocked_Floor;
        N_ClearedFloorNum = SaveData.SaveData_Clear_Floor;
        // A start selects the highest unlocked floor, not the last floor played.
        N_Selected_Floor = N_UnLockedFloorNum;
        N_PlayerCharacter = SaveData.SaveData_Player_Character;
        B_BGM_On = SaveData.SaveData_BGM_ON;
        B_SoundEffect_On = SaveData.SaveData_SoundEffect_ON;

        // Unlock flags first, then speeds for the saved character; if the saved type is not in the
        // table, the speeds keep their current values.
        CharacterUnlockCheck();
        SetSelectedCharacterData(N_PlayerCharacter);
    }

    //* starts over: a new save data, written at once
    public void GameDataClear()
    {
        SaveData = new SaveData();
        // Save runs before SetSaveDataToGame, so the old file is overwritten at once. The fields
        // are then reset from the new defaults: no keys, floor 1, only the first hero owned.
        Save();
        SetSaveDataToGame();
    }
}
