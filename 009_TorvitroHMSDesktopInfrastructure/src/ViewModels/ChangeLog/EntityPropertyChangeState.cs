namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels.ChangeLog
{
    /// <summary>
    /// Как изменилось свойство сущности между двумя её состояниями
    /// </summary>
    public enum EntityPropertyChangeState
    {
        Unchanged,
        Added,
        Removed,
        Changed
    }
}
