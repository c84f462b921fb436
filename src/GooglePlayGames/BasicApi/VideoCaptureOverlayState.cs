/*
 * Lists capture overlay states; Unknown is -1 and the named states run 1 to 4.
 */
namespace GooglePlayGames.BasicApi
{
    public enum VideoCaptureOverlayState
    {
        Stopped = 3,
        
        Unknown = -1,
        
        Shown = 1,
        
        Dismissed = 4,
        
        Started = 2,
    }
    
}
