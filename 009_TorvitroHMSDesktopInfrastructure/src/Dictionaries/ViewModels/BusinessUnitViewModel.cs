/*
 * Binds a BusinessUnit entity's legal, banking and contact fields to the UI, with each property
 * reading and writing the entity directly and raising a change notification. Fiscal printers and
 * credit card terminals are exposed as child collections that wrap the entity's own lists; each
 * collection is built on its first read and then kept. OnModelUpdated replaces null lists with
 * empty ones before the base hook runs, so those collections get a list to wrap rather than null.
 * The constructor hands the entity to the base constructor and then passes it to UpdateModel
 * again.
 */
using System.Collections.Generic;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>Системное Юридическое лицо</summary>
    public class BusinessUnitViewModel : PropertySpecificDictionaryViewModel<BusinessUnit>
    {
        #region Properties

        /// <summary>
        /// ИНН
        /// </summary>
        public string TaxIdentificationNumber
        {
            get { return Model.TaxIdentificationNumber; }
            set
            {
                // This setter has no equality guard, so it writes and notifies on every
                // assignment, even when the value is the same.
                Model.TaxIdentificationNumber = value;
                OnPropertyChanged(() => TaxIdentificationNumber);
            }
        }

        /// <summary>КПП</summary>
        public string Kpp
        {
            get { return Model.Kpp; }
            set
            {
                // Returns early on an identical value, so a binding that writes back the current
                // text does not refresh bound views.
                if (Model.Kpp == value)                
                    return;
                
                Model.Kpp = value;
                OnPropertyChanged(() => Kpp);
            }
        }

        /// <summary>ОГРН(ИП)</summary>
        public string Ogrn
        {
            get { return Model.Ogrn; }
            set
            {
                // A null compared with null also counts as unchanged here, because string equality
                // treats two nulls as equal.
                if (Model.Ogrn == value)                
                    return;
                
                Model.Ogrn = value;
                OnPropertyChanged(() => Ogrn);
            }
        }

        /// <summary>ОКПО</summary>
        public string Okpo
        {
            get { return Model.Okpo; }
            set
            {
                if (Model.Okpo == value)                
                    return;
                
                Model.Okpo = value;
                OnPropertyChanged(() => Okpo);
            }
        }

        /// <summary>ОКВЭД</summary>
        public string Okved
        {
            get { return Model.Okved; }
            set
            {
                if (Model.Okved == value)                
                    return;
                
                Model.Okved = value;
                OnPropertyChanged(() => Okved);
            }
        }

        /// <summary>Наименование банка</summary>
        public string BankName
        {
            get { return Model.BankName; }
            set
            {
                // BankName and the other banking fields down to CorrespondentAccount use the same
                // early-return guard before writing.
                if (Model.BankName == value)                
                    return;
                
                Model.BankName = value;
                OnPropertyChanged(() => BankName);
            }
        }

        /// <summary>Город банка</summary>
        public string BankCity
        {
            get { return Model.BankCity; }
            set
            {
                if (Model.BankCity == value)                
                    return;
                
                Model.BankCity = value;
                OnPropertyChanged(() => BankCity);
            }
        }

        /// <summary>БИК банка</summary>
        public string BankBic
        {
            get { return Model.BankBic; }
            set
            {
                if (Model.BankBic == value)                
                    return;
                
                Model.BankBic = value;
                OnPropertyChanged(() => BankBic);
            }
        }

        /// <summary>Номер расчетного счета</summary>
        public string PaymentAccount
        {
            get { return Model.PaymentAccount; }
            set
            {
                if (Model.PaymentAccount == value)                
                    return;
                
                // The account number is kept as a string, so leading zeros are stored exactly as
                // typed.
                Model.PaymentAccount = value;
                OnPropertyChanged(() => PaymentAccount);
            }
        }

        /// <summary>Номер корреспондентского счета</summary>
        public string CorrespondentAccount
        {
            get { return Model.CorrespondentAccount; }
            set
            {
                if (Model.CorrespondentAccount == value)                
                    return;
                
                Model.CorrespondentAccount = value;
                OnPropertyChanged(() => CorrespondentAccount);
            }
        }

        /// <summary>Документ - основание полномочий</summary>
        public string AuthDocumentBase
        {
            get { return Model.AuthDocumentBase; }
            set
            {
                // The representative fields from here through ReceiverName also skip both the
                // write and the notification when the text is unchanged.
                if (Model.AuthDocumentBase == value)                
                    return;
                
                Model.AuthDocumentBase = value;
                OnPropertyChanged(() => AuthDocumentBase);
            }
        }

        /// <summary>Уполномоченный представитель</summary>
        public string AuthorizedRepresentative
        {
            get { return Model.AuthorizedRepresentative; }
            set
            {
                if (Model.AuthorizedRepresentative == value)                
                    return;
                
                Model.AuthorizedRepresentative = value;
                OnPropertyChanged(() => AuthorizedRepresentative);
            }
        }

        /// <summary>Должность уполномоченного представителя</summary>
        public string AuthorizedRepresentativePosition
        {
            get { return Model.AuthorizedRepresentativePosition; }
            set
            {
                if (Model.AuthorizedRepresentativePosition == value)                
                    return;
                
                Model.AuthorizedRepresentativePosition = value;
                OnPropertyChanged(() => AuthorizedRepresentativePosition);
            }
        }

        /// <summary>Номер доверенности уполномоченного представителя</summary>
        public string AuthorizedRepresentativePowerOfAttorney
        {
            get { return Model.AuthorizedRepresentativePowerOfAttorney; }
            set
            {
                if (Model.AuthorizedRepresentativePowerOfAttorney == value)                
                    return;
                
                Model.AuthorizedRepresentativePowerOfAttorney = value;
                OnPropertyChanged(() => AuthorizedRepresentativePowerOfAttorney);
            }
        }

        /// <summary>ФИО получателя документов</summary>
        public string ReceiverName
        {
            get { return Model.ReceiverName; }
            set
            {
                if (Model.ReceiverName == value)                
                    return;
                
                Model.ReceiverName = value;
                OnPropertyChanged(() => ReceiverName);
            }
        }

        /// <summary>Юридический адрес</summary>
        public string Address
        {
            get { return Model.Address; }
            set
            {
                // Address, PostAddress, ActualAddress, GeneralManagerName and Phones have no
                // guard, so each assignment writes and notifies.
                Model.Address = value;
                OnPropertyChanged(() => Address);
            }
        }

        /// <summary>Почтовый адрес</summary>
        public string PostAddress
        {
            get { return Model.PostAddress; }
            set
            {
                Model.PostAddress = value;
                OnPropertyChanged(() => PostAddress);
            }
        }

        /// <summary>Фактический адрес</summary>
        public string ActualAddress
        {
            get { return Model.ActualAddress; }
            set
            {
                Model.ActualAddress = value;
                OnPropertyChanged(() => ActualAddress);
            }
        }

        /// <summary>ФИО руководителя</summary>
        public string GeneralManagerName
        {
            get { return Model.GeneralManagerName; }
            set
            {
                Model.GeneralManagerName = value;
                OnPropertyChanged(() => GeneralManagerName);
            }
        }

        /// <summary>Телефон(а)</summary>
        public string Phones
        {
            get { return Model.Phones; }
            set
            {
                Model.Phones = value;
                OnPropertyChanged(() => Phones);
            }
        }

        /// <summary>
        /// Тип учреждения
        /// </summary>
        public AgentType? AgentType
        {
            // The type is nullable, and a null from the UI is stored as null on the entity.
            get { return Model.AgentType; }
            set
            {
                // Written and announced on every set, including null and a repeat of the current
                // value.
                Model.AgentType = value;
                OnPropertyChanged(() => AgentType);
            }
        }

        /// <summary>Email</summary>
        public string Email
        {
            get { return Model.Email; }
            set
            {
                // Stored as given; this setter does not check the format.
                Model.Email = value;
                OnPropertyChanged(() => Email);
            }
        }

        /// <summary>Факс</summary>
        public string Fax
        {
            get { return Model.Fax; }
            set
            {
                Model.Fax = value;
                OnPropertyChanged(() => Fax);
            }
        }
        #endregion Properties


        /// <summary>
        /// Pairs each FiscalPrinter in Model.FiscalPrinters with a FiscalPrinterViewModel that
        /// shares this view model's Context.
        /// </summary>
        [ChildViewModel]
        public NestedObservableCollection<FiscalPrinter, FiscalPrinterViewModel> FiscalPrinters
        {
            get
            {
                // Built on the first read and kept in _fiscalPrinters, so later reads return the
                // same collection over whichever list Model.FiscalPrinters held at that first
                // read.
                if (_fiscalPrinters == null)
                {
                    // The first lambda wraps each existing printer. The second creates a new
                    // FiscalPrinter already tied to this unit through BusinessUnitId and
                    // PropertyId, which are read when that lambda runs, not when the collection is
                    // built.
                    _fiscalPrinters =
                        new NestedObservableCollection<FiscalPrinter, FiscalPrinterViewModel>(
                            Model.FiscalPrinters,
                            model => new FiscalPrinterViewModel(model, Context), 
                            () => new FiscalPrinter {BusinessUnitId = Id, PropertyId = PropertyId});
                }

                return _fiscalPrinters;
            }
        }
        /// <summary>
        /// Null until FiscalPrinters is first read.
        /// </summary>
        private NestedObservableCollection<FiscalPrinter, FiscalPrinterViewModel> _fiscalPrinters;

        /// <summary>
        /// Pairs each CreditCardTerminal in Model.CreditCardTerminals with a
        /// CreditCardTerminalViewModel that shares this view model's Context.
        /// </summary>
        [ChildViewModel]
        public NestedObservableCollection<CreditCardTerminal, CreditCardTerminalViewModel> CreditCardTerminals
        {
            get
            {
                // Built once on the first read and reused afterwards, in the same way as
                // FiscalPrinters.
                if (_creditCardTerminals == null)
                {
                    // New terminals from the second lambda take this unit's Id and PropertyId as
                    // they are when the lambda runs.
                    _creditCardTerminals =
                        new NestedObservableCollection<CreditCardTerminal, CreditCardTerminalViewModel>(
                            Model.CreditCardTerminals,
                            model => new CreditCardTerminalViewModel(model, Context),
                            () => new CreditCardTerminal {BusinessUnitId = Id, PropertyId = PropertyId});
                }

                return _creditCardTerminals;
            }
        }
        /// <summary>
        /// Null until CreditCardTerminals is first read.
        /// </summary>
        private NestedObservableCollection<CreditCardTerminal, CreditCardTerminalViewModel> _creditCardTerminals;

        #region Overrides of ViewModel<BusinessUnit>

        /// <summary>
        /// The null checks run before the base hook is called, so anything the base hook triggers
        /// already sees non-null lists.
        /// </summary>
        protected override void OnModelUpdated()
        {
            // A missing list on the entity is replaced with an empty List, so the child
            // collections have something to wrap.
            if (Model.CreditCardTerminals == null)
                Model.CreditCardTerminals = new List<CreditCardTerminal>();
            if (Model.FiscalPrinters == null)
                Model.FiscalPrinters = new List<FiscalPrinter>();
            base.OnModelUpdated();
        }

        #endregion Overrides of ViewModel<BusinessUnit>

        #region Constructor

        public BusinessUnitViewModel(BusinessUnit model, ViewModelContext context) : base(model, context)
        {
            // The base constructor has already received the entity, and it is passed to
            // UpdateModel again here.
            UpdateModel(model);
        }

        #endregion Constructor
    }
}
