/*
 * Pairs each of eight folio payment-type permissions with each of three folio-change permissions
 * through the inherited AddPermission helper of TorvitroDbMigration, not through schema
 * operations. Up makes one call per pair, twenty-four in all, and Down makes none. The Ids are
 * read from static members of TorvitroPermission when the migration runs, so changing those
 * members changes what Up passes to the helper.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using global::Torvitro.HMS.Entities.Security;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class AddNewPermissionsPaymentsType : Torvitro.HMS.DAL.EF.Helpers.TorvitroDbMigration
    {
        /// <summary>
        /// Calls are grouped by the second argument: booking folio change, then group booking folio
        /// change, then profile folio change, each group listing the same eight payment types in
        /// the same order.
        /// </summary>
        public override void Up()
        {
            // Every call passes the payment-type permission Id first and the folio-change
            // permission Id it is paired with second.
            AddPermission(TorvitroPermission.Folio_Payment_Cash.Id, TorvitroPermission.Booking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_CreditCard.Id, TorvitroPermission.Booking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_DirectBill.Id, TorvitroPermission.Booking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_Foreign.Id, TorvitroPermission.Booking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_External.Id, TorvitroPermission.Booking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_BalanceTransfer.Id, TorvitroPermission.Booking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_Bank.Id, TorvitroPermission.Booking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_Bonus.Id, TorvitroPermission.Booking_Folio_Change.Id);
            
            // The same eight payment types as above, now paired with the group booking
            // folio-change permission.
            AddPermission(TorvitroPermission.Folio_Payment_Cash.Id, TorvitroPermission.GroupBooking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_CreditCard.Id, TorvitroPermission.GroupBooking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_DirectBill.Id, TorvitroPermission.GroupBooking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_Foreign.Id, TorvitroPermission.GroupBooking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_External.Id, TorvitroPermission.GroupBooking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_BalanceTransfer.Id, TorvitroPermission.GroupBooking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_Bank.Id, TorvitroPermission.GroupBooking_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_Bonus.Id, TorvitroPermission.GroupBooking_Folio_Change.Id);

            // The same eight again, paired with the profile folio-change permission, completing
            // the 8 × 3 = 24 pairs.
            AddPermission(TorvitroPermission.Folio_Payment_Cash.Id, TorvitroPermission.Profile_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_CreditCard.Id, TorvitroPermission.Profile_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_DirectBill.Id, TorvitroPermission.Profile_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_Foreign.Id, TorvitroPermission.Profile_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_External.Id, TorvitroPermission.Profile_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_BalanceTransfer.Id, TorvitroPermission.Profile_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_Bank.Id, TorvitroPermission.Profile_Folio_Change.Id);
            AddPermission(TorvitroPermission.Folio_Payment_Bonus.Id, TorvitroPermission.Profile_Folio_Change.Id);
        }
        
        /// <summary>
        /// Empty, so rolling back past this migration makes no calls and leaves in place whatever
        /// Up passed to AddPermission.
        /// </summary>
        public override void Down()
        {
        }
    }
}
