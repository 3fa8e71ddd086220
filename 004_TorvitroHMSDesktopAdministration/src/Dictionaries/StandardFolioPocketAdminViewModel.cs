/*
 * Extends the standard folio pocket view model for administration with an editable collection of
 * applicable folio types and a flag telling whether non-cash transfer may be set. The collection
 * is built lazily from the model's folio-type array. Every change to it writes the whole array
 * back to the model and marks the view model as changed. Reading IsNonCashTranferAllow returns
 * false when the types include CashPayments, and in that case it also clears IsNonCashTransfer.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Mvvm.ViewModels;
using Torvitro.HMS.BL.Contracts.Async;
using Quirco.Common.Mvvm;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
  public class StandardFolioPocketAdminViewModel : StandardFolioPocketViewModel
  {

    protected IAdministrationServiceAsync AdministrationService;

    private ObservableCollection<DictionaryEnumItem<int, string>> _applicableFolioTypes;
    public ObservableCollection<DictionaryEnumItem<int, string>> ApplicableFolioTypes
    {
      get
      {
        // Built once, on first read. A null model array gives an empty collection. Later
        // replacements of the model array are not reflected in this collection.
        if (_applicableFolioTypes == null)
        {
          _applicableFolioTypes = new ObservableCollection<DictionaryEnumItem<int, string>>(
            DictionaryRegistryHelper.GetEnumIntPairs<FolioType>(Model.ApplicableFolioTypesArray ?? new FolioType[0]));

          _applicableFolioTypes.CollectionChanged += (sender, args) =>
          {
            // The array is rebuilt from the item keys in collection order. For example, keys 1 and
            // 3 become a two-element FolioType array holding those values.
            Model.ApplicableFolioTypesArray = _applicableFolioTypes.Select(f => (FolioType)System.Enum.ToObject(typeof(FolioType), f.Key)).ToArray();
            HasChanges = true;
          };
        }

        return _applicableFolioTypes;
      }
    }

    /// <summary>
    /// The attribute makes the flag re-evaluate whenever ApplicableFolioTypesArray changes.
    /// </summary>
    [AffectedByProperties("ApplicableFolioTypesArray")]
    public bool IsNonCashTranferAllow
    {
      get
      {
        // A null array or an empty list allows non-cash transfer. Reading Count also forces the
        // lazy collection to be built.
        if (ApplicableFolioTypesArray == null || ApplicableFolioTypes.Count <= 0) return true;

        var isAllow = !ApplicableFolioTypesArray.Select(x => (FolioType)x).Contains(FolioType.CashPayments);

        if (!isAllow)
        {
          // This is a side effect of the getter: any read that finds CashPayments resets
          // IsNonCashTransfer to false.
          IsNonCashTransfer = false;
        }

        return isAllow;
      }
    }

    public StandardFolioPocketAdminViewModel(StandardFolioPocket model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
      : base(model, context)
    {
      // The infrastructure service and the administration service are both set before UpdateModel
      // is called.
      WithInfrastructureService(infrastructureService);
      AdministrationService = administrationService;

      UpdateModel(model);
    }
  }
}
