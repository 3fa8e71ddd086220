namespace Torvitro.HMS.Desktop.AdministrationModule.ModuleViews
{
    /// <summary>
    /// What the dictionary host view needs to show one dictionary: the wrapped list view model and
    /// the names of the list, details and commands views.
    /// </summary>
    public interface IDictionaryEntityPresentation
    {
        object WrappedContext { get; }

        string ListViewName { get; }

        string DetailsViewName { get; }

        string CommandsViewName { get; }

        bool IsSavePerElement { get; }
    }
}
