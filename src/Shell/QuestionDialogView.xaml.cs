/*
 * Partial code-behind class for a WPF user control, whose constructor performs no setup of its
 * own.
 */
using System.Windows.Controls;

namespace HibernatingRhinos.Profiler.Client.Shell
{
    /// <summary>
    /// Interaction logic for QuestionDialogView.xaml
    /// </summary>
    public partial class QuestionDialogView : UserControl
    { 
        public QuestionDialogView()
        {
        }
    }
}
