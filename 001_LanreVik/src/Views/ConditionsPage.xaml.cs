namespace LanreVik.Views;

public partial class ConditionsPage : ContentPage
{
    /// <summary>
    /// All conditions of a spot, one below the other, from the spot's details as the spot page hands them over.
    /// </summary>
    public ConditionsPage()
    {
        InitializeComponent();
    }
}
