// Stand-in for Google Play Games' GooglePlayGames.BasicApi types named by the SDK files in src/: compile-only, empty.
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
    }

    public enum CommonStatusCodes
    {
    }

    public enum ResponseStatus
    {
    }

    public class PlayerStats
    {
    }
}
