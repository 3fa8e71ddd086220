/*
 * Code-behind for a Prism view, placed first by its sort hint, that receives its view model by
 * constructor and exposes it as typed DataContext.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

using Prism.Regions;

namespace Torvitro.HMS.Desktop.Infrastructure.User;

[ViewSortHint("000")]
[ExcludeFromCodeCoverage]
public partial class UserContextView
{
    public UserContextView(UserContextViewModel dataContext)
    {
        this.InitializeComponent();

        this.DataContext = dataContext;
    }

    public new UserContextViewModel DataContext
    {
        // Throws InvalidCastException if the base DataContext holds another type; null passes
        // through as null.
        get => (UserContextViewModel)base.DataContext;
        set => base.DataContext = value;
    }
}
