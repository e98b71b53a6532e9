/*
 * Holds static flags shared across scenes, split between two separate classes.
 */
using UnityEngine;
public class GameConstant : MonoBehaviour
{
    public static bool soomlaInit = false;
}
public static class GameConstants
{
    public static bool animalPicked;
    public static bool soomlaInit;
    public static int enviormentNo = 1;
}
