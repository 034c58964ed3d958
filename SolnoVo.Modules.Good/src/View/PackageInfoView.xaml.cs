/*
 * Code-behind for a window whose constructor loads its XAML content; it also offers a static
 * FindVisualChildren helper that searches any element's visual tree for descendants of a given
 * type.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using SolnoVo.Infrastructure.Controls;


namespace SolnoVo.Modules.Good.View
{
    /// <summary>
    /// PackageInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class PackageInfoView : LantatoWindow
    {
        public PackageInfoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lazily yields matches depth-first, each parent before its own descendants; a null root
        /// yields nothing and the root itself is never included.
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

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }
    }
}
