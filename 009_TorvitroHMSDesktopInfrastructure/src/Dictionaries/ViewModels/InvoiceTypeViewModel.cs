using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Quirco.Common.Mvvm.Collections;
using FolioType = Torvitro.HMS.Shared.FolioType;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// View model over an InvoiceType entity; each setter writes straight into Model and raises
    /// change notification under the property's own name.
    /// </summary>
    public class InvoiceTypeViewModel : DictionaryEntityViewModel<InvoiceType>
    {
        /// <summary>
        /// Created lazily on first read of TransactionCodes and kept for the lifetime of this view
        /// model.
        /// </summary>
        private ManyToManyNestedCollection<InvoiceTypeTransactionCode, InvoiceTypeTransactionCodeViewModel, TransactionCodeViewModel>
            _transactionCodes;

        /// <summary>
        ///     Показывать транзакции из объединенных фолио
        /// </summary>
        public bool IncludeTransactionsFromSharedFolios
        {
            get { return Model.IncludeTransactionsFromSharedFolios; }
            set
            {
                if (Model.IncludeTransactionsFromSharedFolios == value)
                    return;
                Model.IncludeTransactionsFromSharedFolios = value;
                OnPropertyChanged("IncludeTransactionsFromSharedFolios");
            }
        }

        /// <summary>
        ///     Признак автоматической группировки транзакций в фолио
        /// </summary>
        public AutoGroupTransactionsType AutoGroupTransactionsType
        {
            get { return Model.AutoGroupTransactionsType; }
            set
            {
                if (Model.AutoGroupTransactionsType == value)
                    return;
                Model.AutoGroupTransactionsType = value;
                OnPropertyChanged("AutoGroupTransactionsType");
            }
        }
        
        /// <summary>
        ///     Признак необходимости записывать дни не позиции гостя
        ///     в случае, если у него на фолио нет ни одной транзакции за этот день
        /// </summary>
        public bool RequiresBlank
        {
            get { return Model.RequiresBlank; }
            set
            {
                if (Model.RequiresBlank == value)
                    return;
                Model.RequiresBlank = value;
                OnPropertyChanged("RequiresBlank");
            }
        }

        /// <summary>
        ///     Признак необходимости фискализировать транзакции в детализированном раде
        /// </summary>
        public bool DetailedFiscalization
        {
            get { return Model.DetailedFiscalization; }
            set
            {
                if (Model.DetailedFiscalization == value)
                    return;
                Model.DetailedFiscalization = value;
                OnPropertyChanged("DetailedFiscalization");
            }
        }

        /// <summary>
        ///     Отчет, используемый для печати этого типа фолио
        /// </summary>
        public PrintableFormViewModel PrintableForm
        {
            get { return Dictionaries.PrintableForm.Get(Model.PrintableFormId); }
            set
            {
                // A null value always writes null and notifies, even when the id is already null;
                // a non-null value notifies only when its Id differs.
                if (value == null || Model.PrintableFormId != value.Id)
                {
                    Model.PrintableFormId = value?.Model.Id;
                    OnPropertyChanged("PrintableForm");
                }
            }
        }

        /// <summary>
        ///     Признак строгого режима. В строгом режиме к типу фолио добавляются строгие ограничения.
        ///     1. На фолио типа недоступны группировка транзакций и агрегирование по позициям.
        ///     2. Нельзя перебрасывать транзакции на/с фолио типа с объединенных фолио.
        /// </summary>
        public bool Strict
        {
            get { return Model.Strict; }
            set
            {
                if (Model.Strict == value)
                    return;
                // Turning strict mode on first clears grouping and shared-folio inclusion through
                // their own setters, so the UI is notified of those changes too. Turning it off
                // restores neither.
                if (value)
                {
                    AutoGroupTransactionsType = AutoGroupTransactionsType.NONE;
                    IncludeTransactionsFromSharedFolios = false;
                }
                // Assigned after the dependent fields, so anything reacting to the Strict
                // notification sees them already reset.
                Model.Strict = value;
                OnPropertyChanged("Strict");
            }
        }

        /// <summary>
        ///     Тут задается номер фолио.
        ///     <hr/>
        ///     Шаблон в которму {№ варианта} соответствует тип вставки, а {1} - номер блока
        ///     <example>Номер счета 05%5{1}%Y315%4{1}%3
        ///         <list type="bullet">
        ///             <item>0 - {0} - дата MM</item>
        ///             <item>1 - {1} - порядковый номер</item>
        ///             <item>2 - {2} - последние 4 номера номера карты</item>
        ///             <item>3 - {3} - последние 4 номера бронирования</item>
        ///             <item>4 - {4} - 3 последние цифры года</item>
        ///             <item>5 - {5} - Y счета</item>
        ///             <item>6 - {6} - номер кассира</item>
        ///             <item>7 - {7} - код кассы</item>
        ///         </list>
        ///     </example>
        ///     {@example "1111" /-fixedLength}
        /// </summary>
        /// <example>
        ///     Для счета №1188 шаблон будет выглядить так
        ///         Параметр: 05%5{1}%Y315%4{2}%3
        ///         Результат: 0511Y315118
        /// </example>
        public string NumberTemplate
        {
            get { return Model.NumberTemplate; }
            set
            {
                if (Model.NumberTemplate == value)
                    return;
                Model.NumberTemplate = value;
                OnPropertyChanged("NumberTemplate");
            }
        }

        public string TransactionNameTemplates
        {
            get { return Model.TransactionNameTemplates; }
            set
            {
                if (Model.TransactionNameTemplates == value)
                    return;
                Model.TransactionNameTemplates = value;
                OnPropertyChanged("TransactionNameTemplates");
            }
        }

        /// <summary>
        ///     Пересчитывать транзакции в local currency
        /// </summary>
        public bool RecalcLocalCurrency
        {
            get { return Model.RecalcLocalCurrency; }
            set
            {
                // Unlike the guarded setters above, this always notifies, even when the value is
                // unchanged.
                Model.RecalcLocalCurrency = value;
                OnPropertyChanged("RecalcLocalCurrency");
            }
        }

        /// <summary>
        ///     Код трансакций, привязанных к данному типу фолио
        /// </summary>
        public ManyToManyNestedCollection<InvoiceTypeTransactionCode, InvoiceTypeTransactionCodeViewModel, TransactionCodeViewModel> TransactionCodes
        {
            get
            {
                // The nested collection wraps Model.TransactionCodes by reference, so the list
                // must exist before construction; otherwise links added through the view model
                // would have nowhere to go.
                if (_transactionCodes == null && Model.TransactionCodes == null)
                    Model.TransactionCodes = new List<InvoiceTypeTransactionCode>();
                // Each proxy is matched to a dictionary transaction code by TransactionCodeId, so
                // two links to the same code would share one key.
                return _transactionCodes ?? (_transactionCodes =
                    new ManyToManyNestedCollection
                        <InvoiceTypeTransactionCode, InvoiceTypeTransactionCodeViewModel, TransactionCodeViewModel>
                        (
                        // Все возможные элементы коллекции
                        Dictionaries.TransactionCode,
                        // Функция, создающая псевдоним из объекта в "основной" коллекции
                        transactionCode => new InvoiceTypeTransactionCodeViewModel(new InvoiceTypeTransactionCode
                        {
                            InvoiceType = Model,
                            TransactionCode = transactionCode.Model,
                            TransactionCodeId = transactionCode.Id
                        }, Dictionaries),

                        // Функция, возвращающая ключ псевдонимов, то есть такой объект,
                        // по которому можно сверять псевдонимы с "основными"
                        proxy => proxy.Model.TransactionCodeId,
                        // коллекция связей с псевдонимами внутри объекта, которым
                        // принадлежит коллекция псевдонимов.
                        Model.TransactionCodes,
                        // Функция, создающая псевдоним по объекту связи с псевдонимом
                        proxyModel => new InvoiceTypeTransactionCodeViewModel(proxyModel, Dictionaries),
                        // Функция, создающая новый объект связи
                        () => new InvoiceTypeTransactionCode()
                        ));
            }
        }

        /// <summary>
        ///     Типы фолио, к которым применим этот тип фолио
        /// </summary>
        public List<object> ApplicableFolioTypesArray
        {
            // Parsed on every read, so the returned list is a fresh copy and editing it in place
            // changes nothing; assign a new list instead.
            get
            {
                // Each comma-separated token must be a FolioType name or number, otherwise
                // Enum.Parse throws. For example, "1,3" yields boxed ints 1 and 3.
                if (!string.IsNullOrEmpty(ApplicableFolioTypes))
                    return ApplicableFolioTypes.Split(',').Select(s => (int) Enum.Parse(typeof(FolioType), s))
                        .Cast<object>().ToList();
                return new List<object>();
            }
            set
            {
                // Values are joined with their ToString form, so an enum member is stored by name
                // and an int by number; the getter accepts both. A null list stores null, which
                // the getter reads back as empty.
                ApplicableFolioTypes = value == null ? null : string.Join(",", value.Select(v => v.ToString()));
                // ApplicableFolioTypes also raises its own notification through its setter.
                OnPropertyChanged("ApplicableFolioTypesArray");
            }
        }

        /// <summary>
        ///     Типы фолио, к которым применим этот тип фолио
        /// </summary>
        public string ApplicableFolioTypes
        {
            get { return Model.ApplicableFolioTypes; }
            set
            {
                Model.ApplicableFolioTypes = value;
                OnPropertyChanged("ApplicableFolioTypes");
            }
        }

        /// <summary>
        /// Требовать перевода баланса в ноль при закрытии фолио
        /// </summary>
        public bool RequireZeroBalanceOnClose
        {
            get { return Model.RequireZeroBalanceOnClose; }
            set
            {
                Model.RequireZeroBalanceOnClose = value;
                OnPropertyChanged("RequireZeroBalanceOnClose");
            }
        }

        /// <summary>
        /// Только незакрытые транзакции
        /// </summary>
        public bool UnboundTransationsOnly
        {
            get { return Model.UnboundTransationsOnly; }
            set
            {
                Model.UnboundTransationsOnly = value;
                OnPropertyChanged("UnboundTransationsOnly");
            }
        }

        public InvoiceTypeViewModel(InvoiceType model, ViewModelContext context)
            : base(model, context)
        {
            // Binds the entity after the base constructor has run.
            UpdateModel(model);
        }
    }
}
