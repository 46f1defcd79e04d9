/*
 * The paint tool's frame. On initialize it takes the manager's UI layer and creates the content
 * prefab. On show it opens a palette editor window at the bottom right, bound to the manager's
 * editor. That window gets a raycaster that returns the palette UV under the mouse. Every update
 * tells the content how much height is left above the window, and closing the frame also closes
 * the window.
 */
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.AssetEditing
{
    public class AssetPaintToolUI : Frame
    {
        /// <summary>
        /// Fixed buffer for the non-allocating raycast; any hits beyond 4 are dropped.
        /// </summary>
        private readonly RaycastHit[] _hits = new RaycastHit[4];

        private AssetPaintToolUIContent _content;
        private PaletteEditorWindow _paletteEditorWindow;

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            UILayer = AssetPaintToolManager.UILayer;

            _content = Object.Instantiate(R.AssetEditing.AssetPaintToolUI.AssetPaintToolUIContent, transform);
            _content.Initialize();
        }

        protected internal override void OnClose()
        {
            _paletteEditorWindow.Close();

            base.OnClose();
        }

        protected override void OnShow()
        {
            base.OnShow();

            ShowPaletteEditorWindow();
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            // Adds 30 units of spacing above the palette window before asking how much screen
            // height remains.
            int availableHeight = UIManager.GetAvailableScreenHeight((int)_paletteEditorWindow.RectTransform.rect.height + 30);
            _content.SetAvailableHeightAbovePaletteEditorWindow(availableHeight);
        }

        private Vector2? Raycast()
        {
            Ray ray = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);
            // Casts at most 200 units, against only the layers in mask 1280.
            int hitsCount = Physics.RaycastNonAlloc(ray, _hits, 200f, 1280);
            if (hitsCount == 0)
            {
                return null;
            }

            Shader shader = R.Shaders.PaletteShader;

            var closestDistance = float.PositiveInfinity;
            Vector2? result = null;

            // Никогда не выделяйте мусор внутри Update.
            using (PooledList<MeshRenderer> meshRenderers = PooledList<MeshRenderer>.Take())
            {
                for (var i = 0; i < hitsCount; i++)
                {
                    RaycastHit hit = _hits[i];

                    hit.collider.GetComponentsInChildren(meshRenderers);
                    foreach (MeshRenderer meshRenderer in meshRenderers)
                    {
                        // Only renderers using the palette shader can return a palette UV.
                        if (meshRenderer.sharedMaterial.shader != shader)
                        {
                            continue;
                        }

                        Bounds bounds = meshRenderer.bounds;

                        // No point on the mesh is closer than the closest point of its bounds, so
                        // if that point is already farther than the best hit, this mesh cannot
                        // win.
                        if (Vector3.Distance(ray.origin, bounds.ClosestPoint(ray.origin)) > closestDistance)
                        {
                            continue;
                        }

                        // The exact per-triangle test supplies both the hit point and its UV.
                        if (!MeshRaycaster.Raycast(
                                meshRenderer.GetComponent<MeshFilter>(),
                                ray,
                                out Vector3 hitPoint,
                                out Vector2 uv,
                                false))
                        {
                            continue;
                        }

                        float distance = Vector3.Distance(ray.origin, hitPoint);
                        // Keeps the nearest hit over all renderers of all colliders, so the result
                        // is the UV of the front-most palette surface.
                        if (distance < closestDistance)
                        {
                            closestDistance = distance;
                            result = uv;
                        }
                    }
                }
            }

            return result;
        }

        private void ShowPaletteEditorWindow()
        {
            PaletteEditor editor = AssetPaintToolManager.Current.Editor;

            PaletteEditorWindow paletteEditorWindow = Frame<PaletteEditorWindow>.Create(
                Anchoring.BottomRight, new Vector2(10f, 10f));

            paletteEditorWindow.Show();
            paletteEditorWindow.Setup(editor, null);
            paletteEditorWindow.SelectMeshPartUnderCursor();
            // The window calls this delegate to find the palette slot under the cursor.
            paletteEditorWindow.UVRaycaster = Raycast;
            paletteEditorWindow.UILayer = UILayer;
            _paletteEditorWindow = paletteEditorWindow;
        }
    }
}
