/*
 * Wraps a Property (hotel) entity for editing and exposes its dates, check-in and check-out times,
 * currency and folio settings as bindable properties. Most setters return early when the value is
 * unchanged, then write the model and raise one change notification. Currency and folio pocket
 * objects are resolved by id from the shared dictionaries on each read. Guest classes and the
 * configuration are wrapped lazily and cached for the life of this object. The first read of
 * ConfigurationXml can write serialized configuration back into the model.
 */
using System;
using System.Xml.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.Collections;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class PropertyViewModel : DictionaryEntityViewModel<Property>
    {
        /// Гостевые классы
        [ChildViewModel]
        public NestedObservableCollection<GuestClass, GuestClassViewModel> GuestClasses
        {
            get
            {
                // The wrapper is created on first access. There is no Model null check here, so
                // Model must already be set.
                if (_guestClasses == null)
                {
                    // Gives the collection a list to edit; from then on, changes through
                    // GuestClasses go straight into Model.GuestClasses.
                    if(Model.GuestClasses == null)
                        Model.GuestClasses = new List<GuestClass>();
                    _guestClasses = new NestedObservableCollection<GuestClass, GuestClassViewModel>(
                        Model.GuestClasses, gc => new GuestClassViewModel(gc, Context), ()=>new GuestClass());
                }
                return _guestClasses;
            }
        }

        [ChildViewModel]
        public PropertyConfigurationViewModel PropertyConfiguration
        {
            // Created once around the Configuration object present at first access. Later reads
            // return the same wrapper.
            get { return _propertyConfiguration ?? (_propertyConfiguration = new PropertyConfigurationViewModel(Model.Configuration)); }
        }

        public string ConfigurationXml
        {
            // This getter has a side effect. When the stored XML is null or empty, the
            // configuration is serialized into Model.ConfigurationXml first. The XML is then
            // parsed and returned as formatted text, and XDocument.Parse throws if the stored text
            // is not well-formed.
            get { if(string.IsNullOrEmpty(Model.ConfigurationXml))
                    Model.ConfigurationXml = PropertyConfiguration.Model.ToXml();
                return XDocument.Parse(Model.ConfigurationXml).ToString(); }
        }

        /// Местная валюта отеля
        public CurrencyViewModel LocalCurrency
        {
            get { return Dictionaries.Currency.Get(Model.LocalCurrencyId); }
            set
            {
                // An unchanged id is skipped, but null always passes and clears the id to null.
                if (value != null && Model.LocalCurrencyId == value.Id)
                    return;
                Model.LocalCurrencyId = value?.Model.Id;
                OnPropertyChanged(()=>LocalCurrency);
            }
        }

        public long? RestaurantFolioPocketId
        {
            get { return Model.RestaurantFolioPocketId; }
            set
            {
                // Equals here compares two nullable longs by value, so null-to-null and equal ids
                // count as no change.
                if (Equals(Model.RestaurantFolioPocketId, value))
                    return;
                Model.RestaurantFolioPocketId = value;
                OnPropertyChanged(()=>RestaurantFolioPocketId);
            }
        }

        /// <summary>
        /// Reads and writes the same Model.RestaurantFolioPocketId as RestaurantFolioPocketId, as a
        /// resolved dictionary object instead of a raw id.
        /// </summary>
        public StandardFolioPocketViewModel RestaurantFolioPocket
        {
            get { return Dictionaries.StandardFolioPocket.Get(Model.RestaurantFolioPocketId); }
            set
            {
                if (value != null && 
                    Model.RestaurantFolioPocketId == value.Id)
                    return;
                Model.RestaurantFolioPocketId = value?.Model.Id;
                OnPropertyChanged(()=> RestaurantFolioPocket);
            }
        }

        public long LocalCurrencyId
        {
            // Non-nullable view of LocalCurrencyId. Reading .Value throws
            // InvalidOperationException while no local currency is set.
            get { return Model.LocalCurrencyId.Value; }
        }

        public bool EnableSmsNotifications
        {
            // Read-only pass-through to the configuration, so Model.Configuration must not be
            // null.
            get { return Model.Configuration.EnableSmsNotifications; }
        }
        /// Режим конвертации валют
        public CurrencyConvertionMode CurrencyConvertionMode
        {
            get { return Model.CurrencyConversionMode; }
            set
            {
                if (Model.CurrencyConversionMode == value)
                    return;
                Model.CurrencyConversionMode = value;
                OnPropertyChanged(()=>CurrencyConvertionMode);
            }
        }
        /// Гостиничная дата
        public DateTime CurrentDate
        {
            get { return Model.CurrentDate; }
            set
            {
                if (Model.CurrentDate == value)
                    return;
                Model.CurrentDate = value;
                OnPropertyChanged(()=> CurrentDate);
            }
        }

        public DateRange CurrentDateRange
        {
            // Covers one hotel day, from CurrentDate to the same time on the next day; a date D
            // gives the range D to D + 1 day.
            get { return new DateRange(Model.CurrentDate, Model.CurrentDate.AddDays(1)); }
        }

        public TimeSpan DayCheckinTime
        {
            get { return Model.DayCheckinTime; }
            set
            {
                if (Model.DayCheckinTime == value)
                    return;
                Model.DayCheckinTime = value;
                OnPropertyChanged(()=> DayCheckinTime);
            }
        }

        public TimeSpan DayCheckoutTime
        {
            get { return Model.DayCheckoutTime; }
            set
            {
                if (Model.DayCheckoutTime == value)
                    return;
                Model.DayCheckoutTime = value;
                OnPropertyChanged(()=> DayCheckoutTime);
            }
        }

        public TimeSpan? NightCheckinTime
        {
            get { return Model.NightCheckinTime; }
            set
            {
                if (Model.NightCheckinTime == value)
                    return;
                Model.NightCheckinTime = value;
                OnPropertyChanged(()=> NightCheckinTime);
            }
        }

        public TimeSpan? NightCheckoutTime
        {
            get { return Model.NightCheckoutTime; }
            set
            {
                if (Model.NightCheckoutTime == value)
                    return;
                Model.NightCheckoutTime = value;
                OnPropertyChanged(()=>NightCheckoutTime);
            }
        }

        public bool AllowTemporaryLeave
        {
            get { return Model.AllowTemporaryLeave; }
            set
            {
                if(Model.AllowTemporaryLeave == value)
                    return;
                Model.AllowTemporaryLeave = value;
                OnPropertyChanged(()=>AllowTemporaryLeave);
            }
        }

        /// Значения дополнительных полей отеля
        public virtual List<CustomFieldValue> CustomFieldValues
        {
            // Returns the model's own list, so callers that change it change the entity.
            get { return Model.CustomFieldValues; }
        }

        private NestedObservableCollection<GuestClass, GuestClassViewModel> _guestClasses;
        private PropertyConfigurationViewModel _propertyConfiguration;
        
        #region ctor
        public PropertyViewModel(Property model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
        #endregion
    }
}
