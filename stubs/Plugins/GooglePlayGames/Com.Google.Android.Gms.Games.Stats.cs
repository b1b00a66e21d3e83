// Stand-in for the Play services Java wrappers (Com.Google.Android.Gms.Games.Stats) named by the SDK files in src/: compile-only, empty.
namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
