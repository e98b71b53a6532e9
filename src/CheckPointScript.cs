using UnityEngine;

/// <summary>
/// Race checkpoints: isOver tells GameplayScript.CheckStatus that the race has ended, so no
/// warning shows.
/// </summary>
public class CheckPointScript : MonoBehaviour
{
    public static bool isOver;
}
