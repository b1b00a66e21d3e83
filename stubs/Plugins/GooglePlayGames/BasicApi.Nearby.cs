// Stand-in for Google Play Games' GooglePlayGames.BasicApi.Nearby types named by the SDK files in src/: compile-only, empty.
namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails
    {
    }
}
