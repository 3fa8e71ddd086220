/*
 * Edits a rate in the administration module. It layers server-backed variant operations, Excel
 * import and export of variant and package prices, package propagation and daily-price handling on
 * top of RateViewModel. Server results flow back through UpdateModel, which rebuilds the variant
 * view models and keeps the current variant selected. Room-type collection changes and matrix cell
 * events are relayed to every variant's matrix. Before saving, the daily rate is created,
 * refreshed or marked deleted to match UseDailyPrices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Logging;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.AdministrationModule.Rate;
using Torvitro.HMS.Desktop.AdministrationModule.Rate.DailyRate;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Unity;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Linq;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
	using Rate = Torvitro.HMS.Entities.Dictionaries.Rate;
	public class RateAdminViewModel : RateViewModel
	{
		protected static readonly ILog Log = LogManager.GetLogger(typeof (RateAdminViewModel));
		/// <summary>
		/// Used for load, save, add-variant and import calls. It is set only by the four-argument
		/// constructor.
		/// </summary>
		protected IAdministrationServiceAsync AdministrationService;
		private NamedCommand _cmdApplyPackages;
		private NamedCommand _cmdExportPackagePrices;
		private NamedCommand _cmdExportVariants;
		private NamedCommand _cmdImportPackagePrices;
		private NamedCommand _cmdImportVariants;
		private DelegateCommand _cmdAddVariant;
		private DelegateCommand _cmdDeleteSelectedVariant;
		private RateVariantViewModel _selectedVariant;
		private DailyRateViewModel _dailyRate;
		/// <summary>
		/// Re-entrancy flag for OnMatrixCellChanged. Copying values into other variants' cells may
		/// raise the same event again, and this flag stops that from cascading.
		/// </summary>
		private bool _updating;
		/// <summary>
		/// Cached on first read. Nothing in this class clears it.
		/// </summary>
		private List<RateRecordViewModel> _rateRecords;

		public override bool AreTagsSupported { get;  } = true;

		/// <summary>
		/// Applies the model through this class's UpdateModel once the service is set. A new rate
		/// therefore gets its default date range here. This constructor does not subscribe to
		/// MatrixCellChangedEvent.
		/// </summary>
		public RateAdminViewModel( Rate model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService )
			: base( model, context )
		{
			WithInfrastructureService( infrastructureService );
			AdministrationService = administrationService;
			UpdateModel( model );
		}

		[ChildViewModel]
		public RateVariantViewModel SelectedVariant
		{
			// Falls back lazily to the first variant, so the detail pane shows something as soon
			// as variants exist.
			get
			{
				if ( _selectedVariant == null && RateVariants.Count > 0 )
				{
					_selectedVariant = RateVariants.First();
				}
				return _selectedVariant;
			}
			set
			{
				_selectedVariant = value;
				OnPropertyChanged( nameof(SelectedVariant) );
				// Admin variants get their base variant copied into the temporary field, which
				// gives any pending edit of it a fresh starting value.
				var rava = _selectedVariant as RateVariantAdminViewModel;
				if ( rava != null )
				{
					rava.TempBaseRateVariant = rava.BaseRateVariant;
				}
				// Delete is enabled only while a variant is selected, so its state must be
				// re-evaluated on every change of selection.
				CmdDeleteSelectedVariant.RaiseCanExecuteChanged();
			}
		}

		public NamedCommand CmdExportPackagePrices
		{
			get { return _cmdExportPackagePrices ?? ( _cmdExportPackagePrices = new NamedCommand( "Unload the package prices".Loc(), new DelegateCommand( CmdExportPackagePricesExecute ) ).WithIcon( "\uF019", true ) ); }
		}

		public NamedCommand CmdImportPackagePrices
		{
			get { return _cmdImportPackagePrices ?? ( _cmdImportPackagePrices = new NamedCommand( "Download the package prices".Loc(), new DelegateCommand( CmdImportPackagePricesExecute ) ).WithIcon( "\uF093", true ) ); }
		}

		public NamedCommand CmdImportVariants
		{
			get { return _cmdImportVariants ?? ( _cmdImportVariants = new NamedCommand( "Unload the rates prices".Loc(), new DelegateCommand( CmdImportVariantsExecute ) ).WithIcon( "\uF093", true ) ); }
		}

		public NamedCommand CmdExportVariants
		{
			get { return _cmdExportVariants ?? ( _cmdExportVariants = new NamedCommand( "Выгрузить цены тарифа", new DelegateCommand( CmdExportVariantsExecute ) ).WithIcon( "\uF019", true ) ); }
		}

		/// <summary>
		/// Writes this rate's variant prices to an xlsx file. The suggested name is the localized
		/// "Prices" plus the rate code.
		/// </summary>
		private void CmdExportVariantsExecute()
		{
			var dlg = new SaveFileDialog
			{
				Filter = "Excel files (*.xlsx)|*.xlsx",
				FileName = "Prices".Loc() + " " + Code + ".xlsx"
			};

			if ( dlg.ShowDialog() == true )
			{
				var rpt = new RatePricesReport( Dictionaries, this );
				rpt.SaveToExcel( dlg.FileName );
			}
		}

		public MonthlyPostingMode MonthlyPostingMode
		{
			get { return Model.MonthlyPostingMode; }
			set
			{
				Model.MonthlyPostingMode = value;
				OnPropertyChanged( nameof(MonthlyPostingMode) );
			}
		}

		[AffectedByProperties( "StayChargeUnit" )]
		public bool MonthlyPostingModeAvailable
		{
			// True only when the stay is charged per month. The attribute declares the dependency
			// on StayChargeUnit, so bindings are told to refresh this value.
			get { return ( StayChargeUnit == StayChargeUnit.Month ); }
		}

		/// <summary>
		/// Reads variant prices from the chosen file into this view model and flags unsaved
		/// changes. Nothing is sent to the server until the rate is saved. Only IOException is
		/// caught and reported; any other exception propagates.
		/// </summary>
		private void CmdImportVariantsExecute()
		{
			var dlg = new OpenFileDialog { Filter = "Excel files (*.xlsx)|*.xlsx" };

			if ( dlg.ShowDialog() == true )
			{
				try
				{
					var ix = new RatePricesReport( Dictionaries, AdministrationService, dlg.FileName );
					ix.ApplyToRate( this );
					HasChanges = true;
					Context.NotificationsManager.Show( NotificationLevel.Info, "Downloading the prices by the variants".Loc(), "Downloading the price of variants has been completed successfully".Loc() );
				}
				catch ( IOException ex )
				{
					Context.NotificationsManager.Show( NotificationLevel.Error, "An error while opening the file".Loc(), ex.Message, ex.StackTrace );
				}
			}
		}



		/// <summary>
		/// Current business date of the property the user is working in.
		/// </summary>
		public DateTime PropertyCurrentDate { get { return Context.Dictionaries.Property.Get( Context.SecurityContext.CurrentPropertyId ).CurrentDate; } }

		public DelegateCommand CmdAddVariant
		{
			get { return _cmdAddVariant ?? ( _cmdAddVariant = new DelegateCommand( CmdAddVariantExecute ) ); }
		}

		public DelegateCommand CmdDeleteSelectedVariant
		{
			get { return _cmdDeleteSelectedVariant ?? ( _cmdDeleteSelectedVariant = new DelegateCommand( CmdDeleteSelectedVariantExecute, CmdDeleteSelectedVariantCanExecute ) ); }
		}

		private void CmdAddVariantExecute()
		{
			// The server returns the whole rate with the new variant. After UpdateModel has
			// rebuilt the variants, the last one is taken to be the new one.
			ExecuteServerOperation( new Operation<Rate>( "Adding the variant".Loc(), AdministrationService.AddRateVariantAsync( Model ) ),
				() =>
				{
					SelectedVariant = RateVariants.Last();
				} );
		}

		/// <summary>
		/// Deletion is only a mark on the model, so the variant disappears from the list
		/// immediately but is removed when the rate is saved, as the confirmation text says.
		/// </summary>
		private void CmdDeleteSelectedVariantExecute()
		{
			var message = "Variant of the rate".Loc() + " '" + SelectedVariant.Name + "' " + "will be deleted and all the information about it will be lost after saving. Delete the rate variant?".Loc();
			var dialog = new ConfirmDialogViewModel( "Deleting the rate variant".Loc(), message, "Delete".Loc(), "Cancel".Loc() );
			bool? result = Context.ModalDialogService.ShowDialog( dialog );
			if ( result == true )
			{
				SelectedVariant.Model.MarkDeleted( true );
				RateVariants = null;
				HasChanges = true;
			}
		}

		private bool CmdDeleteSelectedVariantCanExecute()
		{
			return ( SelectedVariant != null );
		}

		/// <summary>
		/// Exports package prices from the raw Model rather than from the view model, unlike the
		/// variant export.
		/// </summary>
		private void CmdExportPackagePricesExecute()
		{
			var dlg = new SaveFileDialog()
			{
				Filter = "Excel files (*.xlsx)|*.xlsx",
				FileName = "Packages".Loc() + " " + Code + ".xlsx"
			};

			if ( dlg.ShowDialog() == true )
			{
				var rpt = new RatePackagePriceInfoReport( Dictionaries, Model );
				rpt.SaveToExcel( dlg.FileName );
			}
		}

		private void CmdImportPackagePricesExecute()
		{
			var dlg = new OpenFileDialog { Filter = "Excel files (*.xlsx)|*.xlsx" };

			if ( dlg.ShowDialog() == true )
			{
				try
				{
					var rpt = new RatePackagePriceInfoReport( Dictionaries, dlg.FileName );
					rpt.ApplyToRate( Model );
					HasChanges = true;
					Context.NotificationsManager.Show( NotificationLevel.Info, "Downloading the package prices".Loc(), "Download the package prices has been completed successfully".Loc() );
				}
				catch ( IOException ex )
				{
					Context.NotificationsManager.Show( NotificationLevel.Error, "An error while opening the file".Loc(), ex.Message, ex.StackTrace );
				}
			}
		}

		/// <summary>
		/// Every variant view model is created as an admin variant. The casts in
		/// ApplicableRoomTypes_CollectionChanged rely on this.
		/// </summary>
		protected override RateVariantViewModel NewRateVariantViewModel( RateViewModel rate, RateVariant rv, ViewModelContext context )
		{
			return new RateVariantAdminViewModel( rate, rv, Context, AdministrationService, EventAggregator );
		}

		protected override Operation<Rate> GetLoadOperation()
		{
			return new Operation<Rate>( "Loading the rate".Loc(), AdministrationService.GetRateByIdAsync( Id ) );
		}

		/// <summary>
		/// Wraps the synchronous SaveRates call in a task that is created here but not started. The
		/// first rate returned, or null, becomes the result.
		/// </summary>
		protected override Operation<Rate> GetSaveOperation( NotificationContainer container )
		{
			return new Operation<Rate>(
				"Saving".Loc(),
				new Task<Rate>( () => AdministrationService.SaveRates( new[] { Model } ).FirstOrDefault() )
				);
		}

		public void ExecuteServerOperation( Operation<Rate> operation, Action onSuccessAction = null )
		{
			Context.TaskManager.Execute(
				operation,
				a => ServerOperationSuccessAction( a, onSuccessAction ),
				OnServerOperationError );
		}

		public void ExecuteConfirmableServerOperation( Func<NotificationContainer, Operation<Rate>> operationBuilder, Action onSuccessAction = null )
		{
			new NotifyableOperationsManager<Rate>( Context.TaskManager, Context.ModalDialogService ).ExecuteConfirmableOperationWithNoPayload( operationBuilder, a =>  ServerOperationSuccessAction( a, onSuccessAction ), OnServerOperationError );
		}

		/// <summary>
		/// The server's copy of the rate replaces the local one. HasChanges stays true so the user
		/// still has to save.
		/// </summary>
		private void ServerOperationSuccessAction( Rate rate, Action onSuccessAction )
		{
			UpdateModel( rate );
			HasChanges = true;

			if ( onSuccessAction != null )
			{
				onSuccessAction();
			}
		}

		protected override void InitializeMainCommands( ObservableCollection<ICommand> mainCommands )
		{
			base.InitializeMainCommands( mainCommands );
		    mainCommands.Add( CmdExportVariants );
		    mainCommands.Add( CmdImportVariants );
		}

		/// <summary>
		/// For a validation fault, the first entity in the fault detail replaces the model, so the
		/// form shows the server's version. A KnownFault supplies its own title and message;
		/// anything else shows a generic title with the full exception text. Returns true in every
		/// case.
		/// </summary>
		private bool OnServerOperationError( Exception arg )
		{
			string title, message;
			if ( arg is FaultException<ValidationFault<Rate>> )
			{
				var ex = arg as FaultException<ValidationFault<Rate>>;
				UpdateModel( ex.Detail.Entities.First() );
				title = "ValidationError".Loc();
				message = ex.Message;
			}
			else
			{
				var ex = arg as FaultException<KnownFault>;
				title = ex != null ? ex.Detail.Title : "НеизвестнаяОшибка".Loc();
				message = ex != null ? ex.Detail.Message : arg.ToString();
			}
			Context.NotificationsManager.Show( NotificationLevel.Error, title, message );
			return true;
		}

		protected override void OnApplicableRoomTypesCreated( ManyToManyNestedCollection<RateApplicableRoomType, RateApplicableRoomTypeViewModel, RoomTypeViewModel> coll )
		{
			base.OnApplicableRoomTypesCreated( coll );
			coll.CollectionChanged += ApplicableRoomTypes_CollectionChanged;
		}

		/// <summary>
		/// Keeps each variant's matrix rows in step with the applicable room types. An added room
		/// type gets a row in every variant if none exists, and a removed one has its row deleted.
		/// When no variants exist yet there is nothing to sync.
		/// </summary>
		private void ApplicableRoomTypes_CollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
		{
			if ( RateVariants == null || RateVariants.Count == 0 )
			{
				return;
			}

			if ( e.NewItems != null )
			{
				foreach ( RateApplicableRoomTypeViewModel rart in e.NewItems )
				{
					foreach ( RateVariantViewModel rv in AllRateVariants )
					{
						( (RateVariantAdminViewModel)rv ).CreateMatrixRowIfNotExists( rart.RoomType );
					}
				}
			}
			if ( e.OldItems != null )
			{
				foreach ( RateApplicableRoomTypeViewModel rart in e.OldItems )
				{
					foreach ( RateVariantViewModel rv in AllRateVariants )
					{
						( (RateVariantAdminViewModel)rv ).DeleteMatrixRow( rart.RoomType );
					}
				}
			}
		}

		/// <summary>
		/// This overload subscribes to matrix cell changes but does not set AdministrationService
		/// or call this class's UpdateModel.
		/// </summary>
		public RateAdminViewModel( Rate model, ViewModelContext context ) : base( model, context )
		{
			EventAggregator.GetEvent<MatrixCellChangedEvent>().Subscribe( OnMatrixCellChanged );
		}

		/// <summary>
		/// Raises a change notification for DailyRate only when the daily rate already has records.
		/// </summary>
		private void DailyPricesChanged( object obj )
		{
			if ( DailyRate?.RateRecords?.Any() == true )
			{
				OnPropertyChanged( nameof(DailyRate) );
			}
		}

		/// <summary>
		/// A null model is ignored entirely. The RateRecordPriceChanged subscription is made on
		/// every non-null update.
		/// </summary>
		public override void UpdateModel( Rate newModel )
		{
			if ( newModel == null )
			{
				return;
			}

			Context.EventAggregator.GetEvent<RateRecordPriceChanged>().Subscribe( DailyPricesChanged );

			// A new rate gets a default validity range from the property's current date to two
			// years after it.
			if ( newModel.IsNew )
			{
				var property = Context.Dictionaries.Property.Get( Context.SecurityContext.CurrentPropertyId );
				newModel.Range = new DateRange( property.CurrentDate, property.CurrentDate.AddYears( 2 ) );
			}

			// The selection is remembered before the base rebuilds the variant view models and is
			// then matched by model equality. It becomes null if no rebuilt variant matches.
			var rv = Model == null ? null : SelectedVariant;
			base.UpdateModel( newModel );
			if ( rv != null )
			{
				SelectedVariant = AllRateVariants.SingleOrDefault( a => a.Model.Equals( rv.Model ) );
			}
		}

		protected override void InitializeContextCommands( ObservableCollection<ICommand> commands )
		{
			base.InitializeContextCommands( commands );
			commands.Add( CmdExportPackagePrices );
			commands.Add( CmdImportPackagePrices );
		}

		public NamedCommand CmdApplyPackages
		{
			get { return _cmdApplyPackages ?? ( _cmdApplyPackages = new NamedCommand( "Apply to all variants".Loc(), new DelegateCommand( CmdApplyPackagesExecute ) ) ); }
		}

		/// <summary>
		/// Makes every variant matrix row carry exactly the rate's non-deleted applicable packages.
		/// A row package is matched by PackageId and relinked to its row; unmatched packages are
		/// added and surplus ones are flagged deleted. Example: the rate offers A and B (C deleted)
		/// and a row holds A and D. A is relinked, B is added and D is marked deleted.
		/// </summary>
		private void CmdApplyPackagesExecute()
		{
			if ( Model.RateVariants != null )
			{
				foreach ( var variant in Model.RateVariants )
				{
					if ( variant.MatrixRows != null )
					{
						foreach ( var row in variant.MatrixRows )
						{
							if ( row.Packages == null )
							{
								row.Packages = new List<RateVariantMatrixRowPackage>();
							}
							if ( Model.ApplicablePackages != null )
							{
								row.Packages.AddOrUpdateOrDelete(
									Model.ApplicablePackages
                                        .Where(p => !p.IsDeleted)
                                        .Select( p => new RateVariantMatrixRowPackage
									{
										PackageId = p.PackageId,
										RateVariantMatrixRow = row,
										RateVariantMatrixRowId = row.Id
									} ),
									( rp, p ) => rp.PackageId == p.PackageId,
									( rp, p ) =>
									{
										rp.PackageId = p.PackageId;
										rp.RateVariantMatrixRow = row;
										rp.RateVariantMatrixRowId = row.Id;
									},
									rp => rp.IsDeleted = true );
							}
						}
					}
				}
				// Reapplies the modified model so the variant view models reflect the new package
				// lists.
				UpdateModel( Model );
			}
		}

		private void OnMatrixCellChanged( RateVariantMatrixCellViewModel obj )
		{
			if ( _updating )
			{
				return;
			}

			try
			{
				_updating = true;

				// Keyboard state is queried only on an STA thread. Holding Left Ctrl while editing
				// copies the cell's value and formula to other variants. The target is the cell
				// with the same room type, guest class and starting guest count in every variant
				// except the edited cell's own.
				if ( Thread.CurrentThread.GetApartmentState() == ApartmentState.STA && Keyboard.IsKeyDown( Key.LeftCtrl ) )
				{
					foreach ( var v in RateVariants.Where( v => v.Model.Id != obj.Model.RateVariantMatrixRow.RateVariantId ) )
					{
						var r = v.MatrixRows.FirstOrDefault( mr => mr.RoomTypeId == obj.Row.RoomTypeId );

						if ( r != null )
						{
							var c = r.GetCellAt( obj.Column.GuestClass, obj.Column.ApplicableGuestCountFrom );
							c.CellValue = obj.CellValue;
							c.FormulaText = obj.FormulaText;
						}
					}
					return;
				}
			}
			finally
			{
				_updating = false;
			}
		}

		public List<RateRecordViewModel> RateRecords
		{
			get { return _rateRecords ?? ( _rateRecords = Model?.DailyRate?.RateRecords?.Select( r => new RateRecordViewModel( r, Dictionaries, Context ) ).ToList() ); }
		}

		public DailyRateViewModel DailyRate
		{
			get
			{
				// Built lazily, only when the model has both a daily-rate id and a loaded daily
				// rate. It covers StartDate to EndDate.
				if ( _dailyRate == null && Model.DailyRateId != null && Model.DailyRate != null )
				{
					_dailyRate = new DailyRateViewModel( Model.DailyRate, Context, new DateRange( StartDate, EndDate ) );
				}
				return _dailyRate;
			}
			set
			{
				if ( _dailyRate == value )
				{
					return;
				}
				_dailyRate = value;
				Model.DailyRate = value?.Model;
				// A daily rate not yet stored on the server has no usable id, so the foreign key
				// is left null.
				Model.DailyRateId = value?.Model.IsNew == true ? (long?)null : value?.Model.Id;
				OnPropertyChanged( nameof(DailyRate) );
			}
		}

		/// <summary>
		/// Runs before each save. With daily prices on, it ensures a daily rate exists (creating
		/// one tied to this rate), relinks the model to it and refreshes its prices. With daily
		/// prices off, any existing daily rate is marked deleted and its records are cleared.
		/// </summary>
		private void UpdateDailyRate()
		{
			if ( UseDailyPrices )
			{
				var dailyRate = DailyRate ?? ( DailyRate = new DailyRateViewModel( new DailyRate { Rate = Model, RateId = Model.Id }, Context, new DateRange( StartDate, EndDate ) ) );

				Model.DailyRate = dailyRate.Model;
				Model.DailyRateId = dailyRate.Model.IsNew ? (long?)null : dailyRate.Model.Id;
				dailyRate?.UpdatePrices();
			}
			else
			{
			    DailyRate?.Model.MarkDeleted( true );
                DailyRate?.ClearRateRecords();
			}
		}

		public override void SaveModel(bool keepCardOpen = false, Action successCallback = null)
		{
			// Must run before the base save so the daily-rate changes are part of the saved model.
			UpdateDailyRate();

			base.SaveModel( keepCardOpen, successCallback);
		}
	}
}
