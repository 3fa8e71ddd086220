/*
 * Backs a confirm dialog that gathers guest profiles to merge into one main profile. The main
 * profile is the first entry of SecondaryProfiles and is flagged IsMain. The other entries come
 * from the caller or from the main profile's MatchingProfiles. Users add profiles picked through
 * an autocomplete box whose filter hides anything already listed, and remove any listed entry
 * except the main one. Every change to the list re-queries the confirm command, which stays
 * disabled until the list holds the main profile plus at least one other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Prism.Commands;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles
{
    public class MergeGuestProfileViewModel : ConfirmDialogViewModel
    {
        private readonly ClientsModuleViewModelContext _context;
        private ClientsModuleAutoCompleteBoxRegistry _clientsModuleAutoCompleteBoxRegistry;
        private NamedCommand _cmdAddItem;
        private NamedCommand _cmdDeleteSelectedItem;
        private GuestProfileDtoViewModel _mainGuestProfile;
        private GuestProfileViewModel _newGuestProfile;
        private string _newGuestProfileText;
        private GuestProfileDtoViewModel _selectedItem;

        public MergeGuestProfileViewModel(ClientsModuleViewModelContext context,
            GuestProfileDtoViewModel mainGuestProfile,
            IEnumerable<GuestProfileDtoViewModel> secondaryProfiles = null,
            Action<ConfirmDialogViewModel> onConfirm = null) : base(Loc("MergingProfiles"), string.Empty, Loc("Merge"), Loc("CmdCancel"), onConfirm)
        {
            _context = context;
            _mainGuestProfile = mainGuestProfile;
            // The main profile is flagged before it is listed, because the delete command checks
            // IsMain and so will not offer to remove it.
            mainGuestProfile.IsMain = true;
            SecondaryProfiles = new ObservableCollection<GuestProfileDtoViewModel>
            {
                _mainGuestProfile
            };
            // Subscribed before the initial profiles are added, so that first fill also refreshes
            // the confirm button's state.
            SecondaryProfiles.CollectionChanged += SecondaryProfilesOnCollectionChanged;
            // With no explicit list, the profiles matched to the main one are offered for merging.
            if (secondaryProfiles == null)
                secondaryProfiles = mainGuestProfile.MatchingProfiles;
            if (secondaryProfiles != null)
            {
                // Each incoming profile is marked as non-main so it can be deleted from the list.
                foreach (GuestProfileDtoViewModel profile in secondaryProfiles)
                    profile.IsMain = false;
                SecondaryProfiles.AddRange(secondaryProfiles);
            }
        }

        /// <summary>
        ///     Вторичные профили гостей
        /// </summary>
        public ObservableCollection<GuestProfileDtoViewModel> SecondaryProfiles { get; }

        /// <summary>
        ///     Основной профиль гостя
        /// </summary>
        public GuestProfileDtoViewModel MainGuestProfile
        {
            get { return _mainGuestProfile; }
            // Replacing the main profile here changes neither the IsMain flags nor the list
            // contents.
            set
            {
                _mainGuestProfile = value;
                OnPropertyChanged("MainGuestProfile");
            }
        }

        /// <summary>
        ///     Выбранный вторичный профиль
        /// </summary>
        public GuestProfileDtoViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                OnPropertyChanged("SelectedItem");
                // Whether delete is enabled depends on the selection, so the command is re-queried
                // on every change.
                CmdDeleteSelectedItem.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        ///     Добавить выбранный профиль в список объединяемых профилей
        /// </summary>
        public NamedCommand CmdAddItem => _cmdAddItem ?? (_cmdAddItem = new NamedCommand(Loc("Add new"),
            new DelegateCommand(CmdAddItemExecute,
                CmdAddItemCanExecute)).WithKind(CommandKind.Default));

        /// <summary>
        ///     Удалить выбранный профиль из списка объединяемых профилей
        /// </summary>
        public NamedCommand CmdDeleteSelectedItem => _cmdDeleteSelectedItem ?? (_cmdDeleteSelectedItem = new NamedCommand(Loc("Delete selected"),
            new DelegateCommand(CmdDeleteSelectedItemExecute,
                CmdDeleteSelectedItemCanExecute)).WithIcon("\uF014", false));

        public ClientsModuleAutoCompleteBoxRegistry ClientsModuleAutoCompleteBoxRegistry
        {
            get
            {
                if (_clientsModuleAutoCompleteBoxRegistry == null)
                {
                    _clientsModuleAutoCompleteBoxRegistry = new ClientsModuleAutoCompleteBoxRegistry(_context);
                    // The predicate reads SecondaryProfiles each time it runs. Profiles added or
                    // removed later are therefore hidden or shown again without rebuilding the
                    // registry.
                    _clientsModuleAutoCompleteBoxRegistry.SetGuestProfileFilterPredicate(
                        p => SecondaryProfiles.All(sp => sp.Id != p.Id));
                }
                return _clientsModuleAutoCompleteBoxRegistry;
            }
        }

        public string NewGuestProfileText
        {
            get { return _newGuestProfileText; }
            set
            {
                _newGuestProfileText = value;
                OnPropertyChanged("NewGuestProfileText");
                CmdAddItem.RaiseCanExecuteChanged();
            }
        }

        public GuestProfileViewModel NewGuestProfile
        {
            get { return _newGuestProfile; }
            set
            {
                _newGuestProfile = value;
                OnPropertyChanged("NewGuestProfile");
                CmdAddItem.RaiseCanExecuteChanged();
            }
        }

        #region Events

        private void SecondaryProfilesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            CmdCloseDialog.RaiseCanExecuteChanged();
        }

        protected override bool CmdCloseDialogCanExecute(bool? arg)
        {
            // Only confirmation is restricted; cancelling falls through to the base rule. Example:
            // the main profile alone gives Count 1, so confirm stays disabled, while the main
            // profile plus one match gives Count 2 and enables it.
            if (arg == true)
            {
                return _mainGuestProfile != null && SecondaryProfiles != null && SecondaryProfiles.Count > 1;
            }
            return base.CmdCloseDialogCanExecute(arg);
        }
        #endregion

        #region Methods
        private bool CmdAddItemCanExecute()
        {
            return NewGuestProfile != null;
        }

        private bool CmdDeleteSelectedItemCanExecute()
        {
            return SelectedItem != null && !SelectedItem.IsMain;
        }

        private void CmdDeleteSelectedItemExecute()
        {
            if (SelectedItem != null)
            {
                SecondaryProfiles.Remove(SelectedItem);
            }
        }

        private void CmdAddItemExecute()
        {
            // A profile already in the list, matched by Id, is ignored, so repeated clicks do not
            // create duplicates.
            if (SecondaryProfiles.Any(p => p.Id == NewGuestProfile.Id))
                return;
            // The list holds DTO wrappers, so a lightweight DTO is built from the picked full
            // profile, copying only a subset of its fields. The balance and document fields stay
            // null when the profile has no balance or document data.
            var dto = new GuestProfileDto
            {
                Id = NewGuestProfile.Id,
                Balance = NewGuestProfile.Balance?.Amount,
                BalanceCurrencyId = NewGuestProfile.Balance?.CurrencyId,
                GenericNo = NewGuestProfile.GenericNo,
                FirstName = NewGuestProfile.FirstName,
                MiddleName = NewGuestProfile.MiddleName,
                LastName = NewGuestProfile.LastName,
                BirthDate = NewGuestProfile.BirthDate,
                DocumentNumber = NewGuestProfile.DocumentData?.DocumentNumber,
                DocumentSeries = NewGuestProfile.DocumentData?.DocumentSeries
            };
            SecondaryProfiles.Add(new GuestProfileDtoViewModel(_context, dto));
        }

        #endregion
    }
}
