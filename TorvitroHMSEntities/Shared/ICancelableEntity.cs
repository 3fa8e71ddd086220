namespace Torvitro.HMS.Entities.Shared
{
    /// <summary>An object that can be cancelled giving a cancellation reason.</summary>
    public interface ICancelableEntity
    {
        long? CancellationReasonId { get; set; }
    }
}
