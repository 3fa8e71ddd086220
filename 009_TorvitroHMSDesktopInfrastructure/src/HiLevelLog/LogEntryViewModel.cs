/*
 * Exposes one high-level log entry to the UI as read-only properties, localizing the message type
 * and falling back to raw values where no readable form was stored. ShowDetails tells the view
 * whether there are any value changes to display.
 */
using System;
using Torvitro.HMS.HiLevelLog;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.HiLevelLog
{
    public class LogEntryViewModel: ViewModel<HiLevelLogEntry>
    {
        public string OldValueReadable {
            // Uses the readable form when one was stored and otherwise the raw OldValue, which may
            // itself be null.
            get { return Model.OldValueReadable ?? Model.OldValue; }
        }

        public string NewValueReadable {
            get { return Model.NewValueReadable ?? Model.NewValue; }
        }

        public string OldValue
        {
            get { return Model.OldValue; }
        }

        public string NewValue
        {
            get { return Model.NewValue; }
        }

        public string MessageType
        {
            // The stored MessageType is used as a localization key, so the UI shows the translated
            // text.
            get { return Model.MessageType.Loc(); }
        }

        public string ParameterName
        {
            get { return Model.ParameterName; }
        }

        public LogLevel Level
        {
            get { return Model.Level; }
        }

        public string Message
        {
            get { return Model.Message; }
        }

        public string Subsystem
        {
            get { return Model.Subsystem; }
        }

        public DateTime Date
        {
            get { return Model.Date; }
        }

        public bool ShowDetails
        {
            // True as soon as any one of the four value fields is non-null. An entry with only a
            // Message returns false.
            get { return Model.OldValue != null ||
                         Model.NewValue != null ||
                         Model.OldValueReadable != null ||
                         Model.NewValueReadable != null; }
        }

        public LogEntryViewModel(HiLevelLogEntry model)
        {
            UpdateModel(model);
        }
    }
}
