/*
 * Multi-binding converter that takes a row's cell collection and a column index, and returns true
 * when the cell at that index is not computed. Unset inputs or a null index yield true, and an
 * index past the last cell yields false.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.Collections;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate {
    public class IsComputedConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            if (values[0] == System.Windows.DependencyProperty.UnsetValue || values[1] == null || values[1] == System.Windows.DependencyProperty.UnsetValue) {
                return true;
            } else {
                NestedObservableCollection<RateVariantMatrixCell, RateVariantMatrixCellViewModel> cells = (NestedObservableCollection<RateVariantMatrixCell, RateVariantMatrixCellViewModel>)values[0];
                int colIx = (int)values[1];
                // For example, index 3 on a row of 3 cells gives false.
                if (colIx >= cells.Count) {
                    return false;
                } else {
                    return cells[colIx].IsComputed ? false : true;
                }
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
