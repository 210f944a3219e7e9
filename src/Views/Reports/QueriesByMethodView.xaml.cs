/*
 * Forwards user actions in a report of queries grouped by method to the QueriesByMethodModel held
 * in DataContext: Refresh reloads the queries, a button opens its own context menu, and picking an
 * item in that menu goes to the chosen session.
 */
namespace HibernatingRhinos.Profiler.Client.Views.Reports {
    using System.Windows;
    using System.Windows.Controls;
    using HibernatingRhinos.Profiler.BackEnd.Reports;
    using HibernatingRhinos.Profiler.Client.Model.Reports;
    
    
    /// <summary>
    /// QueriesByMethodView
    /// </summary>
    public partial class QueriesByMethodView : System.Windows.Controls.UserControl {
        
        public QueriesByMethodView() {
            InitializeComponent();
        }
        
        private QueriesByMethodModel Model {
            // The cast throws if DataContext holds anything other than a QueriesByMethodModel.
            get { return (QueriesByMethodModel)DataContext; }
        }
        
        private void Refresh(object sender, RoutedEventArgs e) {
            Model.LoadQueries();
        }
        
        private void ShowRelatedSessions(object sender, RoutedEventArgs e) {
            var button = (Button)sender;
            // Setting the placement target before opening makes the menu appear at the clicked
            // button.
            button.ContextMenu.PlacementTarget = button;
            button.ContextMenu.IsOpen = true;
        }
        
        // Each menu item stands for a related session.
        private void GoToSession(object sender, RoutedEventArgs e) {
            Model.GoToSession((RelatedSessionSnapshot)((FrameworkElement)e.OriginalSource).DataContext);
        }
    }
}
