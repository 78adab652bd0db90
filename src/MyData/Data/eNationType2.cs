namespace MyData.Data
{
	public enum eNationType2
	{
		KR = 0,
		US,
		GB,
		JP,
		CN,
		TW,
		DE,
		FR,
		CA,
		AU
	}
}
