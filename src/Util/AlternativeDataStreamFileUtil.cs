/*
 * Reads and writes NTFS alternate data streams by opening a "file:stream" path through a direct
 * kernel32 CreateFile call, then wrapping the returned handle in a SafeFileHandle and a
 * FileStream. Each method opens, uses and disposes its own handle, so there is no shared state and
 * no required call order.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace HibernatingRhinos.Profiler.Client.Util
{
    internal static class AlternativeDataStreamFileUtil
    {
        // Use interop to call the CreateFile function.
        // For more information about CreateFile,
        // see the unmanaged MSDN reference library.

        [DllImport("kernel32", SetLastError = true)]
        private static extern IntPtr CreateFile(
            string filename,
            uint desiredAccess,
            uint shareMode,
            IntPtr attributes,
            uint creationDisposition,
            uint flagsAndAttributes,
            IntPtr templateFile);

        /// <summary>
        /// These are the CreateFile access, share and creation-disposition flag values used by the
        /// two methods below.
        /// </summary>
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint GENERIC_READ = 0x80000000;
        private const uint FILE_SHARE_READ = 0x00000001;
        private const uint FILE_SHARE_WRITE = 0x00000002;
        private const uint CREATE_NEW = 1;
        private const uint CREATE_ALWAYS = 2;
        private const uint OPEN_EXISTING = 3;
        private const uint OPEN_ALWAYS = 4;

        public static byte[] ReadBytes(string file, string stream)
        {
            // OPEN_EXISTING does not create a missing stream. The length is cast to int, so the
            // stream must fit in one byte array.
            using (var handle = new SafeFileHandle(CreateFile(file + ":" + stream, GENERIC_READ, FILE_SHARE_READ, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero), true))
            using (var fs = new FileStream(handle, FileAccess.Read))
                return new BinaryReader(fs).ReadBytes((int)fs.Length);
        }

        public static void Write(byte[] buffer, string file, string stream)
        {
            // CREATE_ALWAYS overwrites any earlier content, so afterwards the stream holds exactly
            // this buffer.
            using (var handle = new SafeFileHandle(CreateFile(file + ":" + stream, GENERIC_WRITE, FILE_SHARE_WRITE, IntPtr.Zero, CREATE_ALWAYS, 0, IntPtr.Zero), true))
            using (var fs = new FileStream(handle, FileAccess.Write))
                fs.Write(buffer, 0, buffer.Length);
        }
    }
}
