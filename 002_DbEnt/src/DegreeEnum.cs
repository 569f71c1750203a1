/*
 * Three proficiency levels numbered 1 to 3, with no member at 0.
 */
namespace DbEnt
{
	public enum DegreeEnum
	{
		common = 1,
		skilled = 2,
		perfect = 3,
	}
}
