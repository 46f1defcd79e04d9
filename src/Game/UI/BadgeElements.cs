/*
 * Pairs an icon Text and a label Text for one badge.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI
{
    public struct BadgeElements
    {
        public Text Icon;
        public Text Text;
    }
}
