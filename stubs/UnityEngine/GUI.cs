// Stand-in for Unity's immediate-mode GUI: every call of the frame's OnGUI is recorded for the
// example's screen command, and a tap is handed to the first button whose rect holds it.
using System;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState();

        /// <summary>A style named by a string is that style of the current skin.</summary>
        public static implicit operator GUIStyle(string styleName)
        {
            GUIStyle[] styles = GUI.skin != null ? GUI.skin.customStyles : null;
            if (styles != null) foreach (GUIStyle s in styles) if (s.name == styleName) return s;
            return new GUIStyle { name = styleName };
        }

        internal string Describe() => $"style={name} bg={(normal.background != null ? normal.background.name : "-")}";
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
    }

    public static class GUI
    {
        public static GUISkin skin;

        public static void DrawTexture(Rect position, Texture image) => Engine.Draw($"texture {position} {(image != null ? image.name : "-")}");

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.Draw($"button {position} {style.Describe()} \"{text}\"");
            return Engine.TakeClick(position);
        }
        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            Engine.Draw($"button {position} {style.Describe()} texture={(image != null ? image.name : "-")} size={(image != null ? image.width + "x" + image.height : "-")}");
            return Engine.TakeClick(position);
        }

        public static void Label(Rect position, string text, GUIStyle style) => Engine.Draw($"label {position} \"{text}\"");

        public static string TextField(Rect position, string text, GUIStyle style) => TextField(position, text, int.MaxValue, style);
        /// <summary>A tap inside gives the field focus; typed text replaces the focused field's text, cut to maxLength.</summary>
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            if (Engine.click is Vector2 tap && position.Contains(tap)) Engine.focus = position;
            if (Engine.typed != null && Engine.focus is Rect focused && focused.Equals(position))
            {
                text = Engine.typed.Length > maxLength ? Engine.typed.Substring(0, maxLength) : Engine.typed;
                Engine.typed = null;
            }
            Engine.Draw($"field {position} \"{text}\"");
            return text;
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => Engine.Draw($"rotate {angle:0.#} around {pivotPoint.x:0.#},{pivotPoint.y:0.#}");
    }
}
