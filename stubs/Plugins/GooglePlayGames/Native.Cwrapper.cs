// Stand-in for Google Play Games' native C calls (GooglePlayGames.Native.Cwrapper) named by the SDK files in src/: compile-only, there is no native library.
using System;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.Cwrapper
{
    internal static class CommonErrorStatus
    {
        internal enum ResponseStatus
        {
        }
    }

    internal static class VideoManager
    {
        internal static void VideoManager_GetCaptureCapabilitiesResponse_Dispose(HandleRef self)
        {
            throw new NotSupportedException("No native Play Games library in the stand-in.");
        }

        internal static CommonErrorStatus.ResponseStatus VideoManager_GetCaptureCapabilitiesResponse_GetStatus(HandleRef self)
        {
            throw new NotSupportedException("No native Play Games library in the stand-in.");
        }

        internal static IntPtr VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(HandleRef self)
        {
            throw new NotSupportedException("No native Play Games library in the stand-in.");
        }
    }
}
