/*
 * Declares a result contract: any implementer reports its outcome as a Status through getStatus.
 */
#pragma warning disable 1591

namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Status getStatus();
	}
}

#pragma warning restore 1591
