/*
 * Change-tracking behaviour that does nothing, for lists that should never report changes or
 * errors. Every lifecycle method is empty and no event is raised. HasChanges is a plain settable
 * flag, HasErrors stays false and AllErrors stays null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.Collections;
using Torvitro.HMS.BL.Contracts.Async;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
    public class NoTrackingListBehaviour : ITrackingListBehaviour
    {
        public void OnBeforeDataLoaded()
        {
         
        }

        public void OnAfterDataLoaded()
        {
      
        }

        public void OnAfterSaveSuccess()
        {
          
        }

        public void SetupChangeTracker(bool hasChanges, bool hasErrors, bool subscribeToEvents = true)
        {
 
        }

        public bool HasChanges { get; set; }

        public event EventHandler HasChangesChanged;

        public bool HasErrors { get; private set; }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public IEnumerable<string> AllErrors { get; private set; }
    }
}
