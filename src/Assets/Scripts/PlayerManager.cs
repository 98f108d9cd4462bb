/// <summary>
/// Holds player progress numbers and inherits _ConstData's constants. BestTimeCheck replaces
/// BestTime with any time equal to or greater than it; for example, BestTime 30 with time 25 stays
/// 30.
/// </summary>
public class PlayerManager : _ConstData
{
    public int player_First_Played;
    public int player_Key_Count;
    public int player_Character;
    public int player_Cop_default;
    public int BestTime;

    public void FirstPlayStart()
    {
        player_First_Played = 1;
    }
    public void SetPlayerDataDefault()
    {
        player_Key_Count = 0;
    }

    public void SetPlayerCharacter(int type)
    {
        player_Character = type;
    }

    public void BestTimeCheck(int time)
    {
        if (BestTime <= time)
        {
            BestTime = time;
        }
    }

}
