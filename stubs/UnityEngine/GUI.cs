// Stand-in for Unity 4's immediate-mode GUI and gizmos: state only, nothing is drawn. A button reports
// a click when the host has tapped inside its rectangle. Written for this project; not Unity's code.
namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyle { }
    public class GUISkin : Object { }

    public static class GUI
    {
        static Vector2? click;

        public static GUISkin skin { get; set; }
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static int depth { get; set; }
        public static bool enabled { get; set; } = true;

        public static bool Button(Rect position, string text)
        {
            if (!enabled || !click.HasValue) return false;
            Vector2 p = click.Value;
            if (p.x < position.x || p.y < position.y || p.x > position.x + position.width || p.y > position.y + position.height) return false;
            click = null;
            return true;
        }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }

        internal static void Click(Vector2 point) { click = point; }
        internal static void EndFrame() { click = null; }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// Both pivot calls do nothing here. In Unity they change GUI.matrix, which moves where
        /// later controls are drawn and where Button takes a tap.
        /// </summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
