/// <summary>
/// The upgradable parts of a car and its class-up. Body and Engine both name the operation part.
/// </summary>
public enum ePartsType
{
    Body = 0,
    Engine = Body,
    Control,
    Tire,
    ClassUp,
}
