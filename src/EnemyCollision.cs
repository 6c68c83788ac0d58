using UnityEngine;

/// <summary>
/// Sits on a rival's body; isSplit is cleared when the rival respawns.
/// </summary>
public class EnemyCollision : MonoBehaviour
{
    public bool isSplit;
}
