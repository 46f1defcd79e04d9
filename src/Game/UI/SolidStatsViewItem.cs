/*
 * Holds the two text slots of one stats row prefab.
 */
namespace QuateRel.Game.UI
{
    public class SolidStatsViewItem 
        : UnityEngine.MonoBehaviour
    {
        public UnityEngine.UI.Text NameTextElement;
        public UnityEngine.UI.Text ValueTextElement;
    }
}
