/*
 * Lists data-read sources; ReadCacheOrNetwork is 0, so it is the default value.
 */
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadNetworkOnly = 1,
        
        ReadCacheOrNetwork = 0,
    }
}
