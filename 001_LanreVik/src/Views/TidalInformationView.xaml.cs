namespace LanreVik.Views;

public partial class TidalInformationView : ContentView
{
    /// <summary>
    /// Lists the tides of the inherited BindingContext (Tides, ExtraTideInfo): the spot page's
    /// and the tide planner's view models both have them.
    /// </summary>
    public TidalInformationView()
    {
        InitializeComponent();
    }
}
