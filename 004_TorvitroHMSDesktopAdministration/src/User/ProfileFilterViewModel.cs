/*
 * Holds the search filter for user profiles by writing the query text and selected tags straight
 * into a ProfileFilter model. The list view model then passes that model to the service when
 * loading.
 */
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities.Security;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.AdministrationModule.User
{
	public class ProfileFilterViewModel : ContextAwareViewModel<ProfileFilter>, ISearchFilterViewModel
	{
		[UiAspect]
		public string Query
		{
			get { return Model.Query; }
			set
			{
				// Returning early on an equal value means no change notification is raised when
				// nothing changed.
				if (Model.Query == value) return;

				Model.Query = value;
				OnPropertyChanged("Query");
			}
		}

		public void ResetFilter()
		{
			// Clearing the query through the setter notifies the view.
			Query = string.Empty;
			Tags.ResetFilter();
		}

		private TagsFilterViewModel _tags;

		public TagsFilterViewModel Tags
		{
			// The tags filter is created on first use. Its callback writes the chosen tag ids into
			// Model.TagIds, and it is scoped to the security User type.
			get { return _tags ?? (_tags = new TagsFilterViewModel(Context, t => { Model.TagIds = t; }, typeof(Quirco.Common.Entities.Security.User))); }
		}

		public ProfileFilterViewModel(ViewModelContext viewModelContext) : base(viewModelContext)
		{
			var model = new ProfileFilter();
			UpdateModel(model);
		}
	}
}
