/*
 * Lists three spawn cargo fail codes, starting with EmptyTargetStation at 0.
 */
namespace QuateRel
{
    public enum SpawnCargoFailCode
    {
        EmptyTargetStation,
        TargetIsSame,
        TargetIsCloseToSource,
    }
}
