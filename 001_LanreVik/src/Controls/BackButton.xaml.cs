namespace LanreVik.Controls;

public partial class BackButton : ContentView
{
    /// <summary>
    /// The button binds to BackCommand on the inherited BindingContext, so the hosting page's
    /// view model must supply that command.
    /// </summary>
    public BackButton()
    {
        InitializeComponent();
    }
}
