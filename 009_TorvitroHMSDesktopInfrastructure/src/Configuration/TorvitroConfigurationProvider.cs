/*
 * Configuration provider that owns a single DocumentRecognitionConfigurationViewModel and hands
 * out that same instance to every caller.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Configuration.Recognition;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;

namespace Torvitro.HMS.Desktop.Infrastructure.Configuration
{
    public class TorvitroConfigurationProvider : DefaultConfigurationProvider, ITorvitroConfigurationProvider
    {
        private readonly DocumentRecognitionConfigurationViewModel _recognitionConfiguration;

        public TorvitroConfigurationProvider(DictionaryRegistry dictionaries, ITaskManager taskManager, IModalDialogService modalDialogService, IInfrastructureServiceAsync infrastructureService)
        {
            _recognitionConfiguration = new DocumentRecognitionConfigurationViewModel(taskManager, modalDialogService, dictionaries, infrastructureService);
            // Loading starts in the constructor. Until the model is set, the view model's
            // DocumentMapping returns null.
            _recognitionConfiguration.ReloadModel(false);
        }

        public DocumentRecognitionConfigurationViewModel RecognitionConfiguration => _recognitionConfiguration;
    }
}
