/*
 * An on-screen keyboard control whose template raises the shared KeyboardCommand with a Key as its
 * parameter. One class-level binding, registered in the static constructor, handles that command
 * for every instance and sends keystrokes through KeyboardHelper. Key.None is ignored, and
 * Key.Clear becomes a key combination instead of being sent as itself.
 */
using SolnoVo.Infrastructure.Helper;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// LantatoHoverKeyboard
    /// </summary>
    public class LantatoHoverKeyboard : Control
    {
        /// <summary>
        /// KeyboardCommand
        /// </summary>
        public static RoutedUICommand KeyboardCommand;

        static LantatoHoverKeyboard()
        {
            KeyboardCommand = new RoutedUICommand();
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LantatoHoverKeyboard), new FrameworkPropertyMetadata(typeof(LantatoHoverKeyboard)));
            CommandBinding keyboardCommandBinding = new CommandBinding(KeyboardCommand, OnKeyboardCommand);
            // A class binding applies to all instances, so the handler is static and keeps no
            // per-instance state.
            CommandManager.RegisterClassCommandBinding(typeof(LantatoHoverKeyboard), keyboardCommandBinding);
        }

        private static void OnKeyboardCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter is unboxed directly, so it must arrive as a boxed Key value and not,
            // for example, as a string.
            Key key = (Key)e.Parameter;
            if (key == Key.None)
            {
                return;
            }

            if (key == Key.Clear)
            {
                // Clear is not sent as a key: KeyboardHelper.Type gets A with LeftCtrl, and then
                // Delete is pressed.
                KeyboardHelper.Type(Key.A, Key.LeftCtrl);
                KeyboardHelper.Press(Key.Delete);
            }
            else
            {
                KeyboardHelper.Press(key);
            }
        }
    }
}
