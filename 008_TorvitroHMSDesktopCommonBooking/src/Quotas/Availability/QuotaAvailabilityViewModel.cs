/*
 * Builds the availability matrices shown for one quota: one per stay charge unit (nights, days,
 * hours) that has any room types to show. It also exposes a command that runs a release-blocks
 * action supplied by the caller. Items is built lazily from the context Model and the quota's
 * items. Each unit goes through GetAvailabilityViewModelForStayUnit, which picks the room types
 * and the time grid. MainCommands and CmdReleaseBlocks are created on first read and cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Availability;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Prism.Commands;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Booking.Quotas.Availability
{
  public class QuotaAvailabilityViewModel : ContextAwareViewModel<AvailabilityModel>
  {
    /// <summary>
    /// Maps localized matrix titles to the stay charge unit each matrix covers; Items walks this
    /// map to decide which matrices to try building.
    /// </summary>
    private readonly Dictionary<string, StayChargeUnit> _stayChargeUnits =
      new Dictionary<string, StayChargeUnit>
      {
        {
          "Daily blocks (nights)".Loc(),
          StayChargeUnit.Night
        },
        {
          "Daily blocks (days)".Loc(),
          StayChargeUnit.Day
        },
        {
          "Hourly blocks".Loc(),
          StayChargeUnit.Hour
        }
      };

    private readonly Quota _quota;
    private readonly Action _releaseBlocksAction;

    private ObservableCollection<AvailabilityMatrixViewModel> _items;
    private IList<NamedCommand> _mainCommands;
    private NamedCommand _cmdReleaseBlocks;

    public QuotaAvailabilityViewModel(ViewModelContext context, Quota quota,
      Action releaseBlocksAction)
      : base(context)
    {
      this._quota = quota;
      _releaseBlocksAction = releaseBlocksAction;
    }

    [ChildViewModel]
    public ObservableCollection<AvailabilityMatrixViewModel> Items
    {
      get
      {
        // The list stays null until Model is set, so a read before the model arrives returns null
        // and a later read builds the list; once built, it is not rebuilt.
        if (_items == null && Model != null)
        {
          _items = new ObservableCollection<AvailabilityMatrixViewModel>();

          foreach (var poolItem in _stayChargeUnits)
          {
            var model = GetAvailabilityViewModelForStayUnit(poolItem.Key, poolItem.Value);

            // A unit with no room types yields no matrix, so the list may hold fewer than three
            // entries.
            if (model != null)
            {
              _items.Add(model);
            }
          }
        }

        return _items;
      }
    }

    public string Title => "Test";

    private AvailabilityMatrixViewModel GetAvailabilityViewModelForStayUnit(string title,
      StayChargeUnit stayChargeUnit)
    {
      // _quota is dereferenced without a check, so the quota must be non-null by the time Items is
      // first read; this collects the distinct room types of quota items charged in this unit.
      var rooms =
        _quota.QuotaItems
          .Where(qi => qi.StayChargeUnit == stayChargeUnit)
          .Select(qi => qi.RoomTypeId)
          .Distinct()
          .ToArray();

      // Night matrices also take every model row whose resource appears in no quota item of any
      // unit. For example, quota items Night A and Hour B with model rows A, B and C give Night
      // rooms A and C, Hour rooms B, and no Day matrix.
      if (stayChargeUnit == StayChargeUnit.Night)
      {
        rooms =
          rooms
            .Union(Model.Rows
              .Where(r => _quota.QuotaItems.All(qi => qi.RoomTypeId != r.Resource.ResourceId))
              .Select(r => r.Resource.ResourceId))
            .Distinct()
            .ToArray();
      }

      if (rooms.Any())
      {
        // Day blocks are aligned to the property's check-in time for that unit, while night and
        // hour blocks use its check-out time.
        var baseTime = stayChargeUnit == StayChargeUnit.Day
          ? Context.CurrentProperty.Model.GetCheckinTime(stayChargeUnit)
          : Context.CurrentProperty.Model.GetCheckoutTime(stayChargeUnit);

        var result = new AvailabilityMatrixViewModel("Room type".Loc(), Context,
          new DiscreteAvailabilityModel(Model, _quota.Range,
            stayChargeUnit == StayChargeUnit.Hour
              ? DateInterval.Hour
              : DateInterval.Day,
            baseTime,
            rooms,
            true),
          null, 0, true, rooms)
        {
          Title = title
        };

        return result;
      }

      return null;
    }

    public IList<NamedCommand> MainCommands =>
      _mainCommands ?? (_mainCommands = InitMainCommands());

    /// <summary>
    /// The command is enabled only when a release action was supplied, and execute also guards the
    /// call with a null-conditional.
    /// </summary>
    public NamedCommand CmdReleaseBlocks =>
      _cmdReleaseBlocks ?? (_cmdReleaseBlocks =
        new NamedCommand("Release room blocks".Loc(), new DelegateCommand(CmdReleaseBlocksExecute,
          () => _releaseBlocksAction != null)));

    private void CmdReleaseBlocksExecute()
    {
      _releaseBlocksAction?.Invoke();
    }

    private IList<NamedCommand> InitMainCommands()
    {
      var result = new List<NamedCommand>
      {
        CmdReleaseBlocks
      };

      return result;
    }
  }
}
