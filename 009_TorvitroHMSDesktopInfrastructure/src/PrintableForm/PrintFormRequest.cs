namespace Torvitro.HMS.Desktop.Infrastructure.PrintableForm
{
    /// <summary>
    /// Сущность, для которой печатается форма
    /// </summary>
    public class PrintFormRequest
    {
        public string EntityTypeFullName { get; set; }

        /// <summary>
        /// Null for an entity not saved yet.
        /// </summary>
        public string Id { get; set; }

        public string Session { get; set; }
    }
}
