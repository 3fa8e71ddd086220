namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Shared
{
    /// <summary>
    /// A tag with its group's code, for printed documents.
    /// </summary>
    public class PrintableTagDto
    {
        public string GroupCode { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }
    }
}
