namespace UISystem
{
	/// <summary>
	/// Title screen, the default target of Btn_OpenMainUI; its buttons come from its prefab.
	/// </summary>
	public class uTitle : MainUIBase
	{
		public override eMainUI GetUIType()
		{
			return eMainUI.MU_TITLE;
		}
	}
}
