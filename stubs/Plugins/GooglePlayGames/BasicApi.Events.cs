// Stand-in for Google Play Games' GooglePlayGames.BasicApi.Events types named by the SDK files in src/: compile-only, empty.
namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}
