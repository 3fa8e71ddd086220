/*
 * Composite section subclass with no members of its own; it inherits Title, Description and
 * Children from its base.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata
{
	[DataContract]
	public class InfrastructureModuleSection : CompositeInfrastructureSection
	{
	}
}
