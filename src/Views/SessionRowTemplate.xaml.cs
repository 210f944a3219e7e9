/*
 * Context-menu handlers for a session row. Rename and Separate get the shared ApplicationModel
 * from the service locator, build a command around it and run it only when CanExecute allows.
 * SetStarColor runs SessionStarColor with the row's DataContext and the clicked menu item's Tag as
 * its parameter.
 */
namespace HibernatingRhinos.Profiler.Client.Views {
    using System.Windows;
    using System.Windows.Controls;
    using CommonServiceLocator;
    using HibernatingRhinos.Profiler.Client.Commands;
    using HibernatingRhinos.Profiler.Client.Model;
    
    
    /// <summary>
    /// SessionRowTemplate
    /// </summary>
    public partial class SessionRowTemplate : System.Windows.Controls.UserControl {
        
        public SessionRowTemplate() {
            InitializeComponent();
        }
        
        // Right-clicking a row selects it, so Rename and Separate act on the selected session.
        private void Rename(object sender, RoutedEventArgs e) {
            // A new command is built on each click and checked against the model just before it
            // runs.
            var command = new RenameSession(ServiceLocator.Current.GetInstance<ApplicationModel>());
            if (command.CanExecute())
                command.Execute();
        }
        
        private void Separate(object sender, RoutedEventArgs e) {
            var command = new SeparateSession(ServiceLocator.Current.GetInstance<ApplicationModel>());
            if (command.CanExecute())
                command.Execute();
        }
        
        private void SetStarColor(object sender, RoutedEventArgs e) {
            new SessionStarColor().Execute(DataContext, ((MenuItem)sender).Tag);
        }
    }
}
