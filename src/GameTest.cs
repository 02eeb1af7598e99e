/*
 * Static globals shared across scenes: test strings, positions and a speed passed between
 * components, and a test-mode flag that starts on.
 */
using UnityEngine;

public static class GameTest
{
    public static string Test0;
    public static string Test1;
    public static string Test2;
    public static string Test3;
    public static string TimeRound;
    //전달용
    public static Vector3 CenterPos = new Vector3();
    public static Vector2 TouchPos = new Vector2();
    public static float FinalMoveSpeed = 0.0f;
    
    public static bool IsTestMode = true;
    
    
}
