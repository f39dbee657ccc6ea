using UnityEngine;

/// <summary>
/// Holds the player's menu choices as statics so the level scene can read them after a scene load
/// without a shared object.
/// </summary>
public class GlobalValue : MonoBehaviour
{
    public enum GameDiffculty
    {
        easy,
        medium,
        hard,
        error
    }
    public enum GameMode
    {
        classic,
        advance
    }

	// value to get selected game difficulty and mode
    public static GameDiffculty gameDiffculty;
    public static GameMode gameMode;

	// Level count for menu and Level Scene playing
    public static int currentLevelCount;
    public static bool isReStart;
	/// <summary>
	/// -1 for each level count until a value is assigned.
	/// </summary>
	public static int levelCountofEasy  = -1;
	public static int levelCountofMedium = -1;
	public static int levelCountofHard = -1;
}
