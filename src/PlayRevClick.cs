/*
 * Per-button data: PlayReward reads Reward to choose a branch and Id to store.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayRevClick : MonoBehaviour
{
    public bool play,Win,contWin, GlaxyOpen, EatEnemy, Time;
    public int Id;
    public string Reward;
}
