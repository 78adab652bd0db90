/// <summary>
/// The game's centre-on-child for paged lists (the chapter pages): it centres on the child nearest
/// the view when a drag ends, or on the one CenterOn is given, and reports it through onCenter.
/// </summary>
public class MyUICenterOnChild : UICenterOnChild
{
}
