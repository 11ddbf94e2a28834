using UnityEngine;

/// <summary>
/// The rules of a running level: which level it is and the moves left.
/// </summary>
public class LevelLogic : MonoBehaviour
{
    public int CurrLevelId { get; protected set; }
    public int MovesCount { get; set; }
}
