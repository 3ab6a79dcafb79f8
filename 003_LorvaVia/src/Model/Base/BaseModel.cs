using System.ComponentModel;

namespace LorvaVia.Model.Base
{
    /// <summary>
    /// Base of the bindable models: change notification and the enabled flag of a row.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsEnabled { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
