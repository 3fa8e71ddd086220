/*
 * Payload shared by the RepairRequest updating and updated events; its RepairRequest is settable
 * and not null-checked.
 */
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Messages.Args
{
	public class RepairEventUpdatedEventArgs
	{
		public RepairRequest RepairRequest { get; set; }

		public RepairEventUpdatedEventArgs(RepairRequest repairRequest)
		{
			RepairRequest = repairRequest;
		}
	}
}
