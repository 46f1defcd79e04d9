/*
 * Reports download progress while a GET request runs.
 */
using UnityEngine.Networking;

namespace QuateRel.Networking
{
    public class GetRequest : RequestBase
    {
        protected override float GetProgress(UnityWebRequest request) => request.downloadProgress;
    }
}
