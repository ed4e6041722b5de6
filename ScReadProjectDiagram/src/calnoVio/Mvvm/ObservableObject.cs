using System.ComponentModel;

namespace calnoVio.Mvvm
{
	/// <summary>Base of the view models: raises PropertyChanged for a property name.</summary>
	public class ObservableObject : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
