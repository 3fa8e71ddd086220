/*
 * Wraps a PreauthorizationInfo for display and editing. Editable properties write straight to the
 * model and raise change notification only when the value differs. Amount, DateTime and ClerkName
 * are derived from the model, the current property's currency and the user dictionary.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Preauthorization {

  using System;
  using System.Linq;

  using Torvitro.HMS.BL.Contracts.Folio.Preauthorization;
  using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
  using Torvitro.HMS.Entities;
  using Torvitro.HMS.Entities.Dictionaries;

  public class PreauthInfoViewModel: ContextAwareViewModel<PreauthorizationInfo> {
    private MoneyViewModel _amount;
    private DateTime? _dateTime;

    public PreauthInfoViewModel(ViewModelContext context, PreauthorizationInfo model) : base(context) {
      UpdateModel(model);
    }

    public string PreauthorizationReferenceNumber {
      get { return Model.PreauthorizationReferenceNumber; }
      set {
        if (Model.PreauthorizationReferenceNumber == value) {
          return;
        }

        Model.PreauthorizationReferenceNumber = value;
        OnPropertyChanged(() => PreauthorizationReferenceNumber);
      }
    }

    public string AuthCode {
      get { return Model.AuthCode; }
      set {
        if (Model.AuthCode == value) {
          return;
        }

        Model.AuthCode = value;
        OnPropertyChanged(() => AuthCode);
      }
    }

    public MoneyViewModel Amount {
      get {
        // Built once, on first read, in the current property's local currency; later reads return
        // the same instance.
        return _amount ?? (_amount = new MoneyViewModel(Dictionaries, Model.Amount, Context.CurrentProperty.Model.LocalCurrencyId));
      }
    }

    public DateTime? DateTime {
      get {
        // The earliest posted date over all transactions is cached; when Transactions is null
        // nothing is cached, so the next read checks again.
        if (_dateTime == null) {
          if (Model.Transactions == null) {
            return null;
          }
          _dateTime = Model.Transactions.Min(t => t.PostedDate);
        }
        return _dateTime;
      }
    }

    public PreauthorizationStatus Status {
      get { return Model.Status; }
      set {
        if (Model.Status == value) {
          return;
        }

        Model.Status = value;
        OnPropertyChanged(() => Status);
      }
    }

    public string ClerkName {
      get {
        // The clerk is the creator of the first transaction; the result is null when there are no
        // transactions or the user is not in the dictionary.
        var t = Model.Transactions?.FirstOrDefault();
        if (t == null) {
          return null;
        }
        return Dictionaries.User.Get(t.CreatedUserId)?.LastNameWithInitials;
      }
    }
  }
}
