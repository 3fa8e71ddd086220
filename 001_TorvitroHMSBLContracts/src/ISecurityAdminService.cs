/*
 * Extends the shared Quirco security admin contract with reading and saving user profiles. It also
 * registers TorvitroPermission as a known type so the serializer accepts it.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts
{
	[FaultContractBehavior]
	[ServiceContract(Namespace = "http://jalbebex.com")]
	[ServiceKnownType(typeof (TorvitroPermission))]
	public interface ISecurityAdminService : Quirco.Common.Infrastructure.Security.ISecurityAdminService
	{

		[OperationContract]
		[LogOperation]
		List<UserProfile> GetProfiles(ProfileFilter filter);
		
		/// <summary>
		/// Saving declares a ValidationFault on UserProfile.
		/// </summary>
		[OperationContract]
		[LogOperation]
		[FaultContract(typeof(ValidationFault<UserProfile>))]
		List<UserProfile> SaveProfiles(List<UserProfile> profile);
	}
}
