/*
 * Fills a group header row with the given name in upper case.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.AssetManagement.UI {
  public class AssetEditorPackPickerWindowGroup : MonoBehaviour {
    public void Initialize(string groupName) {
      transform.Find<Text>("Name").text = groupName.ToUpper();
    }
  }
}
