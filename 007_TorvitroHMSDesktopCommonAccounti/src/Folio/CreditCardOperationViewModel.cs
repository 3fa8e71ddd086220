/*
 * Wraps a credit card operation record for display and editing in the folio UI, passing most
 * properties straight through to the model. Editable setters write to the model and raise
 * property-change notifications, and the equality-checked ones stay silent when the value is
 * unchanged. Workstation and ExtDeviceOperationState resolve raw ids and state keys through the
 * dictionary registry given to the constructor, and they recompute on every read rather than
 * caching. OperationTypeString turns the operation type into a localized label.
 */
using System;
using Quirco.Common.DeviceIntergration.CreditCard;
using Quirco.SimpleLocalizer;
using System.Linq;

using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;

using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public sealed class CreditCardOperationViewModel : ViewModel<CreditCardOperation>
    {
        /// <summary>
        /// Registry used by the lookup getters; it is set once in the constructor.
        /// </summary>
        private readonly DictionaryRegistry _dictionaries;

        public CreditCardOperationType OperationType
        {
            get
            {
                return Model.OperationType;
            }

            set
            {
                Model.OperationType = value;
                OnPropertyChanged(nameof(OperationType));
            }
        }

        public string CardId
        {
            get
            {
                return Model.CardId;
            }

            set
            {
                // Returning early keeps listeners from being notified when the same card id is
                // assigned again.
                if (Model.CardId == value)
                {
                    return;
                }

                Model.CardId = value;
                OnPropertyChanged(nameof(CardId));
            }
        }

        public decimal Amount
        {
            get
            {
                return Model.Amount;
            }

            set
            {
                if (Model.Amount == value)
                {
                    return;
                }

                Model.Amount = value;
                OnPropertyChanged(nameof(Amount));
            }
        }

        public string CardIssuer { get { return Model.CardIssuer; } }

        public CardType CardType { get { return Model.CardType; } }

        public string PreauthReferenceNumber
        {
            get
            {
                return Model.PreauthReferenceNumber;
            }

            set
            {
                if (Model.PreauthReferenceNumber == value)
                {
                    return;
                }

                Model.PreauthReferenceNumber = value;
                OnPropertyChanged(nameof(PreauthReferenceNumber));
            }
        }

        public string AuthCode
        {
            get
            {
                return Model.AuthCode;
            }

            set
            {
                if (Model.AuthCode == value)
                {
                    return;
                }

                Model.AuthCode = value;
                OnPropertyChanged(nameof(AuthCode));
            }
        }

        public DateTime CreatedDate
        {
            get
            {
                return Model.CreatedDate;
            }

            set
            {
                if (Model.CreatedDate == value)
                {
                    return;
                }

                Model.CreatedDate = value;
                OnPropertyChanged(nameof(CreatedDate));
            }
        }

        public string Message { get { return Model.Message; } }

        public WorkstationViewModel Workstation
        {
            get
            {
                // An operation without an external device id has no workstation, so null is
                // returned. Otherwise the device entity is fetched by id and its WorkstationId
                // drives a second lookup, so each read makes two registry calls.
                if (Model.ExternalDeviceId.HasValue)
                {
                    var deviceEntity = _dictionaries.GetById<ExternalDevice>(Model.ExternalDeviceId.Value);
                    var workstationId = deviceEntity.WorkstationId;
                    return _dictionaries.Workstation.Get(workstationId);
                }

                return null;
            }
        }

        public string ExtDeviceOperationState
        {
            get
            {
                // Picks the first dictionary entry whose key equals the model's state and returns
                // its text; when no entry matches, FirstOrDefault yields null and the
                // null-conditional makes the result null instead of throwing.
                return
                    _dictionaries.ExtDeviceOperationState
                        .FirstOrDefault(ed => ed.Key == Model.State)
                        ?.Value;
            }
        }

        public CreditCardOperationViewModel(CreditCardOperation model, DictionaryRegistry dictionaries)
        {
            // The registry is stored before UpdateModel so the dictionary-backed getters have it
            // as soon as a model is present.
            _dictionaries = dictionaries;
            UpdateModel(model);
        }

        public string OperationTypeString
        {
            get
            {
                // Each of the four known operation types maps to a localized label, and any other
                // value gives null.
                switch (OperationType)
                {
                    case CreditCardOperationType.Payment:
                        return "Payment".Loc();
                    case CreditCardOperationType.Refund:
                        return "Refund".Loc();
                    case CreditCardOperationType.PreAuthorizationCreate:
                        return "Preauthorization".Loc();
                    case CreditCardOperationType.PreAuthorizationApply:
                        return "Consume preauthorization".Loc();
                    default:
                        return null;
                }
            }
        }

        public string ExtraData { get { return Model.ExtraData; } }
    }
}
