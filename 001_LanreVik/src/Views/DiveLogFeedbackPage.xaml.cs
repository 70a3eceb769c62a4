namespace LanreVik.Views;

public partial class DiveLogFeedbackPage : ContentPage
{
    /// <summary>
    /// Feedback on a dive log, opened as a modal page with the log's reference.
    /// </summary>
    public DiveLogFeedbackPage()
    {
        InitializeComponent();
    }
}
