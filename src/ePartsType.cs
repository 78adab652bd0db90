/// <summary>
/// The upgradable parts of a car and its class-up. Body is the operation part.
/// </summary>
public enum ePartsType
{
    Body = 0,
    Control,
    Tire,
    ClassUp,
}
