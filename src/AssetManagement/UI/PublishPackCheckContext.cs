/*
 * Holds the local pack and its raw preview bytes, which every publish check reads. Both are set
 * once in the constructor.
 */
namespace QuateRel.AssetManagement.UI
{
    public class PublishPackCheckContext
    {
        public PublishPackCheckContext(LocalPack pack, byte[] previewData)
        {
            Pack = pack;
            PreviewData = previewData;
        }

        public LocalPack Pack { get; private set; }

        public byte[] PreviewData { get; private set; }
    }
}
