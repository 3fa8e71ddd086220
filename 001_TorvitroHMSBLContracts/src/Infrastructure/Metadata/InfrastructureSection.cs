using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.Grid;
using Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.ObjectInTree;
using Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.Parameters;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata
{
	/// <summary>
	/// One piece of a server module's screen; the known types let any section travel where this
	/// base type is declared.
	/// </summary>
	[DataContract]
	[KnownType(typeof(CompositeInfrastructureSection))]
	[KnownType(typeof(FormSection))]
	[KnownType(typeof(FormFieldSection))]
	[KnownType(typeof(LabelSection))]
	[KnownType(typeof(GridSection))]
	[KnownType(typeof(InfrastructureCommand))]
	[KnownType(typeof(InfrastructureModuleSection))]
	[KnownType(typeof(ObjectInTreeSection))]
	[KnownType(typeof(BooleanParameter))]
	[KnownType(typeof(DateParameter))]
	[KnownType(typeof(NullableDateParameter))]
	[KnownType(typeof(StringParameter))]
	public class InfrastructureSection
	{
		public InfrastructureSection()
		{
		}

		public InfrastructureSection(string id)
		{
			this.Id = id;
		}

		[DataMember]
		public string Id { get; set; }

		/// <summary>
		/// This section followed by the sections beneath it.
		/// </summary>
		public virtual IEnumerable<InfrastructureSection> EnumerateAll()
		{
			yield return this;
		}
	}
}
