/*
 * Adds the values of an object's custom fields to the report data. Each value is keyed by its
 * field's code, so a report can read every field under a fixed name. Parameters and printing work
 * as in PrintableFormDto.
 */
using System.Collections.Generic;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Reporting;

namespace Torvitro.HMS.Desktop.Infrastructure.PrintableForm
{
    /// <summary>
    /// A printable form of an object with custom fields; each field goes to the report as
    /// "CustomField_" and the field's code.
    /// </summary>
    public class PrintableFormWithCustomValuesDto : PrintableFormDto
    {
        private readonly IHasCustomFieldValueCollection _customFieldValues;

        public PrintableFormWithCustomValuesDto(PrintableFormViewModel printableFormViewModel, ViewModelContext context,
            IReportFactory reportFactory, IHasCustomFieldValueCollection customFieldValues)
            : base(printableFormViewModel, context, reportFactory)
        {
            _customFieldValues = customFieldValues;
        }

        public override Dictionary<string, object> GetReportData()
        {
            var data = base.GetReportData();
            // A null holder or a null collection returns the data just as the base gives it.
            if (_customFieldValues?.CustomFieldValues != null)
            {
                foreach (var value in _customFieldValues.CustomFieldValues)
                {
                    // Values with no field are skipped. If two values share one code, the later
                    // one wins, because the indexer overwrites rather than adds.
                    if (value.CustomField != null)
                        data["CustomField_" + value.CustomField.Code] = value.GetValueBasedOnFieldType();
                }
            }
            return data;
        }
    }
}
