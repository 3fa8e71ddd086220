/*
 * Supplies the list of preauthorizations a payment can be tied to, built from the folio through a
 * FolioPreauthManager.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Preauthorization {

  using System.Collections.Generic;
  using System.Linq;

  using Torvitro.HMS.BL.Contracts.Folio.Preauthorization;
  using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
  using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
  using Torvitro.HMS.Entities;
  using Torvitro.HMS.Entities.Dictionaries;

  using Quirco.Common.Mvvm.ViewModels;

  public class PreauthorizationsViewModel: ViewModel {
    private readonly ViewModelContext _context;
    private readonly TransactionCodeViewModel _transactionCode;
    private List<PreauthInfoViewModel> _items;
    private readonly FolioPreauthManager _preauthManager;

    public PreauthorizationsViewModel(ViewModelContext context, Folio folio, TransactionCodeViewModel transactionCode) {
      _context = context;
      _transactionCode = transactionCode;
      _preauthManager = new FolioPreauthManager(folio);
    }

    public List<PreauthInfoViewModel> Items {
      get {
        // This check runs on every read, before the cache is used. With no transaction code, or
        // one whose EquiringOperation is None, the list is null; otherwise it is built once and
        // kept.
        if (_transactionCode == null || _transactionCode.EquiringOperation == EquiringOperation.None) {
          return null;
        }
        return _items ?? (_items = GetPreauthInfoViewModels().ToList());
      }
    }

    private IEnumerable<PreauthInfoViewModel> GetDefaultItems() {
      // A placeholder entry with no reference number, always placed first in the list.
      yield return new PreauthInfoViewModel(_context, new PreauthorizationInfo() {
        PreauthorizationReferenceNumber = null
      });
    }

    private IEnumerable<PreauthInfoViewModel> GetPreauthInfoViewModels() {
      // Union drops any later item that equals an earlier one under the view models' default
      // equality.
      return GetDefaultItems().Union(_preauthManager.GetPreauthorizations().Select(pa => new PreauthInfoViewModel(_context, pa)));
    }
  }
}
