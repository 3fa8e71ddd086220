/*
 * Migrations configuration for TorvitroContext; its Seed step runs after migrations are applied
 * and only turns off lazy loading on the seeding context.
 */
#region USING DIRECTIVES

using System.Data.Entity.Migrations;

using Torvitro.HMS.Entities;
using Unity;
using Quirco.Common.Entities;
using System.Data.Entity.Infrastructure;
using Quirco.Common.DAL.EF;



#endregion

namespace Torvitro.HMS.DAL.EF.Migrations
{
	public partial class HMSConfiguration : DbMigrationsConfiguration<TorvitroContext>
	{

		protected override void Seed(TorvitroContext context)
		{						
			context.Configuration.LazyLoadingEnabled = false;
		}
	}
}
