namespace LanreVik.ViewModels
{
	/// <summary>
	/// INotifyPropertyChanged for the view models: SetProperty stores a new value and raises
	/// PropertyChanged for the calling property, OnPropertyChanged raises it by name.
	/// </summary>
	public class PropertyChangeAware : MvvmHelpers.ObservableObject
	{
	}
}
