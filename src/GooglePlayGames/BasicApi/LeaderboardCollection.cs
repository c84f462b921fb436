/*
 * Lists leaderboard collections; no member is zero, so default values match no name.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardCollection
    {
        Social = 2,
        
        Public = 1,
    }
}
