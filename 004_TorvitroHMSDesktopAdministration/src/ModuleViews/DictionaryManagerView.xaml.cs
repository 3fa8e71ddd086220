/*
 * Binding converter that unwraps an ICollectionView to its underlying source collection and passes
 * any other value through unchanged. It is one-way, so ConvertBack throws NotSupportedException.
 */
using System;
using System.ComponentModel;
using System.Windows.Data;

namespace Torvitro.HMS.Desktop.AdministrationModule.ModuleViews
{
	public class ItemsSourceToDeleteCommandConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var collectionView = value as ICollectionView;
			return collectionView != null ? collectionView.SourceCollection : value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
