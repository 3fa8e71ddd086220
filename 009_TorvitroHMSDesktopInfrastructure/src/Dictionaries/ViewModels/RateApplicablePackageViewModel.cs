/*
 * Wraps the link between a rate and a package for editing. The package view model is resolved from
 * the shared dictionaries on first read and then cached in _package. The setter keeps _package,
 * Model.Package and Model.PackageId in step.
 */
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RateApplicablePackageViewModel : DictionariesAwareViewModel<RateApplicablePackage>, IHasDisplayName
    {
        public RateApplicablePackageViewModel(RateApplicablePackage model, DictionaryRegistry dictionaryRegistry) : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }

        public long RateId
        {
            get { return Model.RateId; }
            set
            {
                Model.RateId = value;
                OnPropertyChanged(()=>RateId);
            }
        }
        private PackageViewModel _package;

        public PackageViewModel Package
        {
            get
            {
                // A PackageId of 0 or less counts as "no package" and is not looked up, so Package
                // stays null.
                if (_package == null && Model.PackageId > 0)
                    _package = Dictionaries.Package.Get(Model.PackageId);
                return _package;
            }
            set
            {
                // Compares entity references rather than ids. Null always passes, which clears the
                // package and sets PackageId to 0.
                if (value == null || Model.Package != value.Model)
                {
                    _package = value;
                    Model.Package = value == null ? null : value.Model;
                    Model.PackageId = value == null ? 0 : value.Model.Id;
                    OnPropertyChanged(() => Package);
                }
            }
        }

        public string DisplayName
        {
            // Depends on Package resolving; while no package is set, Package is null and this
            // dereference throws.
            get { return Package.DisplayName; }
        }
    }
}
