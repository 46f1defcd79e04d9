namespace QuateRel.Tools.Remover
{
    /// <summary>
    /// Marks components the object remover tool can pick with its raycast (buildings, rail
    /// signals). What removing them means is decided by the remover handlers, so the marker
    /// itself declares no members.
    /// </summary>
    public interface IRemoverTarget
    {
    }
}
