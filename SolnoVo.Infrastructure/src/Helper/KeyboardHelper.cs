/*
 * Sends simulated keystrokes through the Win32 keybd_event call, so they reach whatever has focus.
 * Press sends a key down and then up, and Type holds a modifier around a Press.
 */
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace SolnoVo.Infrastructure.Helper
{
    /// <summary>
    /// 模拟键盘输入到当前焦点
    /// </summary>
    public static class KeyboardHelper
    {
        private const uint KEYEVENTF_KEYUP = 0x0002;

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, System.UIntPtr dwExtraInfo);

        public static void Press(Key key)
        {
            // Converts the WPF Key to a Win32 virtual-key code; the byte cast keeps the low eight
            // bits.
            byte virtualKey = (byte)KeyInterop.VirtualKeyFromKey(key);
            keybd_event(virtualKey, 0, 0, System.UIntPtr.Zero);
            keybd_event(virtualKey, 0, KEYEVENTF_KEYUP, System.UIntPtr.Zero);
        }

        public static void Type(Key key, Key modifier)
        {
            byte modifierKey = (byte)KeyInterop.VirtualKeyFromKey(modifier);
            // The order is modifier down, key down and up, then modifier up, so Shift with A reads
            // as Shift+A.
            keybd_event(modifierKey, 0, 0, System.UIntPtr.Zero);
            Press(key);
            keybd_event(modifierKey, 0, KEYEVENTF_KEYUP, System.UIntPtr.Zero);
        }
    }
}
