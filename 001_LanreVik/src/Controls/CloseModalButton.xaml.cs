namespace LanreVik.Controls;

public partial class CloseModalButton : ContentView
{
    /// <summary>
    /// The light counterpart of CloseModalButtonDark, for pages with a dark background. It binds
    /// to PopModalCommand on the inherited BindingContext.
    /// </summary>
    public CloseModalButton()
    {
        InitializeComponent();
    }
}
