/*
 * Shows a message as a long or short alert.
 */
namespace LanreVik.Services;

public interface IToastService
{
    void LongAlert(string message);
    void ShortAlert(string message);
}
