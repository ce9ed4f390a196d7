/*
 * Opens a native high-score view and submits scores through statically linked functions, passing
 * the saved score file's path when it exists under the persistent data folder.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using System.IO;

public class HighScoreView
{

    [DllImport("__Internal")]
    private static extern void _showHighScoreView(string scoreFilePath);

    public static void showHighScore()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            string path   =   Application.persistentDataPath;
            string name   =   "moto.xml";
            // The path is handed over only if the file exists; otherwise the native view gets null
            // instead of a path to a missing file.
            if (System.IO.File.Exists(path + "/" + name))
            {
               _showHighScoreView(path + "/" + name);       
            }
            else
            {
               _showHighScoreView(null);       
            }
        }
    }

    [DllImport("__Internal")]
    private static extern void _submitGameScore(float scoreValue);

    public static void submitGameScore(float fsocre)
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _submitGameScore(fsocre);
        }
    }
}
