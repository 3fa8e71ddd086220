/*
 * Chooses a WPF data template for a folio transaction row from its kind and correction kind.
 * Correction transactions get the automatic-correction template when it is configured and the
 * correction is automatic, and the plain correction template otherwise. Other transactions get the
 * regular, auto-transferred or manually corrected template.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public class TransactionTemplateSelector : DataTemplateSelector
    {
        public DataTemplate RegularTemplate { get; set; }
        public DataTemplate ManualCorrectedTemplate { get; set; }
        public DataTemplate AutoTransferedTemplate { get; set; }
        public DataTemplate CorrectionTemplate { get; set; }
        public DataTemplate AutoCorrectionTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The direct cast throws InvalidCastException for any item that is not a
            // TransactionViewModel.
            var transaction = (TransactionViewModel) item;

            if (transaction.Kind == TransactionKind.Correction)
            {
                if (AutoCorrectionTemplate != null && transaction.CorrectionKind == CorrectionKind.Automatically)
                    return AutoCorrectionTemplate;

                return CorrectionTemplate;
            }

            switch (transaction.CorrectionKind)
            {
                case CorrectionKind.Non:
                    return RegularTemplate;

                case CorrectionKind.Automatically:
                    return AutoTransferedTemplate;

                case CorrectionKind.Manual:
                    return ManualCorrectedTemplate;

                default:
                    // Any CorrectionKind value other than Non, Automatically and Manual throws
                    // instead of falling back to a template.
                    throw new NotSupportedException($"Unknown correction kind: {transaction.CorrectionKind}");
            }
        }
    }
}
