/*
 * Sets up one effect row: the row background, the icon glyph and the message text all take the
 * same color passed in.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleWear {
    public class VehicleWearPopupEffect : PrefabView {
        [UsedImplicitly]
        public void Initialize(FontIcon icon, string message, Color color) {
            SetColor("", color);
            SetText("Icon", icon, color);
            SetText("Text", message, color);
        }
    }
}
