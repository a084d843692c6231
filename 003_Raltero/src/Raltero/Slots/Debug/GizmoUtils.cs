using UnityEngine;


namespace Raltero.Slots.Debug {
    public class GizmoUtils {
        static Texture2D background;

        public static void drawString(string text, Vector3 worldPos, Color? color = null) {
            #if UNITY_EDITOR
            UnityEditor.Handles.BeginGUI();

            var restoreColor = GUI.color;

            if (color.HasValue) GUI.color = color.Value;

            UnityEditor.Handles.Label(worldPos, text);

            GUI.color = restoreColor;
            
            UnityEditor.Handles.EndGUI();
            #endif
        }

        public static void drawRect(float x, float y, float width, float height) {
            drawRect(new Rect(x,y,width,height));
        }

        public static void drawRect(Rect worldRect) {
            Gizmos.DrawLine(new Vector3(worldRect.xMin, worldRect.yMax, 0), new Vector3(worldRect.xMin, worldRect.yMin, 0));
            Gizmos.DrawLine(new Vector3(worldRect.xMax, worldRect.yMax, 0), new Vector3(worldRect.xMax, worldRect.yMin));
            Gizmos.DrawLine(new Vector3(worldRect.xMin, worldRect.yMax, 0), new Vector3(worldRect.xMax, worldRect.yMax, 0));
            Gizmos.DrawLine(new Vector3(worldRect.xMin, worldRect.yMin, 0), new Vector3(worldRect.xMax, worldRect.yMin, 0));
        }
    }
}
