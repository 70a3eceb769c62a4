/*
 * Carries the message string returned after adding a premium code.
 */
namespace LanreVik.Models
{
	public class AddPremiumCodeResponse
	{
		public string Message { get; set; }
	}
}
