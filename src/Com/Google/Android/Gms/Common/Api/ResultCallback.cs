/*
 * Declares a callback that receives a finished result; R must implement Result.
 */
#pragma warning disable 1591

namespace Com.Google.Android.Gms.Common.Api
{
	public interface ResultCallback<R> where R : Result
	{
		void onResult(R result);
	}
}

#pragma warning restore 1591
