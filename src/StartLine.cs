using UnityEngine;

/// <summary>
/// The starting grid of a track: one slot transform per grid line, line 0 nearest the start line.
/// Cars are parented to their slot and placed at its origin, facing its forward.
/// </summary>
public class StartLine : MonoBehaviour
{
    [SerializeField] private Transform[] lines_ = new Transform[0];

    public Transform GetLine(int _line)
    {
        if (_line < 0 || _line >= lines_.Length)
        {
            Debug.LogWarning("StartLine :: no line " + _line);
            return null;
        }
        return lines_[_line];
    }
}
