using System;
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    /**
     * <summary>Defines the interface for a Play Games Client Implementation</summary>
     * <remarks>
     * Classes that Implement this inferface are designed to be compatible with multiple
     * hardware architectures.
     * </remarks>
     */
    internal interface IClientImpl
    {
        /// <summary>
        /// Builds the native platform configuration from the given client settings.
        /// </summary>
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);
        /// <summary>
        /// Gravity members are Android bit masks and can be OR-ed, so TOP|RIGHT gives 0x35.
        /// </summary>
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
        /**
         * <summary>Gets the stats for a player.</summary>
         *
         * <param name="apiClientPtr">Pointer to an GoogleApiClient that is connected to the required client.</param>
         * <param name="callback">The callback to invoke when the results are fetched</param>
         * <remarks>
         * Results can be cached for performance reasons.
         * This callback is not guarenteed to be called on the main Unity Thread
         * </remarks>
         */
        void GetPlayerStats(
            IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);

        TokenClient CreateTokenClient(bool reset);
    }
}
