namespace HibernatingRhinos.Profiler.Client.Views {
    
    
    /// <summary>
    /// SessionRowTemplate
    /// </summary>
    public partial class SessionRowTemplate : System.Windows.Controls.UserControl {
        
        public SessionRowTemplate() {
            // Loads the XAML markup; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
