/*
 * Change-tracking behaviour that wraps a ChangesAndErrorsTracker over one collection and forwards
 * its state to bindings. HasChanges, HasErrors and AllErrors read the current tracker. When
 * subscribed, the tracker's change and error events are re-raised as PropertyChanged and as this
 * class's own events. A load must be bracketed by OnBeforeDataLoaded and OnAfterDataLoaded, and a
 * successful save replaces the tracker with a clean one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
    public class TrackingListBehaviour : Quirco.Common.Mvvm.ViewModels.ViewModel, ITrackingListBehaviour
    {
        private readonly ISupportChangeTrackingCollection _trackingCollection;

        public TrackingListBehaviour(ISupportChangeTrackingCollection trackingCollection)
        {
            _trackingCollection = trackingCollection;
            // Starts with a clean tracker that is subscribed to events.
            SetupChangeTracker(false, false);
        }

        private ChangesAndErrorsTracker _changesAndErrorsTracker;
        public ChangesAndErrorsTracker ChangesAndErrorsTracker
        {
            get { return _changesAndErrorsTracker; }
            set
            {
                // PropertyChanged is raised only when a different tracker instance is assigned.
                if (_changesAndErrorsTracker == value)
                {
                    return;
                }
                _changesAndErrorsTracker = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Replaces the current tracker with a new one over the same collection. When
        /// subscribeToEvents is false, that tracker's changes no longer reach HasChangesChanged,
        /// ErrorsChanged or PropertyChanged.
        /// </summary>
        public void SetupChangeTracker(bool hasChanges, bool hasErrors, bool subscribeToEvents = true)
        {
            ChangesAndErrorsTracker = new ChangesAndErrorsTracker(hasChanges, hasErrors);
            ChangesAndErrorsTracker.AddObjects(_trackingCollection);

            if (subscribeToEvents)
            {                
                ChangesAndErrorsTracker.HasChangesChanged += ChangesAndErrorsTracker_HasChangesChanged;            
                ChangesAndErrorsTracker.ErrorsChanged += changesAndErrorsTracker_ErrorsChanged;
            }
        }

        /// <summary>
        /// The getter and setter both go to whichever tracker is current.
        /// </summary>
        public bool HasChanges
        {
            get { return ChangesAndErrorsTracker.HasChanges; }
            set { ChangesAndErrorsTracker.HasChanges = value; }
        }

        public event EventHandler HasChangesChanged;

        private void ChangesAndErrorsTracker_HasChangesChanged(object sender, EventArgs e)
        {
            OnHasChangesChanged(); 
        }

        protected virtual void OnHasChangesChanged()
        {
            OnPropertyChanged(nameof(HasChanges));
            HasChangesChanged?.Invoke(this, EventArgs.Empty);
        }
        

        public bool HasErrors
        {
            get {
                return ChangesAndErrorsTracker.HasErrors;                
            }
        }

        protected virtual void OnErrorsChanged(DataErrorsChangedEventArgs args)
        {
            OnPropertyChanged(nameof(HasErrors));
            ErrorsChanged?.Invoke(this, args);
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        
        [UiAspect]
        public IEnumerable<string> AllErrors
        {
            get { return ChangesAndErrorsTracker.AllErrors; }
        }

        private void changesAndErrorsTracker_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            OnErrorsChanged(e);
        }

        public void OnBeforeDataLoaded()
        {
            // The collection is detached before loading, so filling it is not recorded as user
            // edits.
            ChangesAndErrorsTracker.RemoveObjects(_trackingCollection);
        }

        public void OnAfterDataLoaded()
        {
            // The collection is reattached after loading and the flag is cleared, so the fresh
            // data counts as unchanged.
            ChangesAndErrorsTracker.AddObjects(_trackingCollection);
            HasChanges = false;
        }

        public void OnAfterSaveSuccess()
        {
            // The old tracker is disposed and replaced by a clean, subscribed one.
            ChangesAndErrorsTracker.Dispose();
            SetupChangeTracker(false, false);

            HasChanges = false;
        }

        
    }
}
