/*
 * Plain request holding an account operation id, an initiator user and an external id. Unlike its
 * neighbours, it has no data contract attributes.
 */
namespace Torvitro.HMS.BL.Contracts.Loyalty
{
	public class ChargePointsRevertRequest
	{
		public int AccountOperationId { get; set; }
		public string InitiatorUser { get; set; }
		public string ExternalId { get; set; }
	}
}
