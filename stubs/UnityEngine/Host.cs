// Stand-in for Unity's static services: Time, Input, Screen, Application, Debug and their enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, Menu, Home, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
        /// <summary>1 while a touch is held or in the frame of a tap.</summary>
        public static int touchCount => Engine.touchHeld || Engine.click != null ? 1 : 0;
        /// <summary>
        /// Reports a fixed reading built from Engine.tilt, with y always 0 and z always -1, whereas
        /// Unity reads the device accelerometer.
        /// </summary>
        public static Vector3 acceleration => new Vector3(Engine.tilt, 0, -1);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 640, height = 960;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>
        /// The platform is fixed to iPhone here, whereas Unity reports the platform that is
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
        public static string persistentDataPath = ".";
        public static int targetFrameRate;
        public static int loadedLevel;

        public static void OpenURL(string url) => Engine.Print("url opened: " + url);
        public static void Quit()
        {
            Engine.Print("quit");
            Engine.quitRequested = true;
        }
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var operation = new AsyncOperation { level = Engine.LevelIndex(name) };
            Engine.loading = operation;
            return operation;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);
        public static void LogWarning(object message) => Engine.Print("warning: " + message);
        public static void LogError(object message) => Engine.Print("error: " + message);
    }
}
