/*
 * Defines two shared routed UI commands for paging left and right. They are created once in the
 * static constructor and exposed through read-only static properties, so bindings and handlers
 * elsewhere all refer to the same two instances.
 */
using System.Windows.Input;

namespace SolnoVo.Infrastructure.Controls.Command
{
    /// <summary>
    /// LantatoListBoxCommand
    /// </summary>
    public class LantatoListBoxCommand
    {
        private static RoutedUICommand _pageLeftCommand;
        private static RoutedUICommand _pageRightCommand;

        static LantatoListBoxCommand()
        {
            // Each command uses the same string for its text and its name, and registers this
            // class as its owner type.
            _pageLeftCommand = new RoutedUICommand("PageLeftCommand", "PageLeftCommand", typeof(LantatoListBoxCommand));
            _pageRightCommand = new RoutedUICommand("PageRightCommand", "PageRightCommand", typeof(LantatoListBoxCommand));
        }

        /// <summary>
        /// 上一页命令
        /// </summary>
        public static RoutedUICommand PageLeftCommand
        {
            get
            {
                return _pageLeftCommand;
            }
        }

        /// <summary>
        /// 下一页命令
        /// </summary>
        public static RoutedUICommand PageRightCommand
        {
            get
            {
                return _pageRightCommand;
            }
        }
    }
}
