/*
 * Pairs a guest id with the exception raised while exporting that guest, so one failure can be
 * reported per guest.
 */
using System;

namespace Torvitro.HMS.BL.Contracts.Modules
{
    public class RegistrationMigrationExportError
    {
        public long GuestId { get; set; }
        public Exception Excecption { get; set; }

        public RegistrationMigrationExportError(long guestId, Exception excexption)
        {
            GuestId = guestId;
            Excecption = excexption;
        }
    }
}
