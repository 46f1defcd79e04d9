namespace QuateRel.Tools.Remover
{
    public interface IRemoverTarget
    {
    }
}
