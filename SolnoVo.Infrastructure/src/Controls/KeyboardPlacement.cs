/*
 * Lists two keyboard placement choices, Bottom and Top.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Management;

namespace SolnoVo.Infrastructure.Controls
{
    public enum KeyboardPlacement
    {
        Bottom,
        Top
    }
}
