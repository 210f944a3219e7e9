/*
 * One entry of a star-colour filter: a colour name and brush fixed at construction, plus an
 * IsActive flag that raises change notification so bindings refresh when it is toggled.
 */
using Caliburn.PresentationFramework;

namespace HibernatingRhinos.Profiler.Client.Model
{
    public class StarFilterItem : PropertyChangedBase
    {
        private bool isActive;

        public StarFilterItem(string colorName, System.Windows.Media.SolidColorBrush brush, bool isActive)
        {
            ColorName = colorName;
            Brush = brush;
            IsActive = isActive;
        }

        public string ColorName { get; private set; }

        public System.Windows.Media.SolidColorBrush Brush { get; private set; }

        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
                NotifyOfPropertyChange("IsActive");
            }
        }
    }
}
