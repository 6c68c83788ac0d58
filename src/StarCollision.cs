using UnityEngine;

/// <summary>
/// Sits on the player's body; isSplit is cleared when the player revives.
/// </summary>
public class StarCollision : MonoBehaviour
{
    public bool isSplit;
}
