/*
 * Builds the publish checklist for a pack: it adds one row each for preview, title, description
 * and tags, then passes the combined result to the footer. It also fills the legal text, makes the
 * legal block open the workshop agreement page, and wires the close button to TryClose so closing
 * is ignored during an upload.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.AssetManagement.UI
{
    public class PublishPackWindowContent : MonoBehaviour
    {
        private Transform _checksRoot;
        private PublishPackCheckContext _context;

        public void Initialize(PublishPackWindow window, byte[] previewData)
        {
            var pack = window.Pack;

            _checksRoot = transform.Find("Body/Checks");

            _context = new PublishPackCheckContext(pack, previewData);
            // The non-short-circuit & runs every check, so all four rows are created even after a
            // failure. For example, if the preview fails, the title, description and tags rows
            // still appear and canPublish is false.
            var canPublish = Check<PreviewCheck>() & Check<TitleCheck>() & Check<DescriptionCheck>() &
                             Check<TagsCheck>();

            transform.Find<Text>("Body/Legal/Text").text = S.PublishPackWindowLegal1;
            transform.Find<Text>("Body/Legal/Link").text = S.PublishPackWindowLegal2;
            transform.Find<Button>("Body/Legal").onClick.AddListener(() =>
                Helper.OpenUrl("https://steamcommunity.com/sharedfiles/workshoplegalagreement", OpenUrlMode.Auto));

            transform.Find<PublishPackWindowContentFooter>("Footer").Initialize(window, canPublish);

            transform.Find<Button>("WindowCloseButton").onClick.AddListener(() => window.TryClose());

            transform.Find<Text>("Body/Text").text = S.PublishPackChecklistWindowTitle;
        }

        private bool Check<T>() where T : PublishPackCheck
        {
            // Clones the row prefab under Body/Checks, adds the check component T to it, and runs
            // the check against the shared context.
            var check = (PublishPackCheck)Instantiate(R.AssetManagement.PublishPackCheck, _checksRoot).gameObject
                .AddComponent<T>();
            return check.Check(_context);
        }
    }
}
