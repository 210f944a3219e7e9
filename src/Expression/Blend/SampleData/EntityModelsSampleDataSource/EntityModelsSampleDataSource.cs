/*
 * Holds sample data for binding. The constructor tries to fill this instance from a compiled XAML
 * resource, and if that does not happen the fields keep their initial values. DoesNotHaveEntities
 * raises PropertyChanged only when its value actually changes. EntityModels is a read-only
 * reference created once along with the object.
 */
namespace Expression.Blend.SampleData.EntityModelsSampleDataSource
{
    using System; 
	using System.ComponentModel;

    public class EntityModelsSampleDataSource : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Checking for null first means nothing is raised when no handler is subscribed.
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private EntityModels1 _EntityModels = new EntityModels1();

        private bool _DoesNotHaveEntities = false;

        public EntityModelsSampleDataSource()
        {
            try
            {
                Uri resourceUri = new Uri("/HibernatingRhinos.Profiler.Client;component/SampleData/EntityModelsSampleDataSource/EntityModelsSampleDataSource.xaml", UriKind.Relative);
                // Loading is tried only when the resource stream is found. Any exception from
                // either call is caught, which leaves the default field values in place.
                if (System.Windows.Application.GetResourceStream(resourceUri) != null)
                    System.Windows.Application.LoadComponent(this, resourceUri);
            }
            catch (Exception)
            {
            }
        }

        public bool DoesNotHaveEntities
        {
            get
            {
                return this._DoesNotHaveEntities;
            }

            set
            {
                if (this._DoesNotHaveEntities != value)
                {
                    this._DoesNotHaveEntities = value;
                    this.OnPropertyChanged("DoesNotHaveEntities");
                }
            }
        }

        public EntityModels1 EntityModels
        {
            get
            {
                return this._EntityModels;
            }
        }
    }
}
