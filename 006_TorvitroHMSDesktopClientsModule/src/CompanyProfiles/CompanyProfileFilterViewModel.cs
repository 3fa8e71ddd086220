/*
 * Holds the search criteria for the company profile list as a CompanyProfileFilter model, created
 * empty at construction. The boolean role flags, the query text and the archive switch map
 * directly to model fields, each with change notification. Tag selection is delegated to a lazily
 * created TagsFilterViewModel, which reports its chosen ids back into the model. ResetFilter
 * returns every criterion to its default through the public setters, so bound controls update as
 * well.
 */
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles
{
    public sealed class CompanyProfileFilterViewModel : ContextAwareViewModel<CompanyProfileFilter>, ISearchFilterViewModel
    {
        /// <summary>
        /// Backing field for the lazily created tags filter; it stays null until Tags is first
        /// read.
        /// </summary>
        private TagsFilterViewModel _tags;

        public CompanyProfileFilterViewModel(ViewModelContext viewModelContext)
            : base(viewModelContext)
        {
            UpdateModel(new CompanyProfileFilter());
        }

        public TagsFilterViewModel Tags
        {
            get
            {
                // The callback writes the tag selection into Model.TagIds, so the filter model
                // receives tag changes without polling the child. The child is scoped to the
                // CompanyProfile entity type.
                return _tags ?? (_tags = new TagsFilterViewModel(Context, t =>Model.TagIds = t, typeof(CompanyProfile)));
            }
        }

        public bool IsSeller
        {
            get { return Model.IsSeller; }
            set
            {
                if (Model.IsSeller == value) return;
                Model.IsSeller = value;
                OnPropertyChanged("IsSeller");
            }
        }

        public bool IsPayer
        {
            get { return Model.IsPayer; }
            set
            {
                if (Model.IsPayer == value) return;
                Model.IsPayer = value;
                OnPropertyChanged("IsPayer");
            }
        }

        public bool IsAgent
        {
            get { return Model.IsAgent; }
            set
            {
                if (Model.IsAgent == value) return;
                Model.IsAgent = value;
                OnPropertyChanged("IsAgent");
            }
        }

        public string Query
        {
            get { return Model.Query; }
            set
            {
                if(Model.Query == value) return;
                Model.Query = value;
                OnPropertyChanged("Query");
            }
        }

        public bool ShowArchive
        {
            get { return Model.ShowArchive; }
            set
            {
                if (Model.ShowArchive == value) return;
                Model.ShowArchive = value;
                OnPropertyChanged("ShowArchive");
            }
        }

        public void ResetFilter()
        {
            // The values are assigned through the properties rather than directly to the model, so
            // that each change raises its notification.
            ShowArchive = false;
            Query = string.Empty;
            // The chained assignment evaluates right to left: IsSeller is cleared first, then
            // IsPayer, then IsAgent, each through its own setter.
            IsAgent = IsPayer = IsSeller = false;
            Tags.ResetFilter();
        }
    }
}
