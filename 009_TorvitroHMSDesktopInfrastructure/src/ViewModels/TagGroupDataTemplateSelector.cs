/*
 * Chooses a WPF template for a tag group: groups that allow multiple choice get
 * MultiSelectionDataTemplate, and all others get SingleSelectionDataTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
	public class TagGroupDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate MultiSelectionDataTemplate { get; set; }
		public DataTemplate SingleSelectionDataTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			var tagGroupDecoratorViewModel = item as TagGroupDecoratorViewModel;
			// For items that are not tag group decorators, no template is chosen and WPF falls
			// back to its default handling.
			if (tagGroupDecoratorViewModel == null)
				return null;

			return tagGroupDecoratorViewModel.IsMultipleChoiceAllowed
				? MultiSelectionDataTemplate
				: SingleSelectionDataTemplate;
		}
	}
}
