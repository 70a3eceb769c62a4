namespace LanreVik.Models
{
	/// <summary>
	/// The numbers are those of a suitability's Difficulty; zero is not given.
	/// </summary>
	public enum SuitabilityDifficulty
	{
		Undefined = 0,
		Beginner = 1,
		Intermediate = 2,
		Advanced = 3,
		Technical = 4
	}
}
