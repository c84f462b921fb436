/*
 * Lists video capture modes, with Unknown at -1 beside File and Stream.
 */
namespace GooglePlayGames.BasicApi
{
    public enum VideoCaptureMode
    {
        File = 0,
        
        Unknown = -1,
        
        Stream = 1,
    }
}
