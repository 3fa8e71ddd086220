using Torvitro.HMS.Desktop.Infrastructure.Configuration.Recognition;
using Quirco.Common.Infrastructure.Configuration;

namespace Torvitro.HMS.Desktop.Infrastructure.Configuration
{
    /// <summary>
    /// Настройки клиента вместе с настройками распознавания документов
    /// </summary>
    public interface ITorvitroConfigurationProvider : IConfigurationProvider
    {
        DocumentRecognitionConfigurationViewModel RecognitionConfiguration { get; }
    }
}
