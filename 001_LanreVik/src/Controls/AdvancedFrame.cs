namespace LanreVik.Controls;

/// <summary>
/// Subclass only so the Android renderer registered in MauiProgram can draw this type without
/// affecting every Frame.
/// </summary>
public class AdvancedFrame : Frame
{
}
