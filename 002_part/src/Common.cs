/*
 * Keeps game settings and run data in static fields readable from anywhere, and switches the
 * screen between never sleeping and the system's own sleep timeout.
 */
using UnityEngine;

public class Common
{
	public static bool isMusic = true;
	public static bool isVibrat = true;


	
	public static int highScore = 0;
	public static string lastRunTime = "";
	public static string currentUser = "";
	public static bool isRate = false;
	public static int gameMode = 0;
	
	public static bool isMph = true;
	
	public static bool isAutoLock = true;
	public static int runTime = 0;
	
	public static void lockScreen()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public static void unlockScreen()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
}
