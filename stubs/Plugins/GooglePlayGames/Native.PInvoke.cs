// Stand-in for Google Play Games' native wrapper bases (GooglePlayGames.Native.PInvoke) named by the SDK files in src/: compile-only.
using System;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.PInvoke
{
    internal abstract class BaseReferenceHolder
    {
        readonly HandleRef selfPointer;

        internal BaseReferenceHolder(IntPtr pointer)
        {
            selfPointer = new HandleRef(this, pointer);
        }

        protected abstract void CallDispose(HandleRef selfPointer);

        internal HandleRef SelfPtr()
        {
            return selfPointer;
        }
    }

    internal class NativeVideoCapabilities
    {
        internal static NativeVideoCapabilities FromPointer(IntPtr pointer)
        {
            throw new NotSupportedException("No native Play Games library in the stand-in.");
        }
    }

    internal class PlatformConfiguration
    {
    }
}
