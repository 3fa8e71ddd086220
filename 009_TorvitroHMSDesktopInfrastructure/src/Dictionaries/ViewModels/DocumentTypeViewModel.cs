/*
 * Wraps a DocumentType dictionary entry as a view model with no extra members; the constructor
 * passes the entity to the base class, then to UpdateModel.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class DocumentTypeViewModel : PropertySpecificDictionaryViewModel<DocumentType>
    {
        public DocumentTypeViewModel(DocumentType model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
