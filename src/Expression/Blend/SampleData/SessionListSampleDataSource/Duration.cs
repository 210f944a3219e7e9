/*
 * Holds one bindable duration in seconds and raises PropertyChanged for TotalSeconds when a set
 * changes it.
 */
namespace Expression.Blend.SampleData.SessionListSampleDataSource
{
	using System.ComponentModel;

    public class Duration : INotifyPropertyChanged
    {
        private double _TotalSeconds = 0;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public double TotalSeconds
        {
            get
            {
                return this._TotalSeconds;
            }

            set
            {
                // The doubles are compared exactly, so assigning the same value (for example 12.5
                // over 12.5) raises nothing and bound listeners see only real changes.
                if (this._TotalSeconds != value)
                {
                    this._TotalSeconds = value;
                    this.OnPropertyChanged("TotalSeconds");
                }
            }
        }
    }
}
