/*
 * Scenario positions, used as the third part of a scenario chapter's key.
 */
namespace MyData.Data
{
	public enum eScenarioPosition
	{
		Lobby = 0,
		Chapter
	}
}
