/*
 * Defines a public two-member enum choosing between Default and Reference.
 */
namespace GameStateManagement
{
	public enum GDMTTYPE
	{
		Default,
		Reference
	}
}
