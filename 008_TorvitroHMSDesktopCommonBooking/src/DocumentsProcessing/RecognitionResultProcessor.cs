/*
 * Takes a document recognition result, wraps each scanned image as a JPEG file attachment,
 * publishes the files through the context's event aggregator, and shows an info notification with
 * the image count. Results with no images are logged and ignored.
 */
using System;
using System.IO;
using System.Linq;
using Common.Logging;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.DeviceIntergration.DocumentRecognition;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Booking.DocumentsProcessing
{
    public class RecognitionResultProcessor
    {
        protected static readonly ILog Log = LogManager.GetLogger<RecognitionResultProcessor>();

        private readonly ViewModelContext _context;

        public RecognitionResultProcessor(ViewModelContext context)
        {
            _context = context;
        }

        public void ProcessResult(string id, string subId, RecognitionResult result)
        {
            // A null image list is treated the same as an empty one.
            if (result.Images == null || !result.Images.Any())
            {
                Log.Info(
                    $"No images found id={id}, subId={subId}, result={result}");

                return;
            }

            Log.Info($"Processing recognition result for {id} ({subId}), images: {result.Images.Length}");

            var fileName = "Document Photo ";
            if (!string.IsNullOrEmpty(subId))
            {
                fileName += subId + " ";
            }

            // Names look like "Document Photo A 20240101120000-0.jpg", with the subId part omitted
            // when it is empty. Each image then gets its index appended as a suffix.
            fileName += DateTime.Now.ToString("yyyyMMddHHmmss");

            _context.EventAggregator.GetEvent<AddFileEvent>()
                .Publish(new AddFileEventArgs(result.Images
                    .Select((img, i) => new AddFileInfo(fileName + "-" + i + ".jpg", GetBytes(img)))
                    .ToArray()));

            _context.NotificationsManager.Show(
                Quirco.Common.Mvvm.Notifications.NotificationLevel.Info, "Image(s) saved".Loc(),
                "Processed scanned images ({0})".LocFormat(result.Images.Length));
        }

        private byte[] GetBytes(Stream stream)
        {
            using (var memoryStream = new MemoryStream())
            {
                // The stream is rewound so the whole image is copied even if it was read before.
                // This requires a seekable stream.
                stream.Position = 0;
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }
    }
}
