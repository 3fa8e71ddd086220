/*
 * Edits and serves recognition templates for each document type, kept as key/value records.
 * DocumentRecognitionConfigurationViewModel loads every record whose key matches KeyPrefix and
 * saves the whole record list back. It wraps the records under DocumentMappingKeyPrefix in
 * DocumentMappingViewModel items. Each item maps the last dot-separated segment of its key to a
 * document type and parses its value as a RecognitionTemplateMapping. The lookup methods at the
 * end tell other code whether a document type has a template and fetch one, falling back to the
 * first template.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Unity;
using Newtonsoft.Json;
using Prism.Commands;
using Quirco.Common.DeviceIntergration.DocumentRecognition;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Configuration.Recognition
{
    /// <summary>
    /// Wraps one key/value record: the key names the document type and the value holds the template
    /// XML.
    /// </summary>
    public sealed class DocumentMappingViewModel : ViewModel<KeyValueStorage>
    {
        private readonly DictionaryRegistry _dictionaries;

        public DocumentTypeViewModel DocumentType
        {
            get
            {
                if (string.IsNullOrEmpty(Model.Key))
                {
                    return null;
                }
                // The code is the text after the last dot, e.g. key
                // "DocumentRecognition.Mapping.X" gives "X". SingleOrDefault returns null when no
                // type has that code and throws when several do.
                var parts = Model.Key.Split('.');
                var docCode = parts[parts.Length - 1];

                return _dictionaries.DocumentType.SingleOrDefault(a => a.Code == docCode);
            }
            set
            {
                // Writes the full prefixed key, so the getter reads the same code back as long as
                // the code contains no dot.
                Model.Key = DocumentRecognitionConfigurationViewModel.DocumentMappingKeyPrefix + value.Code;
                OnPropertyChanged(nameof(DocumentType));
            }
        }

        public string MappingXml
        {
            get => Model.Value;
            set
            {
                Model.Value = value;
                // The new text is parsed at once, so a template that fails to parse shows as an
                // error on MappingXml.
                ValidateMapping();
                OnPropertyChanged(nameof(MappingXml));
            }
        }

        /// <summary>
        /// Any exception raised while parsing becomes an error message on MappingXml.
        /// </summary>
        private bool ValidateMapping()
        {
            try
            {
                var mapping = Mapping;
                return true;
            }
            catch (System.Exception ex)
            {
                SetError(ex.Message, nameof(MappingXml));
            }

            return false;
        }

        /// <summary>
        /// Parsed again from MappingXml on every read; nothing is cached.
        /// </summary>
        public RecognitionTemplateMapping Mapping
        {
            get
            {
                return RecognitionTemplateMapping.FromXml(MappingXml);
            }
        }

        public DictionaryRegistry Dictionaries => _dictionaries;

        public DocumentMappingViewModel(KeyValueStorage model, DictionaryRegistry dictionaries)
        {
            _dictionaries = dictionaries;
            UpdateModel(model);
        }
    }

    /// <summary>
    /// Card for the recognition settings. Model is the flat list of all records under KeyPrefix,
    /// and only the mapping records among them are shown as items.
    /// </summary>
    public class DocumentRecognitionConfigurationViewModel : CardViewModel<List<KeyValueStorage>>
    {
        public static readonly string KeyPrefix = "DocumentRecognition.";
        public static readonly string DocumentMappingKeyPrefix = "DocumentRecognition.Mapping.";

        private readonly DictionaryRegistry _dictionaries;
        private readonly IInfrastructureServiceAsync _infrastructureService;
        private ObservableCollection<DocumentMappingViewModel> _documentMapping;

        [InjectionConstructor]
        public DocumentRecognitionConfigurationViewModel(ITaskManager taskManager, IModalDialogService modalDialogService, DictionaryRegistry dictionaries, IInfrastructureServiceAsync infrastructureService)
            : base(taskManager, modalDialogService, true)
        {
            _dictionaries = dictionaries;
            _infrastructureService = infrastructureService;
        }

        [ChildViewModel]
        public ObservableCollection<DocumentMappingViewModel> DocumentMapping
        {
            get
            {
                // Built from Model on first read and kept afterwards; while Model is null it stays
                // null. Records whose key lacks the mapping prefix stay in Model untouched and are
                // saved with it.
                if (_documentMapping == null && Model != null)
                {
                    _documentMapping = new ObservableCollection<DocumentMappingViewModel>();
                    foreach (var kvp in Model.Where(a => a.Key.StartsWith(DocumentMappingKeyPrefix)))
                    {
                        _documentMapping.Add(new DocumentMappingViewModel(kvp, _dictionaries));
                    }
                }
                return _documentMapping;
            }
        }

        private DelegateCommand _cmdAddDocument;

        public DelegateCommand CmdAddDocument => _cmdAddDocument ?? (_cmdAddDocument = new DelegateCommand(CmdAddDocumentExecute));

        /// <summary>
        /// The new record goes into Model, so it is saved, and into DocumentMapping, so it is
        /// shown. Its key stays empty and DocumentType stays null until a type is chosen.
        /// </summary>
        private void CmdAddDocumentExecute()
        {
            var newKvp = new KeyValueStorage();
            Model.Add(newKvp);
            DocumentMapping.Add(new DocumentMappingViewModel(newKvp, _dictionaries));
        }

        private DelegateCommand _cmdDeleteDocument;

        public DelegateCommand CmdDeleteDocument => _cmdDeleteDocument
            ?? (_cmdDeleteDocument = new DelegateCommand(CmdDeleteDocumentExecute, CmdDeleteDocumentCanExecute));

        private bool CmdDeleteDocumentCanExecute()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// The record is only flagged IsDeleted and stays in Model, so the save call receives it
        /// with the flag; only the item on screen is removed.
        /// </summary>
        private void CmdDeleteDocumentExecute()
        {
            SelectedItem.Model.IsDeleted = true;
            DocumentMapping.Remove(SelectedItem);
        }

        private DocumentMappingViewModel _selectedItem;

        [ChildViewModel]
        public DocumentMappingViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                // Refreshes the delete command, whose availability depends on there being a
                // selection.
                CmdDeleteDocument.RaiseCanExecuteChanged();
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public override string DisplayName => SimpleLocalizerMixin.Loc("Documents recognition");

        /// <summary>
        /// Loads records by the key pattern KeyPrefix, which covers the mapping records and any
        /// other recognition settings.
        /// </summary>
        protected override Operation<List<KeyValueStorage>> GetLoadOperation()
        {
            return new Operation<List<KeyValueStorage>>(
                SimpleLocalizerMixin.Loc("Loading parameters"),
                _infrastructureService.GetKeyValueByKeyLikeAsync(KeyPrefix), false);
        }

        /// <summary>
        /// Sends the whole Model list, including new records and records flagged as deleted.
        /// </summary>
        protected override Operation<List<KeyValueStorage>> GetSaveOperation(NotificationContainer confirmations)
        {
            return new Operation<List<KeyValueStorage>>(
                SimpleLocalizerMixin.Loc("Saving parameters"),
                _infrastructureService.SaveKeyValuesAsync(Model), false);
        }

        public bool IsDocumentSupported(DocumentTypeViewModel documentTypeViewModel)
        {
            if (documentTypeViewModel == null)
            {
                return false;
            }

            // DocumentType is null for a new or unmatched entry, and such an entry is skipped.
            return DocumentMapping.Any(a => a.DocumentType != null && a.DocumentType.Id == documentTypeViewModel.Id);
        }

        /// <summary>
        /// With no type, or no item for that type, returns the first item's template; with no items
        /// at all, returns null. E.g. with items for types 5 and 7, asking for type 9 gives the
        /// first item's template.
        /// </summary>
        public RecognitionTemplateMapping GetMapping(DocumentTypeViewModel documentType)
        {
            if (documentType == null)
            {
                return DocumentMapping.FirstOrDefault()?.Mapping;
            }

            return DocumentMapping.FirstOrDefault(a => a.DocumentType != null && a.DocumentType.Id == documentType.Id)?.Mapping
                ?? DocumentMapping.FirstOrDefault()?.Mapping;
        }

        /// <summary>
        /// Matches on the document type's SystemCode instead of Id, with the same fallback to the
        /// first template.
        /// </summary>
        public RecognitionTemplateMapping GetMapping(string documentTypeSystemCode)
        {
            return DocumentMapping.FirstOrDefault(a => a.DocumentType != null && a.DocumentType.SystemCode == documentTypeSystemCode)?.Mapping
                ?? DocumentMapping.FirstOrDefault()?.Mapping;
        }
    }
}
