/*
 * Gives view models an optional Name and a helper that raises PropertyChanged for several
 * properties at once.
 */
using System.ComponentModel;

namespace zalneTec.App
{
    /// <summary>
    /// Base of the view models: a name and property-change notification.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public ViewModelBase()
        {
        }

        public ViewModelBase(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises one event per name, in the given order; with no subscriber nothing happens.
        /// </summary>
        protected void OnPropertiesChanged(params string[] propertyNames)
        {
            foreach (var propertyName in propertyNames)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
