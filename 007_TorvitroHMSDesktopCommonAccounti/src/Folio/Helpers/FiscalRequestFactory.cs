/*
 * Builds the fiscal-printer request for one payment transaction. PrepareFiscalRequest fills the
 * header, cashier, customer contact, agent, check items and payments of an IFiscalPrinterRequest,
 * and it follows one of three paths. The first is a standalone FSV payment with no invoice. The
 * second is an invoice payment, which collects every regular payment of the invoice and merges its
 * revenue lines into check items. The third is any other standalone payment. The protected helpers
 * turn transactions into payments and check items and map dictionary enums to fiscal enums,
 * reading the dictionaries, cashier, tax schema id and optional folio held by the instance. After
 * the chosen path, shared post-processing normalises signs, regroups payments and settles each
 * item's payment kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Services;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities.Formulas;
using Quirco.Common.DeviceIntergration.Fiscals;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Infrastructure.Exceptions;
using SmartFormat;
using Quirco.SimpleLocalizer;
using Torvitro.HMS.BL.Contracts.Security;
using Quirco.Common.DeviceIntergration;
using Common.Logging;
using PaymentKind = Quirco.Common.DeviceIntergration.Fiscals.PaymentKind;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Helpers
{
    public class FiscalRequestFactory
    {
        /// <summary>
        /// Фолио
        /// </summary>
        protected readonly FolioViewModel Folio;

        /// <summary>
        /// Оператор
        /// </summary>
        private readonly TorvitroPrincipal _cachier;

        /// <summary>
        /// Справочники
        /// </summary>
        protected IDictionaryRegistry Dictionaries { get; }

        /// <summary>
        /// Id действующей схемы налогообложения
        /// </summary>
        private long _taxSchemaId;

        /// <summary>
        /// Конструктор фабрики фискальных запросов
        /// </summary>
        /// <param name="dictionaries">Справочники</param>
        public FiscalRequestFactory(IDictionaryRegistry dictionaries, TorvitroPrincipal cachier, FolioViewModel folio) : 
            this(dictionaries, cachier, folio.Model.TaxSchemaId)
        {
            // The schema id comes from folio.Model before this body runs, so a null folio fails in
            // the chained call.
            Folio = folio;
        }

        /// <summary>
        /// Конструктор фабрики фискальных запросов
        /// </summary>
        /// <param name="dictionaries">Справочники</param>
        /// <param name="taxSchemaId">Id действующей схемы налогообложения. Для инвойсов и ФСВ не указано</param>
        public FiscalRequestFactory(IDictionaryRegistry dictionaries, TorvitroPrincipal cachier, long taxSchemaId)
        {
            Dictionaries = dictionaries;
            _cachier = cachier;
            _taxSchemaId = taxSchemaId;
        }

        /// <summary>
        /// Подготавливает фискальный запрос на основании транзакции
        /// </summary>
        /// <param name="paymentTransaction">Транзакция</param>
        /// <param name="request">Подготавливаемый запрос</param>
        public void PrepareFiscalRequest(Transaction paymentTransaction, IFiscalPrinterRequest request, string emailOrPhone = null, bool? dontPrint = null)
        {
            // The header template comes from configuration. Its default is the localized invoice
            // text with a {GenericNo} placeholder, which Smart.Format then fills from the folio.
            if (Folio != null)
            {
                request.HeaderText = Smart.Format(
                ConfigurationManager.Get("FiscalCheqHeaderTemplate", "Invoice №{0}".LocFormat("{" + nameof(Entities.Invoice.GenericNo) + "}")),
                Folio);
            }

            var tc = Dictionaries.GetById<TransactionCode>(paymentTransaction.TransactionCodeId);

            // A payment with no invoice is refused when any property demands detailed
            // fiscalization, unless it is an FSV prepayment.
            if (paymentTransaction.Invoice == null
                && paymentTransaction.InvoiceId == null
                && tc.PaymentKind != Torvitro.HMS.Entities.Dictionaries.PaymentKind.FSV
                //для фискализации предоплаты детализация чека не обязательна
                && Dictionaries.GetAll<Property>().Any(p => p.Configuration.FolioSettings.RequireDetailedFiscalization == true))
            {
                throw new KnownException(
                    "Cannot fiscalize".Loc(),
                    "This payment requires detalization".Loc());
            }

            // Replaces any check already on the request; the check number is the invoice number
            // and the order number is the folio number reached through the pocket.
            request.Check = new FiscalCheck
            {
                CheckId = paymentTransaction.Invoice?.GenericNo,
                OrderNo = paymentTransaction.FolioPocket?.Folio?.GenericNo,
                DontPrint = dontPrint ?? false,
            };

            AgentInfo agent = null;
            // The check-level agent is touched only when the payment has a business unit; a unit
            // without an agent type leaves the agent null.
            if (paymentTransaction.BusinessUnitId.HasValue)
            {
                var ba = Dictionaries.GetById<BusinessUnit>(paymentTransaction.BusinessUnitId.Value);
                if (ba.AgentType.HasValue)
                {
                    agent = new AgentInfo
                    {
                        Type = ba.AgentType.Value,
                        Name = ba.Name,
                        Inn = ba.TaxIdentificationNumber,
                        Phone = ba.Phones,
                        Address = ba.Address
                    };
                }
                request.Check.Agent = agent;
            }

            // Ids of non-revenue codes, i.e. payment codes. The query is lazy and is re-run for
            // each Contains call below.
            var paymentTransactionCodeIds = Dictionaries.GetAll<TransactionCode>().Where(code => !code.IsRevenue).Select(code => code.Id);

            // Example: regular payments with business units 5 and 7 give two distinct units, so
            // this throws. Payments without a unit are not counted.
            if (paymentTransaction.Invoice?.Transactions != null
                && paymentTransaction.Invoice.Transactions
                    .Where(t => paymentTransactionCodeIds.Contains(t.TransactionCodeId) && t.CorrectionKind == CorrectionKind.Regular && t.BusinessUnitId != null)
                    .Select(t => t.BusinessUnitId)
                    .Distinct()
                    .Count() > 1)
            {
                throw new KnownException("Fiscalization error".Loc(),
                     "Payments with different agents cannot be in one check".Loc());
            }


            if (!string.IsNullOrEmpty(emailOrPhone))
            {
                // Any value containing '@' is treated as an email address; anything else is
                // treated as a phone number.
                if (emailOrPhone.Contains("@"))
                {
                    request.Check.CustomerEmail = emailOrPhone;
                }
                else
                {
                    request.Check.CustomerPhone = emailOrPhone;
                }
            }

            // The position is appended in parentheses, giving "Full Name (Position)". With no
            // cashier, the name part is empty.
            var clerkInfo = GetUserPosition();
            if (!string.IsNullOrEmpty(clerkInfo))
            {
                clerkInfo = $" ({clerkInfo})";
            }
            request.ClerkName = _cachier?.User.GetFullName() + clerkInfo;
            request.ClerkInn = _cachier?.UserProfile.TaxIdentificationNumber;

            // isAdvancePayment is set only on the standalone FSV path and withAdvancePayment only
            // on the invoice path; both, together with isFinalFiscalization, steer the item loop
            // below.
            var isInvoice = paymentTransaction.Invoice != null;
            var isAdvancePayment = false;
            var withAdvancePayment = false;
            bool isFinalFiscalization = false;


            // An FSV prepayment that is not yet fiscalized may not sit on an invoice together with
            // other transactions.
            if (tc.PaymentKind == Torvitro.HMS.Entities.Dictionaries.PaymentKind.FSV
                && paymentTransaction.FiscalState != FiscalState.Done
                && paymentTransaction.Invoice?.Transactions.Count() > 1)
            {
                throw new KnownException("Fiscalization error".Loc(),
                     "Advance payment cannot directly pay for services".Loc());
            }
            //Если платеж по предоплате, по которому не были найдены связанные инвойсы
            if (tc.PaymentKind == Torvitro.HMS.Entities.Dictionaries.PaymentKind.FSV && paymentTransaction.Invoice == null
                && paymentTransaction.InvoiceId == null)
            {
                // With isPaymentTransaction true, the item takes its tax from the code's tax for
                // the current schema, its name from the fiscalization name, and absolute prices.
                request.Check.CheckItems.AddRange(
                    MapTransactionToCheckItem(paymentTransaction, null, true));
                request.Check.Payments.Add(MapTransactionToPayment(paymentTransaction));

                // Only one payment has been added at this point, so First() is that payment.
                if (paymentTransaction.FiscalState == FiscalState.Done && paymentTransaction.PostFiscalState != FiscalState.Done)
                {
                    // если отменяем прошедшую предоплату, то делаем чек окончательного расчета
                    request.Check.Payments.First().PaymentType = FiscalPaymentType.PostFiscalization;
                    isFinalFiscalization = true;
                }
                else
                {
                    // Marks the check as a pure prepayment, so every item later becomes
                    // PrepaymentForFutureSale.
                    isAdvancePayment = true;
                }
            }
            else if (isInvoice)
            {
                // для фискализации инвойсов выбираем все транзакции
                var allTransactionsFromInvoice = paymentTransaction.Invoice.Transactions
                        .Where(t => Dictionaries.GetById<TransactionCode>(t.TransactionCodeId)?.IsRevenue == false && t.CorrectionKind == CorrectionKind.Regular)
                        .Where(t => t.Quantity != 0 && t.LocalCurrencyAmount != 0).ToList();

                // Ensures the payment being fiscalized is on the check even when the filter above
                // dropped it, for example because of zero quantity.
                if (!allTransactionsFromInvoice.Contains(paymentTransaction))
                    allTransactionsFromInvoice.Add(paymentTransaction);

                // One code that is not set up for fiscal processing aborts the whole invoice; the
                // message lists the distinct codes.
                var tcWithoutFiscal = allTransactionsFromInvoice
                    .Select(t => Dictionaries.GetById<TransactionCode>(t.TransactionCodeId))
                    .Where(code => !code.NeedFiscalProcessing)
                    .ToList();

                if (tcWithoutFiscal.Any())
                {
                    throw new ApplicationException(
                        "Some payments are not configured for fiscalization ({0}). Exclude these payments from invoice and try again."
                            .LocFormat(string.Join(";", tcWithoutFiscal.Select(c => c.Code).Distinct())));
                }

                // A payment counts as done when it is fiscalized and its code needs no
                // post-fiscalization, or when that post-fiscalization is also done. A fiscalized
                // prepayment still awaiting post-fiscalization therefore passes and joins a
                // final-settlement check.
                var alreadyFiscalized = allTransactionsFromInvoice
                    .Where(pt =>
                        (pt.FiscalState == FiscalState.Done)
                        && (!Dictionaries.GetById<TransactionCode>(pt.TransactionCodeId).RequiresPostFiscalization() ||
                            pt.PostFiscalState == FiscalState.Done))
                    .ToList();
                if (alreadyFiscalized.Any())
                {
                    throw new ApplicationException(
                        "Some payments were already fiscalized ({0}). Exclude them from invoice and try again."
                            .LocFormat(string.Join(";", alreadyFiscalized.Select(c => c.LocalCurrencyAmount))));
                }

                // The check becomes a final settlement when any payment has post-fiscalization
                // pending or failed, or when any payment is an FSV prepayment.
                isFinalFiscalization = allTransactionsFromInvoice.Any(t =>
                    (t.PostFiscalState == FiscalState.Pending || t.PostFiscalState == FiscalState.Error) || 
                    Dictionaries.GetById<TransactionCode>(t.TransactionCodeId).PaymentKind ==
                    Torvitro.HMS.Entities.Dictionaries.PaymentKind.FSV);

                // A prepayment code that is not yet fiscalized means mixed payment; the item loop
                // then sets FR/FRV kinds.
                withAdvancePayment = allTransactionsFromInvoice.Any(t =>
                    t.FiscalState != FiscalState.Done &&
                    Dictionaries.GetById<TransactionCode>(t.TransactionCodeId).IsPrepayment());

                // Payments are ordered by Id, mapped, switched to PostFiscalization for prepayment
                // codes on a final check, then summed per type, currency and tax. For example,
                // cash payments of 1000 and 500 with the same currency and tax become one cash
                // payment of 1500; Name and Date come from the lowest Id.
                request.Check.Payments = allTransactionsFromInvoice.OrderBy(t => t.Id).Select(pt =>
                {
                    var prepaymentPayment = MapTransactionToPayment(pt);
                    if (isFinalFiscalization && Dictionaries.GetById<TransactionCode>(pt.TransactionCodeId).RequiresPostFiscalization())
                    {
                        prepaymentPayment.PaymentType = FiscalPaymentType.PostFiscalization;
                    }

                    return prepaymentPayment;
                })
                    .GroupBy(p => new { p.PaymentType, p.CurrencyCode, p.TaxCode })
                    .Select(g => new FiscalCheckPayment(g.Key.PaymentType, g.Sum(c => c.PaymentAmount))
                    {
                        CurrencyCode = g.Key.CurrencyCode,
                        PaymentCurrencyAmount = g.Sum(c => c.PaymentCurrencyAmount),
                        TaxCode = g.Key.TaxCode,
                        IncludedTaxAmount = g.Sum(p => p.IncludedTaxAmount),
                        Name = g.First()?.Name,
                        Date = g.First()?.Date,
                    }).ToList();


                // Revenue lines, both regular and corrections, are the source of the check items;
                // payments only shape the payment section.
                var revenueTransactions = paymentTransaction.Invoice.Transactions.IterateTransactionDetails(false).Where(t =>
                    (Dictionaries.GetById<TransactionCode>(t.TransactionCodeId)?.IsRevenue ?? false) &&
                    (t.CorrectionKind == CorrectionKind.Regular || t.CorrectionKind == CorrectionKind.Correction)
                    ).ToList();

                if (revenueTransactions.Any())
                {
                    // Lines with the same tax and fiscal name are grouped by unit price. For
                    // example, nights at 3000, 3000 and 3500 give groups 2×3000 and 1×3500. When
                    // ShouldGroup is true, the price key is 0 and all three merge. The divisor
                    // Max(|Quantity|, 1) treats quantity 0 or 0.5 as 1.
                    var transactionGroups = revenueTransactions.GroupBy(t =>
                        {
                            return new
                            {
                                IncludedTaxTransactionDefinitionId = t.IncludedTaxTransactionDefinitionId,
                                Name = GetFiscalizationNameFromTransaction(t),
                                Amnt = ShouldGroup(t, revenueTransactions, request.OperationType)
                                    ? 0m
                                    : t.LocalCurrencyAmount / Math.Max(Math.Abs(t.Quantity), 1)
                            };
                        })
                        .ToList();

                    // Logs each group key with its line count, so the merging can be traced.
                    Log.Info("Transaction groups:\n" + string.Join("\n", transactionGroups.Select(t => $"{t.Key.IncludedTaxTransactionDefinitionId}, {t.Key.Name}, {t.Key.Amnt}: {t.Count()}")));

                    // Each group becomes one synthetic transaction with summed amounts. Its code
                    // and currency prefer the first line that is not derived from another
                    // transaction. A merged group (key 0) gets quantity 1; otherwise the quantity
                    // is the sum of absolute quantities, with a minimum of 1. Groups where both
                    // amounts are zero are dropped.
                    var discountOrCancelationTransactions = transactionGroups.Select(gp =>
                    {
                        return new Transaction
                        {
                            TransactionCodeId = gp.FirstOrDefault(x => !x.OriginTransactionId.HasValue)?.TransactionCodeId ?? gp.First().TransactionCodeId,
                            IncludedTaxTransactionDefinitionId = gp.FirstOrDefault()?.IncludedTaxTransactionDefinitionId,
                            Name = gp.Key.Name,
                            Amount = gp.Sum(i => i.Amount),
                            AmountBeforeDiscount = gp.Sum(i => i.AmountBeforeDiscount),
                            TransactionCurrencyId = gp.FirstOrDefault(x => x.OriginTransaction == null)?.TransactionCurrencyId
                                                    ?? gp.First().TransactionCurrencyId,
                            LocalCurrencyAmount = gp.Sum(i => i.LocalCurrencyAmount),
                            LocalCurrencyAmountBeforeDiscount = gp.Sum(i => i.LocalCurrencyAmountBeforeDiscount),
                            Quantity = gp.Key.Amnt == 0 ? 1m : Math.Max(gp.Sum(i => Math.Abs(i.Quantity)), 1m),
                            BusinessUnitId = gp.FirstOrDefault()?.BusinessUnitId,
                            MarkingData = gp.FirstOrDefault()?.MarkingData
                        };
                    })
                        .Where(t => t.LocalCurrencyAmount != 0 || t.LocalCurrencyAmountBeforeDiscount != 0).ToList();


                    // Each negative group, whether a discount or a cancellation, is netted into
                    // the first positive group with the same code and tax definition. That group
                    // must cover both its amount and its quantity. A discount with no match is
                    // skipped and stays as a separate line; later discounts are still netted.
                    foreach (var discount in discountOrCancelationTransactions.Where(c => c.LocalCurrencyAmount < 0).ToList())
                    {
                        var quantity = Math.Abs(discount.Quantity);
                        var price = Math.Abs(discount.LocalCurrencyAmount);
                        // Example: a group of +6000 with quantity 2 and a discount of −1000 with
                        // quantity 1, same code and tax, match. The group drops to 5000 and the
                        // discount line disappears.
                        var revenueTransaction = discountOrCancelationTransactions.FirstOrDefault(i =>
                            i.LocalCurrencyAmount >= price && i.LocalCurrencyAmount > 0 && i.Quantity >= quantity &&
                            i.TransactionCodeId == discount.TransactionCodeId &&
                            i.IncludedTaxTransactionDefinitionId == discount.IncludedTaxTransactionDefinitionId);
                        if (revenueTransaction == null)
                            continue;
                        else
                        {
                            // Only amounts are reduced; the matched line keeps its quantity.
                            revenueTransaction.LocalCurrencyAmount -= price;
                            revenueTransaction.LocalCurrencyAmountBeforeDiscount -=
                                Math.Abs(discount.LocalCurrencyAmountBeforeDiscount);
                            // Removing here is allowed because the loop walks a ToList snapshot,
                            // not this list.
                            discountOrCancelationTransactions.Remove(discount);
                        }
                    }

                    foreach (var ct in discountOrCancelationTransactions)
                    {
                        // Passing the payment lets items whose business unit differs from the
                        // payment's carry their own agent.
                        request.Check.CheckItems.AddRange(MapTransactionToCheckItem(ct, paymentTransaction));
                    }
                }
                else
                {
                    //сторно предоплаты, сопровождаемой чеком окончательного рассчета
                    request.Check.CheckItems.AddRange(
                        MapTransactionToCheckItem(paymentTransaction, null, true));
                }
            }
            else
            {
                // Any other payment without a loaded invoice becomes a single item. An FSV
                // reaching here must have InvoiceId set, since FSV without both invoice and id
                // took the first branch.
                request.Check.CheckItems.AddRange(
                    MapTransactionToCheckItem(paymentTransaction, null, true));

                if (tc.PaymentKind == Torvitro.HMS.Entities.Dictionaries.PaymentKind.FSV
                    || tc.PaymentKind == Torvitro.HMS.Entities.Dictionaries.PaymentKind.FR)
                {
                    // An FR or FSV payment that is already fiscalized is printed as fully paid.
                    if (paymentTransaction.FiscalState == FiscalState.Done)
                    {
                        foreach (var item in request.Check.CheckItems)
                        {
                            item.PaymentKind = PaymentKind.FullPaid;
                        }
                    }
                }
                request.Check.Payments.Add(MapTransactionToPayment(paymentTransaction));
            }

            // Every item price and quantity is made non-negative whichever path built it.
            foreach (var chItems in request.Check.CheckItems)
            {
                chItems.ItemPrice = Math.Abs(chItems.ItemPrice);
                chItems.ItemCurrencyPrice = Math.Abs(chItems.ItemCurrencyPrice);
                chItems.ItemPriceBeforeDiscount = Math.Abs(chItems.ItemPriceBeforeDiscount);
                chItems.ItemCurrencyPriceBeforeDiscount = Math.Abs(chItems.ItemCurrencyPriceBeforeDiscount);
                chItems.Quantity = Math.Abs(chItems.Quantity);
                // Order matters: FullPaid from a final settlement is overwritten by FR/FRV when
                // the invoice also has an unfiscalized prepayment.
                if (isAdvancePayment || withAdvancePayment)
                {
                    chItems.ItemType = CheckItemType.PrepaymentForFutureSale;
                }
                if (isFinalFiscalization)
                {
                    chItems.PaymentKind = PaymentKind.FullPaid;
                }
                if(withAdvancePayment) //смешанная оплата
                {
                    // The kind follows the triggering payment's code: FRV stays FRV, and anything
                    // else becomes FR.
                    chItems.PaymentKind = tc.PaymentKind == Torvitro.HMS.Entities.Dictionaries.PaymentKind.FRV
                        ? PaymentKind.FRV : PaymentKind.FR;
                }

            }

            // Regroups payments for every path and drops zero amounts. On the invoice path the
            // list was already grouped, so mainly the zero-removal matters; the result may be
            // empty.
            request.Check.Payments = request.Check.Payments.Where(p => p.PaymentAmount != 0)
                .GroupBy(p => new { p.PaymentType, p.CurrencyCode, p.TaxCode })
                .Select(g => new FiscalCheckPayment
                {
                    PaymentType = g.Key.PaymentType,
                    PaymentAmount = g.Sum(p => p.PaymentAmount),
                    CurrencyCode = g.Key.CurrencyCode,
                    PaymentCurrencyAmount = g.Sum(p => p.PaymentCurrencyAmount),
                    TaxCode = g.Key.TaxCode,
                    IncludedTaxAmount = g.Sum(p => p.IncludedTaxAmount),
                    Name = g.FirstOrDefault()?.Name,
                    Date = g.FirstOrDefault()?.Date,
                }).ToList();


            var firstPayment = request.Check.Payments.FirstOrDefault();
            // Only the first payment's sign decides. GroupBy keeps first-seen order, so, for
            // example, payments of −1500 and 200 become 1500 and −200.
            if (firstPayment != null && firstPayment.PaymentAmount < 0)
            {
                //если первой платежкой идет отрицательная, значит что следом должен идти чек возврата денег - инвертируем суммы 
                foreach (var pm in request.Check.Payments)
                {
                    pm.PaymentAmount = -pm.PaymentAmount;
                    pm.PaymentCurrencyAmount = -pm.PaymentCurrencyAmount;
                    pm.IncludedTaxAmount = -pm.IncludedTaxAmount;
                }
            }
            
            // Runs last and so overrides earlier kinds: a prepaid-amount payment alone makes items
            // PartialPayment, and mixed with any other payment type makes them PostFiscalization.
            if (request.Check.Payments.Any(p => p.PaymentType == FiscalPaymentType.PrepaidAmount))
            {
                var post = request.Check.Payments.Any(p => !(p.PaymentType == FiscalPaymentType.PrepaidAmount));
                foreach (var ci in request.Check.CheckItems)
                {
                    ci.PaymentKind = post ? PaymentKind.PostFiscalization : PaymentKind.PartialPayment;
                }
            }

            Log.Info("Подготовлен запрос фискализации:");
            // Logs the whole prepared request after all adjustments.
            Log.Info(request);
        }

        /// <summary>
        /// Возвращает информацию об оплате
        /// </summary>
        protected FiscalCheckPayment MapTransactionToPayment(Transaction trn)
        {
            // The amount is in local currency, while PaymentCurrencyAmount keeps the
            // transaction-currency amount. The tax code is filled only when the transaction names
            // an included tax definition.
            var curr = new FiscalCheckPayment
            (
                MapPaymentType(Dictionaries.GetById<TransactionCode>(trn.TransactionCodeId), trn),
                trn.LocalCurrencyAmount
            )
            {
                Date = trn.ScheduledDate,
                CurrencyCode = Dictionaries.GetById<Currency>(trn.TransactionCurrencyId)?.Code,
                PaymentCurrencyAmount = trn.Amount,
                IncludedTaxAmount = trn.IncludedTaxAmount,
                Name = trn.Name
            };
            if (trn.IncludedTaxTransactionDefinitionId != null)
            {
                var taxDefinition = Dictionaries.GetById<TaxDefinition>(trn.IncludedTaxTransactionDefinitionId.Value);
                curr.TaxCode = taxDefinition?.Code;
            }
            return curr;
        }

        /// <summary>
        /// Возвращает информацию об услуге
        /// </summary>
        protected IEnumerable<FiscalCheckItem> MapTransactionToCheckItem(Transaction trn, Transaction paymentTransaction = null, bool isPaymentTransaction = false)
        {
            // Yields one check item, or two when rounding the unit price would change the line
            // total.
            var transactionCode = Dictionaries.GetById<TransactionCode>(trn.TransactionCodeId);

            string taxCode;
            if (isPaymentTransaction)
            {
                // Payment transactions take the first tax of their code for the current schema.
                // Other lines use their own included tax. When no id is found, id 0 is looked up,
                // and the null-conditional leaves the code null if that lookup returns nothing.
                taxCode = Dictionaries.GetById<TaxDefinition>(transactionCode.TransactionCodeTaxes?.FirstOrDefault(tt => tt.TaxSchemaId == _taxSchemaId)?.TaxDefinitionId ?? 0)?.Code;
            }
            else
                taxCode = Dictionaries.GetById<TaxDefinition>(trn.IncludedTaxTransactionDefinitionId ?? 0)?.Code;

            // Unit price is the total divided by |Quantity|; with quantity 0 the total itself is
            // the price.
            var amount = trn.Quantity == 0 ? trn.LocalCurrencyAmount : trn.LocalCurrencyAmount / Math.Abs(trn.Quantity);
            var currencyAmount = trn.Quantity == 0 ? trn.Amount : trn.Amount / Math.Abs(trn.Quantity);
            var beforeDiscount = trn.Quantity == 0 ? trn.LocalCurrencyAmountBeforeDiscount :
                trn.LocalCurrencyAmountBeforeDiscount / Math.Abs(trn.Quantity);
            var beforeDiscountCurrency = trn.Quantity == 0 ? trn.AmountBeforeDiscount :
                trn.AmountBeforeDiscount / Math.Abs(trn.Quantity);
            // Rounding to 0.01 happens only for quantities above 1; the remainder is repaired by
            // the split at the end.
            if (trn.Quantity > 1)
            {
                amount = ValueRounder.Round(amount, 0.01M, RoundingMode.Normal);
                currencyAmount = ValueRounder.Round(currencyAmount, 0.01M, RoundingMode.Normal);
                beforeDiscount = ValueRounder.Round(beforeDiscount, 0.01M, RoundingMode.Normal);
                beforeDiscountCurrency = ValueRounder.Round(beforeDiscountCurrency, 0.01M, RoundingMode.Normal);
            }

            var transactionName = trn.Name;
            // Payment lines use the fiscalization name and absolute prices, because their stored
            // amounts may be negative.
            if (isPaymentTransaction)
            {
                transactionName = GetFiscalizationNameFromTransaction(trn);
                amount = Math.Abs(amount);
                beforeDiscount = Math.Abs(beforeDiscount);
                currencyAmount = Math.Abs(currencyAmount);
                beforeDiscountCurrency = Math.Abs(beforeDiscountCurrency);
            }

            AgentInfo agent = null;
            // An item gets its own agent only when its business unit is set and differs from the
            // payment's; otherwise the check-level agent applies.
            if (paymentTransaction != null && paymentTransaction.BusinessUnitId != trn.BusinessUnitId &&
                trn.BusinessUnitId != null)
            {
                var ba = Dictionaries.GetById<BusinessUnit>(trn.BusinessUnitId.Value);
                if (ba.AgentType.HasValue)
                {
                    agent = new AgentInfo
                    {
                        Type = ba.AgentType.Value,
                        Name = ba.Name,
                        Inn = ba.TaxIdentificationNumber,
                        Phone = ba.Phones,
                        Address = ba.Address
                    };
                }
            }

            var fiscalCheckItem = new FiscalCheckItem
            {
                ItemId = transactionCode.Code,
                ItemName = transactionName,
                Quantity = Math.Abs(trn.Quantity),
                ItemPrice = amount,
                ItemPriceBeforeDiscount = beforeDiscount,
                ItemCurrencyPrice = currencyAmount,
                ItemCurrencyPriceBeforeDiscount = beforeDiscountCurrency,
                CurrencyCode = Dictionaries.GetById<Currency>(trn.TransactionCurrencyId)?.Code,
                TaxCode = taxCode,
                ItemType = MapGoodKind(trn),
                PaymentKind = MapPaymentKind(transactionCode.PaymentKind),
                GeneralAccountCode = transactionCode.GeneralAccountCode,
                Agent = agent
            };

            // Only the first marking record is used, as the item's barcode.
            var marking = trn.MarkingData?.FirstOrDefault();
            if (marking != null)
            {
                fiscalCheckItem.MarkingData = new MarkingInfo { BarCode = marking.QrValue };
            }

            yield return fiscalCheckItem;

            // Example: 1000.00 over quantity 3 rounds to 333.33, and 3×333.33 is 999.99. The
            // yielded item drops to quantity 2 and a one-unit item of 333.33+1000−999.99 = 333.34
            // follows, restoring the total of 1000.00.
            if (fiscalCheckItem.Quantity > 1)//разбиваем строки с кол-вом больше 1 на кол-во строк = 1
            {
                if (Math.Abs(amount * trn.Quantity) != Math.Abs(trn.LocalCurrencyAmount) ||
                    Math.Abs(beforeDiscount * trn.Quantity) != Math.Abs(trn.LocalCurrencyAmountBeforeDiscount))
                {
                    fiscalCheckItem.Quantity -= 1;
                    if (fiscalCheckItem.Quantity > 0)
                    {
                        yield return new FiscalCheckItem
                        {
                            ItemId = transactionCode.Code,
                            ItemName = transactionName,
                            Quantity = 1,
                            ItemPrice = amount + trn.LocalCurrencyAmount - amount * trn.Quantity,
                            ItemCurrencyPrice = currencyAmount + trn.Amount - currencyAmount * trn.Quantity,
                            ItemPriceBeforeDiscount = beforeDiscount + trn.LocalCurrencyAmountBeforeDiscount - beforeDiscount * trn.Quantity,
                            ItemCurrencyPriceBeforeDiscount = beforeDiscountCurrency + trn.AmountBeforeDiscount - beforeDiscountCurrency * trn.Quantity,
                            TaxCode = taxCode,
                            ItemType = MapGoodKind(trn),
                            PaymentKind = MapPaymentKind(transactionCode.PaymentKind),
                            GeneralAccountCode = transactionCode.GeneralAccountCode,
                            Agent = agent
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает тип расчета для услуги
        /// </summary>
        protected PaymentKind MapPaymentKind(Torvitro.HMS.Entities.Dictionaries.PaymentKind? paymentKind)
        {
            // A null kind and any unlisted kind both map to FullPaid; the listed kinds map one to
            // one.
            if (paymentKind == null)
            {
                return PaymentKind.FullPaid;
            }

            switch (paymentKind)
            {
                case Torvitro.HMS.Entities.Dictionaries.PaymentKind.FR:
                    return PaymentKind.FR;
                case Torvitro.HMS.Entities.Dictionaries.PaymentKind.FRV:
                    return PaymentKind.FRV;
                case Torvitro.HMS.Entities.Dictionaries.PaymentKind.FSV:
                    return PaymentKind.FSV;
                case Torvitro.HMS.Entities.Dictionaries.PaymentKind.PartialPayment:
                    return PaymentKind.PartialPayment;
                case Torvitro.HMS.Entities.Dictionaries.PaymentKind.ReceiptCredit:
                    return PaymentKind.ReceiptCredit;
                case Torvitro.HMS.Entities.Dictionaries.PaymentKind.PostFiscalization:
                    return PaymentKind.PostFiscalization;
                default:
                    return PaymentKind.FullPaid;
            }
        }

        /// <summary>
        /// Возвращает тип услуги
        /// </summary>
        protected CheckItemType MapGoodKind(Transaction trn)
        {
            // A null goods kind and any unlisted goods kind both become Service.
            var transactionCode = Dictionaries.GetById<TransactionCode>(trn.TransactionCodeId);
            var goodKind = transactionCode.GoodKind;

            if (goodKind == null)
            {
                return CheckItemType.Service;
            }

            switch (goodKind)
            {
                case GoodKind.Goods:
                    return CheckItemType.Goods;
                case GoodKind.Excise:
                    return CheckItemType.Excise;
                case GoodKind.Job:
                    return CheckItemType.Job;
                case GoodKind.PaymentMethod:
                    return CheckItemType.PaymentMethod;
                default:
                    break;
            }

            return CheckItemType.Service;
        }

        /// <summary>
        /// Reads the cashier's value of the active custom-property field coded U_TITLE; returns
        /// null when the field, the cashier or the value is missing.
        /// </summary>
        protected string GetUserPosition()
        {
            var userTitleField = Dictionaries.GetAll<CustomField>().FirstOrDefault(cf =>
                cf.IsActive && cf.Code == "U_TITLE" && cf.CustomFieldPlacement == CustomFieldPlacement.CustomProperty);
            if (userTitleField != null)
            {
                return _cachier?.UserProfile?.CustomFieldValues?.FirstOrDefault(cfv => cfv.CustomFieldId == userTitleField.Id)
                    ?.StringValue;
            }
            return null;
        }

        /// <summary>
        /// Card maps to Electronic, bank check to Cashless and QR code to TechSpecificPayment.
        /// NominalDirective maps to PrepaidAmount, which triggers the final kind override in
        /// PrepareFiscalRequest. Null, Manual and unlisted types fall back to OtherPayment.
        /// </summary>
        protected FiscalPaymentType MapPaymentType(TransactionCode transactionCode, Transaction trn)
        {
            var paymentKind = transactionCode.PaymentType;
            if (paymentKind == null)
            {
                return FiscalPaymentType.OtherPayment;
            }

            switch (paymentKind)
            {
                case Torvitro.HMS.Entities.Dictionaries.PaymentType.Cash:
                    return FiscalPaymentType.Cash;
                case Torvitro.HMS.Entities.Dictionaries.PaymentType.Card:
                    return FiscalPaymentType.Electronic;
                case Torvitro.HMS.Entities.Dictionaries.PaymentType.Manual:
                    return FiscalPaymentType.OtherPayment;
                case Torvitro.HMS.Entities.Dictionaries.PaymentType.CheckBank:
                    return FiscalPaymentType.Cashless;
                case Torvitro.HMS.Entities.Dictionaries.PaymentType.QRCode:
                    return FiscalPaymentType.TechSpecificPayment;
                case Torvitro.HMS.Entities.Dictionaries.PaymentType.NominalDirective:
                    return FiscalPaymentType.PrepaidAmount;
                default:
                    return FiscalPaymentType.OtherPayment;
            }
        }

        /// <summary>
        /// A code's fiscalization name is used as a SmartFormat template over the folio's data for
        /// the transaction, or as plain text without a folio. Otherwise the cancellation markers
        /// are stripped from the transaction name, so that a cancellation and its original share
        /// one grouping name.
        /// </summary>
        protected string GetFiscalizationNameFromTransaction(Transaction tran)
        {
            var transactionCode = Dictionaries.GetById<TransactionCode>(tran.TransactionCodeId);
            if (!string.IsNullOrEmpty(transactionCode.FiscalizationName))
            {
                if (Folio != null)
                {
                    return Smart.Format(transactionCode.FiscalizationName, Folio.GetTransactionTemplateData(tran));
                }

                return transactionCode.FiscalizationName;
            }

            return tran.Name.Replace("(cancellation)", "").Replace("(отмена)", "").Trim();
        }

        /// <summary>
        /// One static logger is shared by all instances and subclasses.
        /// </summary>
        protected static ILog Log = LogManager.GetLogger<FiscalRequestFactory>();

        /// <summary>
        /// True when any revenue line with the same tax definition has a negative Amount, which
        /// merges those lines into one group. Subclasses can override this and may use the
        /// operation type.
        /// </summary>
        protected virtual bool ShouldGroup(Transaction t, IEnumerable<Transaction> revenueTransactions, FiscalDeviceOperationType fiscalOperation)
        {
            return revenueTransactions.Any(tr => tr.Amount < 0 && t.IncludedTaxTransactionDefinitionId == tr.IncludedTaxTransactionDefinitionId);
        }
    }
}
