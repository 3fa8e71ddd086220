/*
 * Attached properties that mark an input Field as required according to per-model settings.
 * Changing IsRequiredPath or KeyValueStorageCollection schedules an evaluation, deferred to Loaded
 * when the element is not loaded yet. The evaluation walks up the element tree, collecting the
 * model type names of every ViewModel<T> DataContext it finds and noting whether a
 * CustomFormValuesView encloses the element. It then looks up either a key/value setting or a
 * custom field definition, and a validation kind of "A" or "ED" sets Field.IsRequired to true.
 * CustomFieldsCollection has no change callback, so it is only read during evaluations triggered
 * by the other two properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Torvitro.HMS.Desktop.Infrastructure.Controls;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.WPF.Forms;
using Telerik.Windows.Controls;

namespace Torvitro.HMS.Desktop.Infrastructure
{
    public class FieldObligatoriness
    {
        /// <summary>
        /// A change to this collection re-runs the same evaluation as a change to IsRequiredPath.
        /// </summary>
        public static readonly DependencyProperty KeyValueStorageCollectionProperty =
            DependencyProperty.RegisterAttached(
                "KeyValueStorageCollection", typeof(IEnumerable<KeyValueStorage>),
                typeof(FieldObligatoriness), new PropertyMetadata(KeyValueStorageCollectionChanged));

        public static readonly DependencyProperty CustomFieldsCollectionProperty =
            DependencyProperty.RegisterAttached(
                "CustomFieldsCollection", typeof(IEnumerable<CustomFieldViewModel>),
                typeof(FieldObligatoriness), new PropertyMetadata());

        /// <summary>
        /// The default is an empty string, so an element without a path looks for settings keys
        /// ending in a bare ".".
        /// </summary>
        public static readonly DependencyProperty IsRequiredPathProperty =
            DependencyProperty.RegisterAttached(
                "IsRequiredPath", typeof(string),
                typeof(FieldObligatoriness), new PropertyMetadata(string.Empty, OnIsRequiredPathPropertyChanged));

        private static void KeyValueStorageCollectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OnIsRequiredPathPropertyChanged(d, e);
        }

        public static void SetKeyValueStorageCollection(UIElement element, IEnumerable<KeyValueStorage> value)
        {
            element.SetValue(KeyValueStorageCollectionProperty, value);
        }

        public static IEnumerable<KeyValueStorage> GetKeyValueStorageCollection(UIElement element)
        {
            return (IEnumerable<KeyValueStorage>)element.GetValue(KeyValueStorageCollectionProperty);
        }

        public static void SetCustomFieldsCollection(UIElement element, IEnumerable<CustomFieldViewModel> value)
        {
            element.SetValue(CustomFieldsCollectionProperty, value);
        }

        public static IEnumerable<CustomFieldViewModel> GetCustomFieldsCollection(UIElement element)
        {
            return (IEnumerable<CustomFieldViewModel>)element.GetValue(CustomFieldsCollectionProperty);
        }

        public static void SetIsRequiredPath(UIElement element, string value)
        {
            element.SetValue(IsRequiredPathProperty, value);
        }

        public static string GetIsRequiredPath(UIElement element)
        {
            return (string)element.GetValue(IsRequiredPathProperty);
        }

        private static void OnIsRequiredPathPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var frameworkElement = d as FrameworkElement;
            if (frameworkElement != null)
            {
                // An element that is not loaded may not yet be connected to the ancestors whose
                // DataContexts the evaluation needs, so the work waits for Loaded.
                if (!frameworkElement.IsLoaded) 
                    frameworkElement.Loaded += EvaluateIsRequiredPath;
                else
                    EvaluateIsRequiredPath(frameworkElement, EventArgs.Empty);
            }
        }

        private static void EvaluateIsRequiredPath(object sender, EventArgs e)
        {
            // Находим родительскую (в мастере - Step, корневую в модуле) ViewModel. 
            // По ней находим родительскую Модель (Msg, Reservation etc) 
            // Настройки пользователя в виде Key-Value, связанной с Моделью (Msg, Reservation etc) применяем для каждого поля ввода
            // с FieldObligatoriness.IsRequiredPath = SettingName (например: MsgClientName)

            var objectElement = sender as DependencyObject;
            var frameworkElement = sender as FrameworkElement;

            // The handler removes itself so that a later Loaded, such as after the element is
            // re-attached, does not evaluate again.
            if (frameworkElement != null) frameworkElement.Loaded -= EvaluateIsRequiredPath;

            // Данное поле является обязательным для заполнения если 
            // ValidationKinds of Greater then None
            string fieldName = GetIsRequiredPath(objectElement as UIElement);
            // Model names go into a set, so a model type that appears at several tree levels is
            // counted once.
            var modelNames = new HashSet<string>();
            bool isCustomFiled = false;
            // Overwritten at each level that yields a model, so after the walk it holds the model
            // of the outermost ViewModel<T> found.
            object entity = null;
            while (objectElement != null)
            {
                // Any CustomFormValuesView among the ancestors, or the element itself, switches
                // the lookup to custom field definitions.
                if (objectElement is CustomFormValuesView)
                {
                    isCustomFiled = true;
                }

                var frameworkElement2 = objectElement as FrameworkElement;
                if (frameworkElement2 != null)
                {
                    object frameworkElementDataContext = frameworkElement2.DataContext;
                    if (frameworkElementDataContext is ViewModel)
                    {
                        string modelName;
                        object obj = GetInnerGenericTViewModelType(frameworkElementDataContext, out modelName);
                        if (!String.IsNullOrEmpty(modelName))
                            modelNames.Add(modelName);
                        if (obj != null)
                            entity = obj;
                    }
                }

                // The logical parent is preferred. The visual parent is used only for Visual or
                // Visual3D nodes, because VisualTreeHelper.GetParent throws for other types. The
                // walk ends at the root, where both give null.
                objectElement = LogicalTreeHelper.GetParent(objectElement) ??
                    (objectElement is Visual || objectElement is System.Windows.Media.Media3D.Visual3D
                        ? VisualTreeHelper.GetParent(objectElement)
                        : null);
            }

            // With no ViewModel<T> anywhere up the tree, nothing is marked.
            if (modelNames.Any())
            {
                // Example: with model "Reservation" and path "ClientName", a key such as
                // "FieldObligatoriness.Settings.Reservation.X.ClientName" matches, because it
                // starts with "FieldObligatoriness.Settings.Reservation." and ends with
                // ".ClientName".
                string startsWithKey = "FieldObligatoriness.Settings." + modelNames.Last() + ".";
                string endsWithKey = "." + fieldName;


                if (!isCustomFiled)
                {
                    var keyValueStorageCollection = GetKeyValueStorageCollection(sender as UIElement);

                    if (keyValueStorageCollection != null)
                    {
                        // Only the first matching setting is used, and its Value is treated as the
                        // validation kind.
                        var keyValueStorage =
                            keyValueStorageCollection.FirstOrDefault(
                                kv => kv.Key.StartsWith(startsWithKey) && kv.Key.EndsWith(endsWithKey));

                        if (keyValueStorage != null)
                            MarkFieldAsRequired(sender, entity, keyValueStorage.Value);
                    }
                }
                else
                {
                    var customFieldName = fieldName;
                    var modelName = modelNames.Last();
                    // Any model name not listed below falls back to the reservation placement.
                    var customFieldPlacement = CustomFieldPlacement.Reservation_FiasAddress;
                    if (modelName == "GuestProfile")
                    {
                        customFieldPlacement = CustomFieldPlacement.GuestProfile_FiasAddress;
                    }
                    else if (modelName == "CompanyProfile")
                    {
                        customFieldPlacement = CustomFieldPlacement.CompanyProfile_FiasAddress;
                    }
                    else if (modelName == "ReservationGuest")
                    {
                        customFieldPlacement = CustomFieldPlacement.ReservationGuest_FiasAddress;
                    }
                    else if (modelName == "GroupBooking")
                    {
                        customFieldPlacement = CustomFieldPlacement.GroupBooking_FiasAddress;
                    }

                    var customFieldViewModels = GetCustomFieldsCollection(sender as UIElement);
                    if (customFieldViewModels != null)
                    {
                        // A custom field matches only on both its placement and its Name equal to
                        // the IsRequiredPath value.
                        var customFieldViewModel =
                            customFieldViewModels.FirstOrDefault(cf => cf.CustomFieldPlacement == customFieldPlacement && cf.Name == customFieldName);

                        if (customFieldViewModel != null)
                            MarkFieldAsRequired(sender, entity, customFieldViewModel.ValidationKind);
                    }
                }
            }
        }

        /// <summary>
        /// Only the "A" and "ED" kinds have an effect, and only on Field controls. IsRequired is
        /// never reset to false here, so a field once marked stays required.
        /// </summary>
        private static void MarkFieldAsRequired(object sender, object rootEntity, string validationKind)
        {
            // Для Custom Fields может быть поле обязательное для ввода только в рамках определенного Состояния
            if (validationKind == "A" || validationKind == "ED")
            {
                var textFieldControl = sender as Field;
                if (textFieldControl != null) textFieldControl.IsRequired = true;
            }
        }

        /// <summary>
        /// Находит модель внутреннего ViewModel&lt;T&gt; и имя типа этой модели.
        /// </summary>
        private static object GetInnerGenericTViewModelType(object dataContext, out string modelName)
        {
            // The base type chain is climbed because the DataContext is usually a subclass of
            // ViewModel<T>, not the generic type itself. Example: a class deriving from
            // ViewModel<Reservation> yields "Reservation" together with its Model value. When no
            // ViewModel<> is found, the result is null with an empty name.
            for (Type dataContextType = dataContext.GetType(); dataContextType != null; dataContextType = dataContextType.BaseType)
            {
                if (dataContextType.IsGenericType &&
                    dataContextType.GetGenericTypeDefinition() == typeof(ViewModel<>))
                {
                    var modelType = dataContextType.GetGenericArguments()[0];

                    PropertyInfo modelProperty = dataContextType.GetProperty("Model");
                    modelName = modelType.Name;
                    return modelProperty.GetValue(dataContext);
                }
            }

            modelName = string.Empty;

            return null;
        }
    }
}
