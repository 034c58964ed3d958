/*
 * Reads and writes single string values in an ini file by section and key, using the Windows
 * profile API.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace SolnoVo.Modules.PosService
{
    /// <summary>
    /// 读写POS驱动的ini配置文件
    /// </summary>
    public static class IniHelper
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern bool WritePrivateProfileString(string section, string key, string value, string filePath);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder value, int size, string filePath);

        public static void WriteValue(string section, string key, string value, string filePath)
        {
            WritePrivateProfileString(section, key, value, filePath);
        }

        public static string ReadValue(string section, string key, string filePath)
        {
            // Values longer than 1023 characters are cut off, since the buffer of 1024 also holds
            // the terminating null.
            var value = new StringBuilder(1024);
            // A missing file, section or key yields the empty default string; the returned length
            // is not used.
            GetPrivateProfileString(section, key, "", value, value.Capacity, filePath);
            return value.ToString();
        }
    }
}
