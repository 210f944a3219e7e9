/*
 * A ContextMenu subclass that adds no members of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace HibernatingRhinos.Profiler.Client.Controls
{
    public class GoToSessionContextMenu : ContextMenu
    {
    }
}
