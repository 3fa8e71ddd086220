/*
 * A named exporter that takes a reservation with its guests and returns a list of export errors.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Modules
{
    public interface IRegistrationMigrationExporter
    {
        string ExporterName { get; }
        
        List<RegistrationMigrationExportError> Export(ReservationDto reservation, IEnumerable<ReservationGuest> guests);
    }
}
