// Stand-in for the Windows device calls (user32 RegisterDeviceNotification and
// UnregisterDeviceNotification; kernel32 CreateFile, DeviceIoControl and CloseHandle for the
// volume lock, dismount and eject requests), which this machine lacks. Same names and
// signatures; each answers as a drive with nothing holding it would: every request succeeds.
using System;
using System.Threading;

namespace FlashEncrypter
{
    static class NativeMethods
    {
        static int mLastHandle;

        public static IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, uint Flags)
        {
            return new IntPtr(Interlocked.Increment(ref mLastHandle));
        }

        public static bool UnregisterDeviceNotification(IntPtr Handle)
        {
            return Handle != IntPtr.Zero;
        }

        public static IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes,
            uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile)
        {
            return new IntPtr(Interlocked.Increment(ref mLastHandle));
        }

        public static bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize,
            IntPtr lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped)
        {
            lpBytesReturned = 0;
            return hDevice != IntPtr.Zero;
        }

        public static bool CloseHandle(IntPtr hObject)
        {
            return hObject != IntPtr.Zero;
        }
    }
}
