/*
 * Generic base for workstation device view models that wraps a dictionary record of type T and
 * uses the record's Id as its own model value. Identity and display members (Id, Code, Name,
 * SortOrder, Color) read straight through to the record. Derived classes report availability
 * through IsAccessible and add their commands through InitializeCommands. That method runs once,
 * on the first read of Commands, and DeviceMessage carries status text back to the UI.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using System.Windows.Media;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.ExternalDevices
{
    public abstract class WorkstationDevice<T>: ViewModel<long>, IDictionaryViewModel where T:IDictionaryViewModel, IHasId
    {
        public abstract bool IsAccessible { get; }

        public ViewModelContext Context { get; }

        public T DeviceDescription { get; }

        public long Id
        {
            get { return DeviceDescription.Id; }
        }

        /// <summary>
        /// Null until Commands is first read.
        /// </summary>
        ObservableCollection<ICommand> _commands;
        private string _deviceMessage;

        [UiAspect]
        public string DeviceMessage
        {
            get { return _deviceMessage; }
            set
            {
                // Every assignment raises a change notification, even when the new text equals the
                // old.
                _deviceMessage = value;
                OnPropertyChanged(nameof(DeviceMessage));
            }
        }


        [UiAspect]
        public Exception Error { get; set; }

        [UiAspect]
        public ObservableCollection<ICommand> Commands
        {
            get
            {
                // The collection is filled on first access rather than in the constructor, so the
                // derived class's constructor has finished before its InitializeCommands override
                // runs.
                if (_commands == null)
                {
                    _commands = new ObservableCollection<ICommand>();
                    InitializeCommands(_commands);
                }
                return _commands;
            }
        }
        
        protected abstract void InitializeCommands(ObservableCollection<ICommand> commands);

        protected WorkstationDevice(T deviceDescription, ViewModelContext context)
        {
            Context = context;
            DeviceDescription = deviceDescription;
            // The view model's model is just the record's numeric Id; the record itself is kept in
            // DeviceDescription.
            UpdateModel(deviceDescription.Id);
        }

        public string Code
        {
            get { return DeviceDescription.Code; }
        }

        public string Name
        {
            get { return DeviceDescription.Name; }
        }

        public float SortOrder
        {
            get { return DeviceDescription.SortOrder; }
        }

        public Color Color
        {
            get { return DeviceDescription.Color; }
        }
    }
}
