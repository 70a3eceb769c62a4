namespace LanreVik.Controls;

/// <summary>
/// Holds a picture that can be zoomed by pinching (1 to 4 times) and moved by panning while
/// zoomed. A double tap goes back to the whole picture.
/// </summary>
public class PanPinchContainer : ContentView
{
    private const double MinScale = 1;
    private const double MaxScale = 4;

    private double startScale = 1;
    private double startX;
    private double startY;

    public PanPinchContainer()
    {
        var pinch = new PinchGestureRecognizer();
        pinch.PinchUpdated += OnPinchUpdated;
        GestureRecognizers.Add(pinch);

        var pan = new PanGestureRecognizer();
        pan.PanUpdated += OnPanUpdated;
        GestureRecognizers.Add(pan);

        var doubleTap = new TapGestureRecognizer { NumberOfTapsRequired = 2 };
        doubleTap.Tapped += (s, e) => Reset();
        GestureRecognizers.Add(doubleTap);
    }

    private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
    {
        if (Content == null)
        {
            return;
        }

        switch (e.Status)
        {
            case GestureStatus.Started:
                startScale = Content.Scale;
                Content.AnchorX = e.ScaleOrigin.X;
                Content.AnchorY = e.ScaleOrigin.Y;
                break;
            case GestureStatus.Running:
                startScale = Math.Clamp(startScale * e.Scale, MinScale, MaxScale);
                Content.Scale = startScale;
                break;
            case GestureStatus.Completed:
                if (Content.Scale <= MinScale)
                {
                    Reset();
                }
                break;
        }
    }

    private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
    {
        // Moving only makes sense while zoomed in.
        if (Content == null || Content.Scale <= MinScale)
        {
            return;
        }

        switch (e.StatusType)
        {
            case GestureStatus.Started:
                startX = Content.TranslationX;
                startY = Content.TranslationY;
                break;
            case GestureStatus.Running:
                // The picture may move at most as far as it sticks out beyond the container.
                var maxX = Width * (Content.Scale - 1) / 2;
                var maxY = Height * (Content.Scale - 1) / 2;
                Content.TranslationX = Math.Clamp(startX + e.TotalX, -maxX, maxX);
                Content.TranslationY = Math.Clamp(startY + e.TotalY, -maxY, maxY);
                break;
        }
    }

    private void Reset()
    {
        if (Content == null)
        {
            return;
        }

        Content.Scale = MinScale;
        Content.TranslationX = 0;
        Content.TranslationY = 0;
    }
}
