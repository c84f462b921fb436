using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A callback to invoke when the server has notified us of a new invitation.
    /// </summary>
    /// <param name="invitation"> The incoming invitation. </param>
    /// <param name="shouldAutoAccept">
    /// True if we should automatically accept this invitation (because it was triggered from a
    /// notification, for example).
    /// </param>
    public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
