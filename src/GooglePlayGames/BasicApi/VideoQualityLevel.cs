/*
 * Lists video quality levels from SD 0 to FullHD 3, with Unknown as -1.
 */
namespace GooglePlayGames.BasicApi
{
    public enum VideoQualityLevel
    {
        Unknown = -1,
        
        SD = 0,
        
        FullHD = 3,
        
        HD = 1,
        
        XHD = 2,
    }
}
