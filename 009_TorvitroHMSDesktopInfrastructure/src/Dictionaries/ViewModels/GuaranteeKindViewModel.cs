/*
 * Binds a guarantee kind entry: its type, a default amount with an optional unit, a
 * pay-before-arrival day count, the date origin point, and the guaranteed and auto-cancel flags.
 * DisplayString combines the amount with the unit's localized description, which it reads through
 * reflection from the enum member's DescriptionAttribute.
 */
using System.ComponentModel;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// ViewModel специфичного справочника GuaranteeKind
    /// </summary>
    public class GuaranteeKindViewModel : PropertySpecificDictionaryViewModel<GuaranteeKind>
    {
        #region Public Properties

        public GuaranteeType GuaranteeType
        {
            get { return Model.GuaranteeType; }
            set
            {
                // GuaranteeType, OriginPoint, ReservationGuaranteed and AutoCancel set and notify
                // without an equality check, while the nullable properties return early on equal
                // values.
                Model.GuaranteeType = value;
                OnPropertyChanged("GuaranteeType");
            }
        }

        public GuaranteeAmountUnit? DefaultAmountUnit
        {
            get { return Model.DefaultAmountUnit; }
            set
            {
                if (Model.DefaultAmountUnit == value) return;
                Model.DefaultAmountUnit = value;
                OnPropertyChanged("DefaultAmountUnit");
            }
        }

        public decimal? AmountParameter
        {
            get { return Model.AmountParameter; }
            set
            {
                if (Model.AmountParameter == value) return;
                Model.AmountParameter = value;
                OnPropertyChanged("AmountParameter");
            }
        }

        public int? PayBeforeArrivalDays
        {
            get { return Model.PayBeforeArrivalDays; }
            set
            {
                if (Model.PayBeforeArrivalDays == value) return;
                Model.PayBeforeArrivalDays = value;
                OnPropertyChanged("PayBeforeArrivalDays");
            }
        }

        public GuaranteeDateOriginPoint OriginPoint
        {
            get
            {
                return Model.OriginPoint;
            }
            set
            {
                Model.OriginPoint = value;
                OnPropertyChanged("OriginPoint");
            }
        }

        public bool ReservationGuaranteed
        {
            // Maps to the model's IsReservationGuaranteed, while the notification uses the view
            // model's name, "ReservationGuaranteed".
            get { return Model.IsReservationGuaranteed; }
            set
            {
                Model.IsReservationGuaranteed = value;
                OnPropertyChanged("ReservationGuaranteed");
            }
        }

        public bool AutoCancel
        {
            get { return Model.AutoCancel; }
            set
            {
                Model.AutoCancel = value;
                OnPropertyChanged("AutoCancel");
            }
        }


        /// <summary>
        /// Computed on each read, and no setter here raises "DisplayString", so a binding to it
        /// refreshes only when it is read again for some other reason.
        /// </summary>
        public string DisplayString
        {
            get
            {
                // Without a unit only the amount is shown, and a null amount becomes an empty
                // string.
                if (!DefaultAmountUnit.HasValue) return AmountParameter.ToString();

                // The unit must be a named enum member that carries a DescriptionAttribute.
                // GetMember finds the field by the member's name, and both [0] indexes assume a
                // match.
                var field = typeof(GuaranteeAmountUnit).GetMember(DefaultAmountUnit.ToString())[0];
                var attributes = field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                // The description text is the key passed to the localizer, which looks it up in
                // the enum's own assembly. An amount of 50 with a unit whose localized description
                // is "X" gives "50 X", and a null amount gives " X".
                return AmountParameter + " " + SimpleLocalizer.Instance.GetLocalizedValue(((DescriptionAttribute)attributes[0]).Description, typeof(GuaranteeAmountUnit).Assembly);
            }
        }

        #endregion

        #region Constructors

        public GuaranteeKindViewModel(GuaranteeKind model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }

        #endregion
    }

}
