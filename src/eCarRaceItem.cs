/// <summary>
/// The race-item levels a car carries, in groups that take one part's level each (see
/// CarManager.SetRaceItemLevel).
/// </summary>
public enum eCarRaceItem
{
    // Operation part.
    고출력 = 0,
    가속놀이,
    전복방지,
    // Control part.
    핸들링,
    핸들러,
    바디,
    // Tire part.
    충격방지춤,
    클러치,
    연료,
    강인함,
    서스펜션,
}
