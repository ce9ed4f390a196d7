/*
 * Lets game code show or hide a natively implemented ad view through statically linked functions.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class GoogleAdmobView
{
    [DllImport("__Internal")]
    private static extern void _showAdmob();

    [DllImport("__Internal")]
    private static extern void _hideAdmob();

    public static void showAdmob()
    {
        // The macOS editor has no __Internal library linked, so the native call is skipped there.
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _showAdmob();
        }
    }

    public static void hideAdmob()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _hideAdmob();
        }
    }
}
