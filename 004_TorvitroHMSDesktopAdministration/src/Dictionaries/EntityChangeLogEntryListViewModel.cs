/*
 * Shows a paged, read-only history of entity changes for the current property. A page request sets
 * the filter's property, Take and Skip. Refresh then asks the infrastructure service for that page
 * plus a row count. The completion handler stores the count before handing the rows to the base
 * list. Creating and saving entries are not supported.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities.Logging;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
  public class EntityChangeLogEntryListViewModel : SearchableListViewModelCollection<EntityChangeLogEntryViewModel, BaseEntityChangeLogEntry, LoggingFilterViewModel>, ICanPageDataViewModel
  {
    private readonly IInfrastructureServiceAsync _infrastructureServiceAsync;

    public EntityChangeLogEntryListViewModel(IInfrastructureServiceAsync infrastructureServiceAsync
      , ISecurityAdminServiceAsync securityAdminServiceAsync
      , ViewModelContext context)
      : base(context, new LoggingFilterViewModel(context, securityAdminServiceAsync), true)
    {
      _infrastructureServiceAsync = infrastructureServiceAsync;
      // Primes the filter for the first page, so a load started before any paging request already
      // has Take and Skip set.
      PrepareFilterForSearch(0);
    }


    public void PrepareFilterForSearch(int pageNumber)
    {
      Filter.SystemId = Context.SecurityContext.CurrentPropertyId;
      Filter.Take = RowsPerPage;
      // Example: with 50 rows per page, page 2 gives Take 50 and Skip 100, which is rows 101 to
      // 150. Page numbers start at 0.
      Filter.Skip = RowsPerPage*pageNumber;
    }

    protected override EntityChangeLogEntryViewModel BuildViewModel(BaseEntityChangeLogEntry model)
    {
      return new EntityChangeLogEntryViewModel(model);
    }

    protected override BaseEntityChangeLogEntry CreateModel()
    {
      throw new System.NotSupportedException();
    }

    /// <summary>
    /// The force flag is not read. Every call fetches the page described by the current filter,
    /// which is read from Filter.Model when the operation is built.
    /// </summary>
    protected override void Refresh(bool force)
    {
      Context.TaskManager.Execute(
              new Operation<EntityChangeLogEntriesWithTotalCountDto>("Loading the history of entity changes".Loc(),
                _infrastructureServiceAsync.GetEntityChangeLogWithTotalCountAsync(Filter.Model)), OnGetDataWithTotalCountComplete,
              Context.ExceptionHandler);
    }

    private void OnGetDataWithTotalCountComplete(EntityChangeLogEntriesWithTotalCountDto changeLogEntriesWithTotalCountDto)
    {
      TotalRowCount = changeLogEntriesWithTotalCountDto.RowCount;
      OnDataLoaded(changeLogEntriesWithTotalCountDto.EntityChangeLogEntries);
    }

    protected override Operation<List<BaseEntityChangeLogEntry>> GetAllTask()
    {
      // Wraps the synchronous GetEntityChangeLog call in a Task that is created here but not
      // started. It uses the same filter as Refresh but returns no total count.
      return new Operation<List<BaseEntityChangeLogEntry>>(
        "Loading the history of entity changes".Loc(),
        new Task<List<BaseEntityChangeLogEntry>>(() => _infrastructureServiceAsync.GetEntityChangeLog(Filter.Model)),
        false);
    }

    protected override Operation<List<BaseEntityChangeLogEntry>> SaveTask()
    {
      throw new System.NotSupportedException();
    }

    /// <summary>
    /// Paging entry point: prepares the filter for the requested page, then forces a reload.
    /// </summary>
    public void StartDataRequest(int pageNumber)
    {
      PrepareFilterForSearch(pageNumber);

      Refresh(true);
    }

     
    public int RowsPerPage { get { return 50; }}

    private int _totalRowCount;
    public int TotalRowCount
    {
      get { return _totalRowCount; }
      set
      {
        if (_totalRowCount == value)
          return;
        _totalRowCount = value;
        OnPropertyChanged(() => TotalRowCount);
      }
    }


  }
}
