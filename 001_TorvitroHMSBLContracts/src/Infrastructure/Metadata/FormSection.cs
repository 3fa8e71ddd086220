/*
 * Subclass of CompositeInfrastructureSection that adds no members. The statistics builders use it
 * to wrap groups of sections.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata
{
	[DataContract]
	public class FormSection : CompositeInfrastructureSection
	{
	}
}
