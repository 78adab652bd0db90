/*
 * Language kinds KR 0 and EN 1, separate from SystemLanguage values.
 */
namespace MyData.Data
{
	public enum eLanguageType
	{
		KR = 0,
		EN
	}
}
