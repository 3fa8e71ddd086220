/*
 * Composite section that is also an executable command. Execute is a delegate that receives the
 * command itself and is not a data member. GetParameter reads typed values from sections found in
 * the command's own tree.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.Parameters;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata
{
	[DataContract]
	public class InfrastructureCommand : CompositeInfrastructureSection
	{
		public Func<InfrastructureCommand, InfrastructureSection> Execute { get; set; }

		/// <summary>
		/// Takes the first section from EnumerateAll whose Id matches and throws
		/// ApplicationException when none does. It then casts that section to
		/// BaseParameter&lt;T&gt;, so asking for the wrong T fails with an invalid cast.
		/// </summary>
		public T GetParameter<T>(string id)
		{
			var parameter = this.EnumerateAll()
				.FirstOrDefault(cp => cp.Id == id);

			if (parameter == null)
				throw new ApplicationException($"Unable to find parameter with id='{id}'");

			return ((BaseParameter<T>)parameter).Value;
		}

		public InfrastructureCommand() { }

		public InfrastructureCommand(Func<InfrastructureCommand, InfrastructureSection> execute):this()
		{
			this.Execute = execute;
		}
	}
}
