/*
 * Fills the details window from an IPackDetails and an optional preview texture: the thumbnail, a
 * title, four info rows built from a prefab, a description and the close button. When a URL is
 * present, clicking the thumbnail opens it.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.AssetManagement.UI
{
    public class PackDetailsWindowContent : MonoBehaviour
    {
        private Transform _infoContainer;

        public void Initialize(PackDetailsWindow window, IPackDetails packDetails, Texture preview)
        {
            var thumb = transform.Find<Panel>("Head/Thumb");
            // Without a preview, the texture and tint are left unchanged and the NoThumb
            // placeholder stays visible.
            if (preview != null)
            {
                thumb.Texture = preview;
                thumb.color = Color.white;
                transform.Find("Head/Thumb/NoThumb").SetActive(false);
            }

            // The thumbnail becomes clickable only when the details provide a URL.
            if (packDetails.Url != null)
            {
                var button = thumb.GetComponent<Button>();
                button.interactable = true;
                button.onClick.AddListener(() => Helper.OpenUrl(packDetails.Url, OpenUrlMode.Auto));
            }

            transform.Find<Text>("Head/Title").text = packDetails.Title.ToUpper();

            // The container must be set before AddInfoItem runs, because every row is parented to
            // it.
            _infoContainer = transform.Find("Head/Info");
            // Rows appear in call order: author, updated date, size, game version.
            AddInfoItem(S.PackDetailsWindowContentAuthor, packDetails.Owner);
            AddInfoItem(S.PackDetailsWindowContentUpdatedDate, packDetails.Updated);
            AddInfoItem(S.PackDetailsWindowContentSize, packDetails.Size);
            AddInfoItem(S.PackDetailsWindowContentGameVersion, packDetails.Build);

            transform.Find<Text>("Body/Description/Container/Label").text = S.PackDetailsWindowDescription.ToUpper();

            // BBCode is converted to rich text, then whitespace lines are removed with argument 1;
            // the browser card passes 0. A null description stays null.
            var description =
                packDetails.Description != null
                    ? StringHelper.RemoveWhitespaceLines(StringHelper.ConvertBBCodesToRichText(
                        packDetails.Description), 1)
                    : null;
            transform.Find<Text>("Body/Description/ScrollView/Viewport/Content/Value").text = description;

            transform.Find<Button>("Head/WindowCloseButton").onClick.AddListener(window.Close);
        }

        /// <summary>
        /// Clones the info-row prefab under the container, shows the label upper-cased and the
        /// value unchanged.
        /// </summary>
        private void AddInfoItem(DisplayString label, string value)
        {
            var instance = Object.Instantiate(R.AssetManagement.PackDetailsWindowInfoItem, _infoContainer).transform;
            instance.Find<Text>("Label").text = label.ToUpper();
            instance.Find<Text>("Value").text = value;
        }
    }
}
