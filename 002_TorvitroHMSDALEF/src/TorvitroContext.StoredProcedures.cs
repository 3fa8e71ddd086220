/*
 * Runs the dbo.ServiceItemReleaseFactDb stored procedure through ADO.NET on the context's own
 * connection and maps each result row to a ServiceItemReleaseFactDbRow. The context hands out one
 * lazily created procedure object. Execute opens the connection only if it is closed, joins the
 * current EF transaction if there is one, and binds each argument as a named parameter with null
 * sent as DBNull. It reads rows through the Read and ReadJson helpers and closes the connection
 * afterwards only if it opened it. Plain columns convert by type, while layout, guests, phones and
 * key cards are deserialized from JSON text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Newtonsoft.Json;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.DAL.EF
{
    public partial class TorvitroContext
    {
        /// <summary>
        /// Created on first access through the property below and reused for the rest of the
        /// context's life.
        /// </summary>
        private ServiceItemReleaseFactDbProcedure _storedProcServiceItemReleaseFactDb;

        /// <summary>
        /// The stored procedure dbo.ServiceItemReleaseFactDb, run on this context's connection.
        /// </summary>
        public ServiceItemReleaseFactDbProcedure StoredProc_ServiceItemReleaseFactDb
        {
            get { return _storedProcServiceItemReleaseFactDb ?? (_storedProcServiceItemReleaseFactDb = new ServiceItemReleaseFactDbProcedure(this)); }
        }
    }

    /// <summary>
    /// Calls dbo.ServiceItemReleaseFactDb. Each result row is one ordered service of a folio; the
    /// layout and the row's guests, guest phones and key cards come as JSON columns.
    /// </summary>
    public class ServiceItemReleaseFactDbProcedure
    {
        /// <summary>
        /// Context whose connection and current transaction each Execute call uses.
        /// </summary>
        private readonly TorvitroContext _context;

        public ServiceItemReleaseFactDbProcedure(TorvitroContext context)
        {
            _context = context;
        }

        /// <summary>
        /// All fifteen arguments are sent on every call, with null values sent as DBNull. The
        /// result list is fully read before it is returned, so no reader or connection stays open
        /// afterwards.
        /// </summary>
        public List<ServiceItemReleaseFactDbRow> Execute(
            DateTime? dateFrom, DateTime? dateTo, DateTime? referenceDate, int dateRangeMode, string folioNumbers,
            bool? includeCancelled, long? reservationId, long? serviceItemId, long? serviceItemVariantId,
            DateTime? supplementDateTimeFrom, DateTime? supplementDateTimeTo, decimal? quantity,
            int orderedServicesDatesType, bool? hasNoTimeline, bool includeGuestsFromShare)
        {
            var connection = _context.Database.Connection;
            // Records whether this call opened the connection, so the finally block closes only a
            // connection it opened and leaves a caller's open connection open for later EF work.
            var opened = connection.State != ConnectionState.Open;
            if (opened)
            {
                connection.Open();
            }
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "dbo.ServiceItemReleaseFactDb";
                    command.CommandType = CommandType.StoredProcedure;
                    // When the context has an open transaction, the command is attached to it, so
                    // the procedure runs inside that transaction and sees its uncommitted changes.
                    if (_context.Database.CurrentTransaction != null)
                    {
                        command.Transaction = _context.Database.CurrentTransaction.UnderlyingTransaction;
                    }
                    AddParameter(command, "DateFrom", dateFrom);
                    AddParameter(command, "DateTo", dateTo);
                    AddParameter(command, "ReferenceDate", referenceDate);
                    AddParameter(command, "DateRangeMode", dateRangeMode);
                    AddParameter(command, "FolioNumbers", folioNumbers);
                    AddParameter(command, "IncludeCancelled", includeCancelled);
                    AddParameter(command, "ReservationId", reservationId);
                    AddParameter(command, "ServiceItemId", serviceItemId);
                    AddParameter(command, "ServiceItemVariantId", serviceItemVariantId);
                    AddParameter(command, "SupplementDateTimeFrom", supplementDateTimeFrom);
                    AddParameter(command, "SupplementDateTimeTo", supplementDateTimeTo);
                    AddParameter(command, "Quantity", quantity);
                    AddParameter(command, "OrderedServicesDatesType", orderedServicesDatesType);
                    AddParameter(command, "HasNoTimeline", hasNoTimeline);
                    AddParameter(command, "IncludeGuestsFromShare", includeGuestsFromShare);

                    var rows = new List<ServiceItemReleaseFactDbRow>();
                    // Columns are read by name, so a result column that is missing or renamed
                    // makes the reader's indexer throw for that row.
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // ServiceItem and ServiceItemVariant are stubs that carry only their
                            // ids. KeyCards falls back to an empty list when its column is null or
                            // empty, while the other JSON fields stay null in that case.
                            rows.Add(new ServiceItemReleaseFactDbRow
                            {
                                DateFrom = Read<DateTime?>(reader, "DateFrom"),
                                DateTo = Read<DateTime?>(reader, "DateTo"),
                                ScheduledDate = Read<DateTime>(reader, "ScheduledDate"),
                                TransactionId = Read<long>(reader, "TransactionId"),
                                FolioId = Read<long>(reader, "FolioId"),
                                FolioNo = Read<string>(reader, "FolioNo"),
                                FolioName = Read<string>(reader, "FolioName"),
                                ReservationId = Read<long?>(reader, "ReservationId"),
                                RoomId = Read<long?>(reader, "RoomId"),
                                PointOfSaleId = Read<long?>(reader, "PointOfSaleId"),
                                Quantity = Read<decimal>(reader, "Quantity"),
                                ReleasedQuantity = Read<decimal?>(reader, "ReleasedQuantity"),
                                Tags = Read<string>(reader, "Tags"),
                                ServiceItem = new ServiceItem { Id = Read<long>(reader, "ServiceItemId") },
                                ServiceItemVariant = new ServiceItemVariant { Id = Read<long>(reader, "ServiceItemVariantId") },
                                Layout = ReadJson<GuestsLayout>(reader, "Layout"),
                                ReservationGuests = ReadJson<List<ReservationGuest>>(reader, "ReservationGuests"),
                                GuestPhones = ReadJson<List<GuestPhone>>(reader, "GuestPhones"),
                                KeyCards = ReadJson<List<ReservationKeyCard>>(reader, "KeyCards") ?? new List<ReservationKeyCard>()
                            });
                        }
                    }
                    // Returning inside the using blocks disposes the reader and the command before
                    // the finally block closes the connection.
                    return rows;
                }
            }
            finally
            {
                if (opened)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// No DbType is set, so the provider infers it from the value; null becomes DBNull so the
        /// parameter is still sent.
        /// </summary>
        private static void AddParameter(DbCommand command, string name, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = "@" + name;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// DBNull gives default(T): null for nullable and reference types, 0 for long or decimal.
        /// Otherwise the value is converted to T's underlying type; for example, an Int32 5 read as
        /// long? becomes 5L through Convert.ChangeType and is then unboxed to long?.
        /// </summary>
        private static T Read<T>(DbDataReader reader, string column)
        {
            var value = reader[column];
            return value == DBNull.Value ? default(T) : (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
        }

        /// <summary>
        /// Null or empty text yields null; otherwise Json.NET deserializes it, and malformed JSON
        /// throws from the deserializer.
        /// </summary>
        private static T ReadJson<T>(DbDataReader reader, string column) where T : class
        {
            var json = Read<string>(reader, column);
            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<T>(json);
        }
    }

    /// <summary>
    /// One row of dbo.ServiceItemReleaseFactDb.
    /// </summary>
    public class ServiceItemReleaseFactDbRow
    {
        /// <summary>
        /// Nullable properties match columns read as nullable; if a non-nullable column is DBNull,
        /// its property gets 0 or DateTime.MinValue.
        /// </summary>
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public DateTime ScheduledDate { get; set; }
        public long TransactionId { get; set; }
        public long FolioId { get; set; }
        public string FolioNo { get; set; }
        public string FolioName { get; set; }
        public long? ReservationId { get; set; }
        public long? RoomId { get; set; }
        public long? PointOfSaleId { get; set; }
        public decimal Quantity { get; set; }
        public decimal? ReleasedQuantity { get; set; }
        public string Tags { get; set; }
        public ServiceItem ServiceItem { get; set; }
        public ServiceItemVariant ServiceItemVariant { get; set; }
        public GuestsLayout Layout { get; set; }
        public List<ReservationGuest> ReservationGuests { get; set; }
        public List<GuestPhone> GuestPhones { get; set; }
        public List<ReservationKeyCard> KeyCards { get; set; }
    }
}
