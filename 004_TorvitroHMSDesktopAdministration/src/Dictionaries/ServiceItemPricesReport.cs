/*
 * Moves service prices between the service-item list and an Excel sheet, using one row per service
 * variant. Save flattens each service item into rows, repeating the item's group, name, code and
 * transaction code on every variant row, and then writes the file. ApplyToServiceItemList reads
 * Rows back and merges them in. It matches items by code and variants by name, adds any that are
 * missing, and resolves group, transaction-code and currency texts against the context
 * dictionaries. An ExcelImportException is thrown as soon as any of these is not found. Rows must
 * already hold data when ApplyToServiceItemList runs. If Rows is null, it does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Excel;
using Torvitro.HMS.Shared;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
  /// <summary>
  /// One sheet line per variant. The attribute texts are the column headers, and the item-level
  /// fields repeat for each variant of the same item.
  /// </summary>
  public class ServiceItemPricesReportRow
  {
    [ExcelColumnInfo("Group")]
    public string ServiceItemGroupName { get; set; }

    [ExcelColumnInfo("Service name")]
    public string ServiceItemName { get; set; }

    [ExcelColumnInfo("Service code")]
    public string ServiceItemCode { get; set; }

    [ExcelColumnInfo("Service variant")]
    public string ServiceItemVariantName { get; set; }

    [ExcelColumnInfo("Is default?")]
    public bool IsDefault { get; set; }

    [ExcelColumnInfo("Price")]
    public decimal Price { get; set; }

    [ExcelColumnInfo("Currency")]
    public string CurrencyCode { get; set; }

    [ExcelColumnInfo("Free price?")]
    public bool IsPriceChangeable { get; set; }

    [ExcelColumnInfo("TransactionCode")]
    public string TransactionCode { get; set; }
  }


  public class ServiceItemPricesReport : ExcelFile<ServiceItemPricesReportRow>
  {
    /// <summary>
    /// Supplies the dictionaries and the property's local currency that the import resolves
    /// against.
    /// </summary>
    private ViewModelContext _viewModelContext;

    public ServiceItemPricesReport(ViewModelContext viewModelContext)
    {
      _viewModelContext = viewModelContext;
    }

    public void Save(IEnumerable<ServiceItemViewModel> data, string filename)
    {
      // Rows is replaced, not appended to, so each Save writes only the data passed in. An item
      // with no variants produces no row at all.
      Rows = new List<ServiceItemPricesReportRow>();

      foreach (var serviceItemModel in data)
      {
        foreach (var serviceItemVariantModel in serviceItemModel.ServiceVariants)
        {
          // A missing transaction code is written as a null cell. The price cell takes the
          // variant's Price.Amount.
          var serviceItemPricesReportRow = new ServiceItemPricesReportRow
            {
              ServiceItemGroupName = serviceItemModel.ServiceGroup.Name,
              ServiceItemName = serviceItemModel.Name,
              ServiceItemCode = serviceItemModel.Code,
              ServiceItemVariantName = serviceItemVariantModel.Name,
              IsDefault = serviceItemVariantModel.IsDefault,
              IsPriceChangeable = serviceItemVariantModel.AllowCustomPrice,
              CurrencyCode = serviceItemVariantModel.Currency.Code,
              Price = serviceItemVariantModel.Price.Amount,
              TransactionCode = serviceItemModel.TransactionCode == null ? null : serviceItemModel.TransactionCode.Code
            };

          Rows.Add(serviceItemPricesReportRow);
        }
      }

      // Writes the Rows just built through the ExcelFile base.
      Save(filename);

    }

    public void ApplyToServiceItemList(ServiceItemListViewModel viewModelList)
    {
      if (Rows == null) return;

      foreach (var reportRow in Rows)
      {
        // Items are matched on code. SingleOrDefault throws if two items in the list share the
        // same code.
        var inserted = viewModelList.SingleOrDefault(a => a.Code == reportRow.ServiceItemCode);

        if (inserted == null)
        {
          // OpenOnAdd is cleared only for this AddNewItem call and is set back to true afterwards,
          // whatever its earlier value was.
          viewModelList.OpenOnAdd = false;
          inserted = viewModelList.AddNewItem();
          // Variants that AddNewItem may have created are dropped, so the item's variants come
          // only from sheet rows.
          if (inserted.ServiceVariants.Any())
          {
            inserted.ServiceVariants.Clear();
          }
          viewModelList.OpenOnAdd = true;


          // Only new items get the ServiceItem type and the row's code. Existing items keep their
          // own.
          inserted.ApplicationType = ServiceItemApplicationType.ServiceItem;
          inserted.Code = reportRow.ServiceItemCode;
        }

        // The name is overwritten on every row, so with several rows per item, the last row's name
        // wins.
        inserted.Name = reportRow.ServiceItemName;

        // An empty group cell leaves the item's current group unchanged.
        if (!string.IsNullOrEmpty(reportRow.ServiceItemGroupName))
        {
          var serviceGroup = _viewModelContext.Dictionaries.ServiceGroup.SingleOrDefault(a => a.Name == reportRow.ServiceItemGroupName);
          if (serviceGroup == null)
          {
            throw new ExcelImportException(Loc("Downloading the file of the services"),
                                           Loc("The group of services can not be found") + ": " + reportRow.ServiceItemGroupName);
          }

          inserted.ServiceGroup = serviceGroup;
        }


        if (!string.IsNullOrEmpty(reportRow.TransactionCode))
        {
          // A leading "!" is stripped before lookup, so "!ABC" and "ABC" find the same code. The
          // error message still shows the raw cell value.
          string tranCodeValue = reportRow.TransactionCode.StartsWith("!") ? reportRow.TransactionCode.Substring(1) : reportRow.TransactionCode;
          var transactionCode = _viewModelContext.Dictionaries.TransactionCode.SingleOrDefault(a => a.Code == tranCodeValue);
          if (transactionCode == null)
          {
            throw new ExcelImportException(Loc("Downloading the file of the services"),
                                           Loc("The transaction code can not be found") + ": " + reportRow.TransactionCode);
          }

          inserted.TransactionCode = transactionCode;
        }


        // Variants are matched by name within this one item, so each sheet row updates or adds
        // exactly one variant.
        var insertedServiceItemVariantModel = inserted.ServiceVariants.SingleOrDefault(a => a.Name == reportRow.ServiceItemVariantName);

        if (insertedServiceItemVariantModel == null)
        {
          // NOTE: Специально сделано так. Сразу вызвать конструктор небезопасно, будет много чего наизменяетто. AddNewItem новые значения по умолчанию добавляет и предоставляет возможность задать еще перед добавлением.
          insertedServiceItemVariantModel = inserted.ServiceVariants.AddNewItem();

          // New variants start with PostingSchema None. Existing variants keep theirs.
          insertedServiceItemVariantModel.PostingSchema = ServiceItemVariantPostingSchema.None;
        }

        insertedServiceItemVariantModel.Name = reportRow.ServiceItemVariantName;
        insertedServiceItemVariantModel.IsDefault = reportRow.IsDefault;
        insertedServiceItemVariantModel.AllowCustomPrice = reportRow.IsPriceChangeable;

        // NOTE: Если валюта не задана специально используем локальную валюту
        CurrencyViewModel currency = _viewModelContext.CurrentProperty.LocalCurrency;
        if (!string.IsNullOrEmpty(reportRow.CurrencyCode))
        {
          // A currency code that is given but not found throws; it does not fall back to the local
          // currency.
          currency = _viewModelContext.Dictionaries.Currency.SingleOrDefault(a => a.Code == reportRow.CurrencyCode);
          if (currency == null)
          {
            throw new ExcelImportException(Loc("Downloading the file of the services"),
                                           Loc("The currency can not be found") + ": " + reportRow.CurrencyCode);
          }
        }

        insertedServiceItemVariantModel.Currency = currency;
        // The imported price goes into ItemCost, while Save exports Price.Amount.
        insertedServiceItemVariantModel.ItemCost = reportRow.Price;
      }
    }
  }
}
