using System.ComponentModel;

namespace FensaNix.Model
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged for the property name it is given.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
