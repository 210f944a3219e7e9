namespace HibernatingRhinos.Profiler.Client.Views.Reports {
    
    
    /// <summary>
    /// QueriesByMethodView
    /// </summary>
    public partial class QueriesByMethodView : System.Windows.Controls.UserControl {
        
        public QueriesByMethodView() {
            // Builds the report's visual tree from XAML before any named element is used.
            InitializeComponent();
        }
    }
}
