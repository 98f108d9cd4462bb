/*
 * Turns game counters into reports to the platform's social service. Each public Achievement_
 * method hands its achievement id and a fixed goal to ReportAchievement, which sends the counter
 * as a percent of that goal. Each LeaderBoard_ method hands its board id to ReportLeaderBoard,
 * which sends the counter unchanged as a score. The class keeps no state beyond these ids and
 * goals, and its methods need no particular call order.
 */
using UnityEngine;

//* On the scene object "AchievementManager": reports counters to the achievements and leaderboards (Google Play Games / Game Center through Social)
public class AchievementManager : _ConstData
{
    //* achievement ids and the counter value that completes each
    private string s_Achievement_Survivor_Count = "YOUR_ACHIEVEMENT_ID_SURVIVOR_COUNT";
    private string s_Achievement_Kill_Zombie = "YOUR_ACHIEVEMENT_ID_KILL_ZOMBIE";
    private string s_Achievement_Gameover_Count = "YOUR_ACHIEVEMENT_ID_GAMEOVER_COUNT";
    private string s_Achievement_Gacha_Count = "YOUR_ACHIEVEMENT_ID_GACHA_COUNT";
    private string s_Achievement_Floor_Clear = "YOUR_ACHIEVEMENT_ID_FLOOR_CLEAR";
    private string s_Achievement_All_Clear_With_Three_Key = "YOUR_ACHIEVEMENT_ID_ALL_CLEAR_WITH_THREE_KEY";
    private string s_Achievement_Character_Count = "YOUR_ACHIEVEMENT_ID_CHARACTER_COUNT";

    /// <summary>
    /// These goals are divisors in ReportAchievement, so each must stay above zero; a lower goal
    /// makes the same counter reach 100 percent sooner.
    /// </summary>
    private int n_Goal_Survivor_Count = 100;
    private int n_Goal_Kill_Zombie = 100;
    private int n_Goal_Gameover_Count = 100;
    private int n_Goal_Gacha_Count = 10;
    private int n_Goal_Floor_Clear = 10;
    private int n_Goal_All_Clear_With_Three_Key = 30;
    private int n_Goal_Character_Count = 10;

    //* leaderboard ids
    private string s_LeaderBoard_rank_kill_zombie = "YOUR_LEADERBOARD_ID_KILL_ZOMBIE";
    private string s_LeaderBoard_rank_times_gameover = "YOUR_LEADERBOARD_ID_TIMES_GAMEOVER";
    private string s_LeaderBoard_rank_times_gatcha = "YOUR_LEADERBOARD_ID_TIMES_GATCHA";
    private string s_LeaderBoard_rank_clear_floor = "YOUR_LEADERBOARD_ID_CLEAR_FLOOR";
    private string s_LeaderBoard_rank_collect_key = "YOUR_LEADERBOARD_ID_COLLECT_KEY";
    private string s_LeaderBoard_rank_nums_heroes = "YOUR_LEADERBOARD_ID_NUMS_HEROES";

    /// <summary>
    /// Takes the running total, not an increment, since ReportAchievement derives the whole
    /// percentage from this one value.
    /// </summary>
    public void Achievement_Survivor_Count(int value)
    {
        ReportAchievement(s_Achievement_Survivor_Count, value, n_Goal_Survivor_Count);
    }

    public void Achievement_Kill_Zombie(int value)
    {
        ReportAchievement(s_Achievement_Kill_Zombie, value, n_Goal_Kill_Zombie);
    }

    public void Achievement_Gameover_Count(int value)
    {
        ReportAchievement(s_Achievement_Gameover_Count, value, n_Goal_Gameover_Count);
    }

    public void Achievement_Gacha_Count(int value)
    {
        ReportAchievement(s_Achievement_Gacha_Count, value, n_Goal_Gacha_Count);
    }

    public void Achievement_Floor_Clear(int value)
    {
        ReportAchievement(s_Achievement_Floor_Clear, value, n_Goal_Floor_Clear);
    }

    public void Achievement_All_Clear_With_Three_Key(int value)
    {
        ReportAchievement(s_Achievement_All_Clear_With_Three_Key, value, n_Goal_All_Clear_With_Three_Key);
    }

    public void Achievement_Character_Count(int value)
    {
        ReportAchievement(s_Achievement_Character_Count, value, n_Goal_Character_Count);
    }

    /// <summary>
    /// Sends the total as the board score, with no goal or cap applied.
    /// </summary>
    public void LeaderBoard_rank_kill_zombie(int value)
    {
        ReportLeaderBoard(s_LeaderBoard_rank_kill_zombie, value);
    }

    public void LeaderBoard_rank_times_gameover(int value)
    {
        ReportLeaderBoard(s_LeaderBoard_rank_times_gameover, value);
    }

    public void LeaderBoard_rank_times_gatcha(int value)
    {
        ReportLeaderBoard(s_LeaderBoard_rank_times_gatcha, value);
    }

    public void LeaderBoard_rank_clear_floor(int value)
    {
        ReportLeaderBoard(s_LeaderBoard_rank_clear_floor, value);
    }

    public void LeaderBoard_rank_collect_key(int value)
    {
        ReportLeaderBoard(s_LeaderBoard_rank_collect_key, value);
    }

    public void LeaderBoard_rank_nums_heroes(int value)
    {
        ReportLeaderBoard(s_LeaderBoard_rank_nums_heroes, value);
    }

    //* progress in percent (0-100) towards the goal
    private void ReportAchievement(string achievementId, int value, int goal)
    {
        // The multiplication is done in double, so large counters don't overflow int. For example,
        // 3 gachas with goal 10 gives 30.0, and 250 kills with goal 100 gives 250, which is capped
        // to 100. Only the top is capped, so a negative value would come through below zero.
        double progress = System.Math.Min(100.0, value * 100.0 / goal);
        // The callback discards the success flag, so a failed report is neither retried nor noted
        // here.
        Social.ReportProgress(achievementId, progress, (bool success) => { });
    }

    private void ReportLeaderBoard(string leaderBoardId, int value)
    {
        // The int score widens to long for Social.ReportScore, and the result is ignored the same
        // way as for achievements.
        Social.ReportScore(value, leaderBoardId, (bool success) => { });
    }
}
