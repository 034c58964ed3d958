/*
 * Loads a driver DLL at run time and looks up an exported function in it by name, passing the
 * module handle between the two calls as an int.
 */
using System;
using System.Runtime.InteropServices;

namespace SolnoVo.Modules.PosService
{
    /// <summary>
    /// 加载POS驱动动态链接库的系统函数
    /// </summary>
    internal static class NativeMethod
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        public static extern int LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetProcAddress(int hModule, string lpProcName);
    }
}
