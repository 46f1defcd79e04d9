/*
 * Reports upload progress while a POST form is sent.
 */
using UnityEngine.Networking;

namespace QuateRel.Networking
{
    public class PostRequest : RequestBase
    {
        protected override float GetProgress(UnityWebRequest request) => request.uploadProgress;
    }
}
