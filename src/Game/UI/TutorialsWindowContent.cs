using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Body of the tutorials window: a short description and one entry per registered tutorial.
    /// </summary>
    public class TutorialsWindowContent : MonoBehaviour
    {
        public void Initialize()
        {
            transform.Find<Text>("Description").text = S.TutorialsWindowDescription;
            var list = transform.Find("List");
            list.Clear();
            var tutorials = LazyManager<TutorialManager>.Current.GetAll();
            for (var i = 0; i < tutorials.Count; i++)
            {
                Instantiate(R.Game.UI.TutorialsWindow.TutorialsWindowListItem, list).Initialize(tutorials[i]);
            }
        }
    }
}
