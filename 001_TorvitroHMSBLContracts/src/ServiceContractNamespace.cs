namespace Torvitro.HMS.BL.Contracts
{
    /// <summary>
    /// The XML namespace shared by the service contracts that name it; their task-based twins in
    /// Async/ use the same one.
    /// </summary>
    public static class ServiceContractNamespace
    {
        public const string Value = "http://services.example";
    }
}
