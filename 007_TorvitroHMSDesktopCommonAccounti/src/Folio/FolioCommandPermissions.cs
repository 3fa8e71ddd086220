/*
 * Holds the permission sets that gate each folio command, with one array per command. All
 * properties are settable, so callers can assign them after construction.
 */
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public class FolioCommandPermissions
    {
        public Permission[] CmdAddChargePermission { get; set; }

        public Permission[] CmdAddPaymentPermission { get; set; }

        public Permission[] CmdCorrectTransactionPermission { get; set; }

        public Permission[] CmdDeleteTransactionPermission { get; set; }

        public Permission[] CmdChangeCommentPermissions { get; set; }

        public Permission[] CmdFiscalizePermission { get; set; }
    }
}
