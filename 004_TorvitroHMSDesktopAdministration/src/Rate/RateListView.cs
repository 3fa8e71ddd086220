using System.Diagnostics.CodeAnalysis;
using Torvitro.HMS.Desktop.AdministrationModule.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate
{
    /// <summary>
    /// The rate list: the plain dictionary list, registered and navigated to under its own name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class RateListView : DictionaryListView
    {
    }
}
