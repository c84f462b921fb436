using System;

using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Multiplayer;






namespace GooglePlayGames
{
    // ReportProgress helper method for AchievementsClient
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
