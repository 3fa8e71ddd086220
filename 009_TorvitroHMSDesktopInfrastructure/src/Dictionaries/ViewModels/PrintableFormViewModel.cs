/*
 * Binds a printable form dictionary entry and exposes the type of object passed to the report, the
 * report URI and the open-in-Word flag as notifying properties over the entity. The alias inside
 * the namespace makes PrintableForm mean the entity type in this file. Each setter returns early
 * on an equal value, so PropertyChanged fires only on real changes.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    using PrintableForm = Torvitro.HMS.Entities.Dictionaries.PrintableForm;

    public class PrintableFormViewModel : PropertySpecificDictionaryViewModel<PrintableForm>
    {
        /// <summary>
        ///     Тип объекта, передаваемого в отчет
        /// </summary>
        public PrintableFormDtoType DtoType
        {
            get { return Model.DtoType; }
            set
            {
                if (Model.DtoType == value)
                    return;
                Model.DtoType = value;
                OnPropertyChanged("DtoType");
            }
        }

        /// <summary>
        ///     Uri отчета
        /// </summary>
        public string ReportUri
        {
            get { return Model.ReportUri; }
            set
            {
                // The comparison is ordinal string equality, so a URI that differs only in letter
                // case or by a trailing slash still counts as a change and is notified.
                if (Model.ReportUri == value)
                    return;
                Model.ReportUri = value;
                OnPropertyChanged("ReportUri");
            }
        }

        /// <summary>
        ///     Открывать в Word
        /// </summary>
        public bool OpenInWord
        {
            get { return Model.OpenInWord; }
            set
            {
                if (Model.OpenInWord == value)
                    return;
                Model.OpenInWord = value;
                OnPropertyChanged("OpenInWord");
            }
        }

        public PrintableFormViewModel(PrintableForm model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
