/// <summary>
/// The button pair of a Yes/No message box.
/// </summary>
public enum eCautionButtonType
{
    YES_NO = 0,
    CONFIRM_CANCLE,
}
