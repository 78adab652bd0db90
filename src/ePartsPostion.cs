/// <summary>
/// The material slots of a part step, from 1; the last is the jump part.
/// </summary>
public enum ePartsPostion
{
    Parts1 = 1,
    Parts2,
    Parts3,
    JumpParts,
}
