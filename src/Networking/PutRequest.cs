/*
 * Reports upload progress while a JSON PUT body is sent.
 */
using UnityEngine.Networking;

namespace QuateRel.Networking
{
    public class PutRequest : RequestBase
    {
        protected override float GetProgress(UnityWebRequest request) => request.uploadProgress;
    }
}
