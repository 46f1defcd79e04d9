using UnityEngine;
using UnityEngine.UI;
using QuateRel.Utils;

namespace QuateRel.UI
{
    /// <summary>
    /// A UI graphic component that does not actually draw any graphical elements. This class serves as a base for
    /// custom UI components that need to perform specific tasks without rendering anything on the screen.
    /// </summary>
    [HideFromR]
    [RequireComponent(typeof(CanvasRenderer))]
    public class NonDrawingGraphic : Graphic
    {
        /// <summary>
        /// Turning both dirty calls into no-ops means changes to color or material never trigger a
        /// rebuild; the graphic exists only for raycasting.
        /// </summary>
        public override void SetMaterialDirty()
        {
            // no-op
        }

        public override void SetVerticesDirty()
        {
            // no-op
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // An empty mesh still lets the graphic receive raycasts.
            vh.Clear();
        }
    }
}
