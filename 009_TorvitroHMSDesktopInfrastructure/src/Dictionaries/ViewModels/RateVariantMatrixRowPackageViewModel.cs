/*
 * Wraps the link between a matrix row and one package. The model holds only the package id, and
 * the package view model is resolved from the dictionary registry on each read. DisplayName falls
 * back to "N/A" when the id does not resolve to a package.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RateVariantMatrixRowPackageViewModel : DictionariesAwareViewModel<RateVariantMatrixRowPackage>, IHasDisplayName
    {
        public RateVariantMatrixRowPackageViewModel(RateVariantMatrixRowPackage model, DictionaryRegistry dictionaryRegistry)
            : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }

        public PackageViewModel Package
        {
            get { return Dictionaries.Package.Get(Model.PackageId); }
            set
            {
                // Null always stores 0 and notifies, even if the id was already 0; a non-null
                // package notifies only when its id differs.
                if (value == null || Model.PackageId != value.Id)
                {
                    Model.PackageId = value == null ? 0 : value.Model.Id;
                    OnPropertyChanged("Package");
                }
            }
        }

        public string DisplayName
        {
			get
			{
				var p = Package;
				return p == null ? "N/A" : p.DisplayName;
			}
        }
    }
}
