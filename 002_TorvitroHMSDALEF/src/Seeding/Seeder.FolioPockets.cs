using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.EF.Seeding
{
    public sealed partial class Seeder
    {
        /// <summary>
        /// The guest pocket (code GUEST) and the pocket paid by the company. The guest pocket comes
        /// first in sort order, since room charges default to the first pocket.
        /// </summary>
        private static void InsertStandardFolioPockets(TorvitroContext context, Property p)
        {
            var guest = MigrationUtils.EnsureRecordCreated(context.StandardFolioPockets, sipMain, "Гость", p);
            if (guest.IsNew)
            {
                guest.FolioPocketPayer = StandardFolioPocketPayer.Guest;
                guest.SortOrder = 0;
            }
            var company = MigrationUtils.EnsureRecordCreated(context.StandardFolioPockets, "COMPANY", "Компания", p);
            if (company.IsNew)
            {
                company.FolioPocketPayer = StandardFolioPocketPayer.CompanyPayment;
            }
            context.SaveChanges();
        }
    }
}
