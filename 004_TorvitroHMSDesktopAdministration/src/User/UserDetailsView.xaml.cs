/*
 * Code-behind for the user details card, which only loads its markup when constructed.
 */
using System.Diagnostics.CodeAnalysis;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.User
{
	[ExcludeFromCodeCoverage]
	public partial class UserDetailsView : CardUserControl
	{
		public UserDetailsView()
		{
			InitializeComponent();
		}
	}
}
