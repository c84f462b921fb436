// Stand-in declarations for the Android games-services types named only by the interfaces in src/Com
// (the game never uses them): empty on purpose.
namespace Com.Google.Android.Gms.Common.Api
{
	public class GoogleApiClient
	{
	}

	public class Status
	{
	}

	public class PendingResult<R>
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats
	{
	}

	public class Stats_LoadPlayerStatsResultObject
	{
	}
}
