/*
 * Declares kernel32 functions for loading a native module at runtime, finding an exported
 * function's address in it, and releasing the module handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrolin.Core
{
    public static class NativeMethods
    {
        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);
    }
}
