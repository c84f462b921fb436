/*
 * Declares Java-bound Play Games stats interfaces: Stats.loadPlayerStats takes a GoogleApiClient
 * and a bool and returns a PendingResult, and Stats_LoadPlayerStatsResult extends Result so the
 * loaded PlayerStats comes alongside the inherited Status.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats
    {

        /// <java-name>
        /// loadPlayerStats
        /// </java-name>
global::Com.Google.Android.Gms.Common.Api.PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2) ;

} // Stats

    /// <java-name>
    /// LoadPlayerStatsResult
    /// </java-name>
    public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result
    {

        /// <java-name>
        /// getPlayerStats
        /// </java-name>
global::Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats() ;

} // LoadPlayerStatsResult
}
