/*
 * One void method per kind of server-side event, each taking that event's data. The data is
 * argument objects for room occupation, reservation status and reservation changes, the updated
 * guest or company profile, an audit event, or a processed external-channel reservations message.
 */
using Torvitro.HMS.BL.Contracts.Messages.Args;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Events;

namespace Torvitro.HMS.BL.Contracts.Messages
{
    public interface IServerEventsManager
    {
        void RoomOccupationChanged(RoomOccupationChangedEventArgs args);
        void GuestProfileUpdated(GuestProfile obj);
        void CompanyProfileUpdated(CompanyProfile obj);
        void ReservationStatusChanged(ReservationStatusChangedArgs args);
        void ReservationUpdated(ReservationChangeEventArgs res);
        void AuditCompleted(AuditEvent auditEvent);
        void ExternalChannelReservationsProcessed(ExternalChannelReservationsProcessedMessage message);
    }
}
