using System.Runtime.InteropServices;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The printer maker's native USB library (usbprint.dll on Windows, libusbprint.so under mono).
    /// </summary>
    class print
    {
        /// <summary>
        /// Opens the printer whose IDs are given as four ASCII hex characters each, with no
        /// terminating zero. Returns the handle that the other calls take.
        /// </summary>
        [DllImport("usbprint")]
        public static extern int OpenUsb(byte[] vid, byte[] pid);

        /// <summary>
        /// Sends length bytes of buffer to the printer. Returns the bytes written.
        /// </summary>
        [DllImport("usbprint")]
        public static extern int WriteUsb(ushort handle, byte[] buffer, ushort length);

        /// <summary>
        /// Reads the printer's reply, at most size bytes, into buffer. Returns the bytes read.
        /// </summary>
        [DllImport("usbprint")]
        public static extern int ReadUsb(ushort handle, byte[] buffer, ushort size);
    }
}
