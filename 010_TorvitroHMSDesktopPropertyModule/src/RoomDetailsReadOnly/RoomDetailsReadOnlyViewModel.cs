/*
 * Shows a room as a read-only card built on RoomViewModel. It clears the main commands, makes
 * SaveModel do nothing, and makes cancel close the card together with its parent. The room's
 * cleaning assignments load lazily on the first read of Cleanings. That read returns an empty list
 * at once and starts an asynchronous request, filtered by property and room, through TaskManager.
 * GetCleaningsComplete then replaces the list with view models sorted newest first, through the
 * setter so that bindings refresh.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.PropertyModule.Cleaning;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using System;
using System.Windows;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;
using LocServ = Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.PropertyModule.RoomDetailsReadOnly
{
    public class RoomDetailsReadOnlyViewModel : RoomViewModel, IHasSelectedTab
    {
        private readonly IPropertyServiceAsync _propertyServiceAsync;
        private readonly IClientContext _clientContext;
        /// <summary>
        /// Null means the cleanings have not been requested yet, and a non-null value stops any
        /// further request.
        /// </summary>
        public List<CleaningAssignmentViewModel> _cleanings = null;

        public RoomDetailsReadOnlyViewModel(Room model, ViewModelContext context, IPropertyServiceAsync propertyServiceAsync, IClientContext clientContext)
            : base(model, context)
        {
            _propertyServiceAsync = propertyServiceAsync;
            _clientContext = clientContext;
            UpdateModel(model);
        }

        [UiAspect]
        public List<CleaningAssignmentViewModel> Cleanings
        {
            get
            {
                // The empty list is stored before the request starts, so reads made while loading
                // is pending don't start a second request. Without a property service the getter
                // returns null.
                if (_cleanings == null && _propertyServiceAsync != null)
                {
                    _cleanings = new List<CleaningAssignmentViewModel>();
                    TaskManager.Execute(
                        new Operation<List<CleaningAssignmentDto>>(LocServ.Loc("Load room assignment"),
                            _propertyServiceAsync.GetCleaningAssignmentsAsync(new CleaningInfoFilter()
                            {
                                PropertyId = PropertyId,
                                RoomId = Id
                            })), GetCleaningsComplete);
                }
                return _cleanings;
            }
            set
            {
                _cleanings = value;
                OnPropertyChanged("Cleanings");
            }
        }

        protected override void InitializeMainCommands(ObservableCollection<ICommand> mainCommands)
        {
            // Clears the main commands without calling the base implementation, which leaves the
            // card with no main commands.
            mainCommands.Clear();

        }
        protected override void InitializeContextCommands(ObservableCollection<ICommand> commands)
        {
            base.InitializeContextCommands(commands);
        }
        protected override void CmdCancelExecute()
        {
            Close(force: true, closeParent: true);
        }


        /// <summary>
        /// Does nothing, so nothing is persisted and successCallback is never invoked.
        /// </summary>
        public override void SaveModel(bool keepCardOpen = false, Action successCallback = null)
        {
            //Hide from readonly edit

        }

        protected override void OnModelLoaded(Room model)
        {
            base.OnModelLoaded(model);

        }

        public override void FinishInitialization()
        {
            base.FinishInitialization();
        }

        protected override void OnModelUpdated()
        {
            base.OnModelUpdated();
        }

        [UiAspect]
        public int SelectedTab { get; set; }

        private void GetCleaningsComplete(List<CleaningAssignmentDto> cp)
        {
            // Each DTO is wrapped with the client context and the context's dictionaries, then
            // ordered by CreatedDate with the newest first.
            Cleanings = new List<CleaningAssignmentViewModel>(
                cp.Select(cad => new CleaningAssignmentViewModel(_clientContext, Context.Dictionaries, cad)).OrderByDescending(ca => ca.CreatedDate));
        }
    }
}
