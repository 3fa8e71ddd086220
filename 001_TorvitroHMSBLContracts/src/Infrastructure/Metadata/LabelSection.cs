/*
 * Section showing a label text with a value string, an optional description and a LabelKind. The
 * two-string constructor sets only the label and value.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata
{
	[DataContract]
	[KnownType(typeof(LabelKind))]
	public class LabelSection : InfrastructureSection
	{
		public LabelSection()
		{
		}

		public LabelSection(string label, string value)
		{
			this.Label = label;
			this.Value = value;
		}

		[DataMember]
		public string Label { get; set; }

		[DataMember]
		public string Value { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public LabelKind Kind { get; set; }

		/// <summary>
		/// Sets Kind on this same instance and returns it, so the call can be chained after the
		/// constructor.
		/// </summary>
		public LabelSection WithKind(LabelKind kind)
		{
			this.Kind = kind;
			return this;
		}
	}
}
