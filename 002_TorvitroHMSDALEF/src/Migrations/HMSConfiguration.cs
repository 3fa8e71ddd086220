#region USING DIRECTIVES

using System.Data.Entity.Migrations;

using Torvitro.HMS.Entities;
using Quirco.Common.Utility;
using Unity;
using Quirco.Common.Entities;
using Quirco.Common.EF.Migrations;
using Torvitro.HMS.Entities.Trade;
using System.Data.Entity.Infrastructure;
using Torvitro.HMS.Entities.Printing;
using Quirco.Common.DAL.EF;
using Torvitro.HMS.Entities.Report;
using Torvitro.HMS.Entities.Scanning;



#endregion

namespace Torvitro.HMS.DAL.EF.Migrations
{
	public partial class HMSConfiguration : DbMigrationsConfiguration<TorvitroHMSContext>
	{

		/// <summary>
		/// Runs after migrations are applied, on this context instance only.
		/// </summary>
		protected override void Seed(TorvitroHMSContext context)
		{						
			// With lazy loading off, navigation properties read during seeding stay unloaded
			// unless they are loaded explicitly. This avoids extra queries fired implicitly during
			// seeding.
			context.Configuration.LazyLoadingEnabled = false;
		}
	}
}
