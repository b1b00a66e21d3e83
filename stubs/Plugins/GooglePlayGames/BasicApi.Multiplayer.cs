// Stand-in for Google Play Games' GooglePlayGames.BasicApi.Multiplayer types named by the SDK files in src/: compile-only, empty.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}
