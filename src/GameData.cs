/*
 * A static multiplier, defaulting to 1, that keeps its value across scene loads.
 */
using UnityEngine;

public static class GameData
{
    public static int bossHpMultiplier = 1; 
}
