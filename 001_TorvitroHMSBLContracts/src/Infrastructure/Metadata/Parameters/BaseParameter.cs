/*
 * Generic typed parameter section with an id passed to the base constructor, a title, an optional
 * description, a value of type T and a read-only flag. InfrastructureCommand.GetParameter casts
 * sections to this type to read Value.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.Parameters
{
	[DataContract]
	public class BaseParameter<T> : InfrastructureSection
	{
		public BaseParameter(string id, string title, T value)
			: base(id)
		{
			this.Title = title;
			this.Value = value;
		}

		public BaseParameter(string id, string title, string description, T value)
			: base(id)
		{
			this.Title = title;
			this.Description = description;
			this.Value = value;
		}

		[DataMember]
		public string Title { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public T Value { get; set; }

		[DataMember]
		public bool IsReadonly { get; set; }

		/// <summary>
		/// Sets IsReadonly, which is true by the default argument, and returns this for chaining.
		/// The return type is BaseParameter&lt;T&gt;, not the subclass.
		/// </summary>
		public BaseParameter<T> Readonly(bool value = true)
		{
			this.IsReadonly = value;
			return this;
		}
	}
}
