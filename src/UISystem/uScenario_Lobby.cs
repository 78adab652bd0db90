namespace UISystem
{
    /// <summary>
    /// The lobby's story scenes (chapter progress and level-up scenarios).
    /// </summary>
    public class uScenario_Lobby : uScenario
    {
        public override eSubUI GetUIType()
        {
            return eSubUI.SU_SCENARIO_LOBBY;
        }
    }
}
