using UnityEngine;

/// <summary>
/// A rival's state: StartGame clears the AI flags when it respawns an eaten rival.
/// </summary>
public class Enemy : MonoBehaviour
{
    public bool canDestroy, isFromGiant, isAttack, isEscape, isWait, isBonus;
    public float Score;
    public int count;
}
