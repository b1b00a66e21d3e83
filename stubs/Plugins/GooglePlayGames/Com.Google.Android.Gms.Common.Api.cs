// Stand-in for the Play services Java wrappers (Com.Google.Android.Gms.Common.Api) named by the SDK files in src/: compile-only, empty.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }
}
