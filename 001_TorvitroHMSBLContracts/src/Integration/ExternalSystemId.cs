/*
 * Identifies an entity in some outside system as a pair of system and id strings, treating a null
 * or empty id as undefined whatever the system holds.
 */
using System;

namespace Torvitro.HMS.BL.Contracts.Integration
{
	/// <summary>
	/// Use for identifying entities from different third-party systems
	/// </summary>
	public struct ExternalSystemId
	{
		public string System;
		public string Id;

		public static ExternalSystemId Undefinded = new ExternalSystemId(null, null);

		public ExternalSystemId(string system, string id)
		{
			System = system;
			Id = id;
		}

		public ExternalSystemId(string system, int id) : this(system, id.ToString(global::System.Globalization.CultureInfo.InvariantCulture))
		{
		}

		public bool IsUndefined => String.IsNullOrEmpty(Id);

		/// <summary>
		/// Null when Id is null or empty; otherwise Int32.Parse throws on any text that is not a
		/// whole number, for example "A12".
		/// </summary>
		public int? IntId => IsUndefined ? null : (int?) Int32.Parse(Id);
	}
}
