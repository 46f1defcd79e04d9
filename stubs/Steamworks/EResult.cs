// Stand-in for the Steamworks.NET API: EResult, the outcome of a Steam call.
namespace Steamworks
{
    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultFail,
        k_EResultInvalidParam,
        k_EResultFileNotFound
    }
}
