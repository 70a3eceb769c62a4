/*
 * Four kinds of map pin, numbered from Spot as 0 to DiveDoctor as 3.
 */
namespace LanreVik.Views;

public enum PinKind
{
    Spot,
    Shop,
    DiveCenter,
    DiveDoctor
}
