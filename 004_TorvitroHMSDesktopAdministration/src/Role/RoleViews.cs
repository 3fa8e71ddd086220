using System.Diagnostics.CodeAnalysis;
using Torvitro.HMS.Desktop.AdministrationModule.Dictionaries;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Role
{
    // The role list (the plain dictionary list) and the role card, registered and navigated to
    // under their own names.

    [ExcludeFromCodeCoverage]
    public class RoleListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class RoleDetailsView : CardUserControl
    {
    }
}
