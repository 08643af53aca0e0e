/*
 * Fits two MoveByPolygon paths to the target widget's rectangle at Awake so light effects trace
 * the button edges. Corners are relative to the widget centre. topLeft runs clockwise from the
 * top-left corner, and bottomRight follows the same order from the opposite corner. Each Polygon
 * array needs at least four entries.
 */
using UnityEngine;

namespace UI
{
    public class UIEffect_ButtonLight : MonoBehaviour
    {
        #region UIEffect_ButtonLight Members

        public MoveByPolygon topLeft;
        public MoveByPolygon bottomRight;
        public UIWidget target;

        void Awake()
        {
            // For a 200×60 widget, the corners are (±100, ±30). Height is halved with integer
            // division, so a height of 61 gives 30, while width keeps its fraction.
            float halfWidth = target.width / 2f;
            float halfHeight = target.height / 2;

            topLeft.Polygon[0] = new Vector3(-halfWidth, halfHeight, 0);
            topLeft.Polygon[1] = new Vector3(halfWidth, halfHeight, 0);
            topLeft.Polygon[2] = new Vector3(halfWidth, -halfHeight, 0);
            topLeft.Polygon[3] = new Vector3(-halfWidth, -halfHeight, 0);

            bottomRight.Polygon[0] = new Vector3(halfWidth, -halfHeight, 0);
            bottomRight.Polygon[1] = new Vector3(-halfWidth, -halfHeight, 0);
            bottomRight.Polygon[2] = new Vector3(-halfWidth, halfHeight, 0);
            bottomRight.Polygon[3] = new Vector3(halfWidth, halfHeight, 0);
        }

        #endregion UIEffect_ButtonLight Members
    }
}
