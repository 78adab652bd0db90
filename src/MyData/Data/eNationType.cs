namespace MyData.Data
{
	public enum eNationType
	{
		KOR = 0,
		USA,
		GBR,
		JPN,
		CHN,
		TWN,
		DEU,
		FRA,
		CAN,
		AUS
	}
}
