namespace UISystem
{
    /// <summary>
    /// The story scene played over the chapter select popup.
    /// </summary>
    public class uScenario_Chapter : uScenario
    {
        public override eSubUI GetUIType()
        {
            return eSubUI.SU_SCENARIO_CHAPTER;
        }
    }
}
