/*
 * Campaign mode kinds: Campaign is 0 and Limit is 1.
 */
namespace MyData.Data
{
	public enum eCampaignModeType
	{
		Campaign = 0,
		Limit
	}
}
