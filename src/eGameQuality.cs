/// <summary>
/// Graphics quality of the device, lowest first (compared with >=).
/// </summary>
public enum eGameQuality
{
    LOW = 0,
    MEDIUM,
    HIGH,
}
