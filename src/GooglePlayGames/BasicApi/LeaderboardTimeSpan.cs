/*
 * Lists leaderboard time spans, numbered Daily 1, Weekly 2, AllTime 3.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardTimeSpan
    {
        Weekly = 2,
        
        AllTime = 3,
        
        Daily = 1,
    }
}
