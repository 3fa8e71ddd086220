/*
 * Form field wrapper around one content section, with a PerLine count that stays zero unless set.
 * The one-argument constructor assigns only Content.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata
{
	[DataContract]
	public class FormFieldSection : InfrastructureSection
	{
		public FormFieldSection()
		{
		}

		public FormFieldSection(InfrastructureSection content)
		{
			this.Content = content;
		}

		[DataMember]
		public int PerLine { get; set; }

		[DataMember]
		public InfrastructureSection Content { get; set; }
	}
}
