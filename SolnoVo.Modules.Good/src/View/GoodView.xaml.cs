/*
 * Code-behind for a user control with two list boxes, each with a pair of click handlers that page
 * its scroll viewer down or up. Each handler uses FindVisualChildren to take the first
 * LantatoScrollViewer inside its list box's visual tree. If none exists yet, for example before
 * the list box's template has produced one, the null-conditional call does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SolnoVo.Infrastructure.Controls;


namespace SolnoVo.Modules.Good.View
{
    /// <summary>
    /// GoodView.xaml 的交互逻辑
    /// </summary>
    public partial class GoodView : LantatoUserControl
    {
        public GoodView()
        {
            InitializeComponent();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var scrollViewer = FindVisualChildren<LantatoScrollViewer>(GoodsCategaryLantatoListBox).FirstOrDefault();
            scrollViewer?.PageDown();
        }

        /// <summary>
        /// Walks the visual tree depth-first, yielding each descendant of type T before that
        /// descendant's own matches. depObj itself is never yielded, and a null depObj yields
        /// nothing. The enumeration is lazy, so FirstOrDefault stops at the first match.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    // Recursion enters every child, matching or not, so matches nested under a
                    // match are returned too.
                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        private void ButtonBase_OnClick1(object sender, RoutedEventArgs e)
        {
            var scrollViewer = FindVisualChildren<LantatoScrollViewer>(GoodsCategaryLantatoListBox).FirstOrDefault();
            scrollViewer?.PageUp();
        }

        private void ButtonBase_OnClick2(object sender, RoutedEventArgs e)
        {
            var scrollViewer = FindVisualChildren<LantatoScrollViewer>(GoodsInfoLantatoListBox).FirstOrDefault();
            scrollViewer?.PageDown();
        }

        private void ButtonBase_OnClick3(object sender, RoutedEventArgs e)
        {
            var scrollViewer = FindVisualChildren<LantatoScrollViewer>(GoodsInfoLantatoListBox).FirstOrDefault();
            scrollViewer?.PageUp();
        }
    }
}
