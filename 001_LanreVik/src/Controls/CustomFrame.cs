/*
 * A Frame subclass whose empty constructor only calls the base Frame constructor.
 */
namespace LanreVik.Controls;

public class CustomFrame : Frame
{
    public CustomFrame() : base()
    {
            
    }
}
