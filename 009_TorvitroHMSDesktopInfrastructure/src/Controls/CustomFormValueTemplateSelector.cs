/*
 * Picks the WPF data template for a custom form value based on the type of its field definition.
 * The ten template properties are set from outside, for example in XAML, and a property left unset
 * makes the matching case return null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Controls
{
	public class CustomFormValueTemplateSelector : DataTemplateSelector
	{
		public DataTemplate BoolDataTemplate { get; set; }
		public DataTemplate StringDataTemplate { get; set; }
		public DataTemplate CodeDataTemplate { get; set; }
		public DataTemplate TextDataTemplate { get; set; }
		public DataTemplate NumberDataTemplate { get; set; }
		public DataTemplate IntNumberDataTemplate { get; set; }
		public DataTemplate DateTimeDataTemplate { get; set; }
		public DataTemplate DateDataTemplate { get; set; }
		public DataTemplate ListDataTemplate { get; set; }
		public DataTemplate HyperlinkDataTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// Items that are not custom field values fall back to the base selector, so this
			// selector can serve mixed item lists.
			var field = item as CustomFieldValueViewModel;
			if (field == null)
				return base.SelectTemplate(item, container);
			switch (field.CustomField.CustomFieldType)
			{
				case CustomFieldType.Date:
					return DateDataTemplate;
				case CustomFieldType.DateTime:
					return DateTimeDataTemplate;
				case CustomFieldType.Bool:
					return BoolDataTemplate;
				case CustomFieldType.List:
					return ListDataTemplate;
				// Number and Decimal share one template, while Int has its own. Every type without
				// a case, including plain string fields, gets StringDataTemplate.
				case CustomFieldType.Number:
				case CustomFieldType.Decimal:
					return NumberDataTemplate;
				case CustomFieldType.Int:
					return IntNumberDataTemplate;
				case CustomFieldType.Code:
					return CodeDataTemplate;
				case CustomFieldType.Text:
					return TextDataTemplate;
				case CustomFieldType.Hyperlink:
					return HyperlinkDataTemplate;
				default:
					return StringDataTemplate;
			}
		}
	}
}
