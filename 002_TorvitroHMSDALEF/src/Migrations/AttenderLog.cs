/*
 * Up moves the schema forward one step: it creates dbo.AttenderLog, adds a required
 * OutsideHoursAllowed flag to dbo.Settings and strips five columns from dbo.AbsentCalculations.
 * Down undoes each of these in reverse order, so the two methods stay mirror images.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AttenderLog : DbMigration
    {
        public override void Up()
        {
            // EmployeeId is a string of at most 8 characters here, unlike the bigint EmployeeId
            // columns in other tables, and no foreign key ties it to dbo.Employees.
            CreateTable(
                "dbo.AttenderLog",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        GroupName = c.String(nullable: false, maxLength: 64),
                        EmployeeId = c.String(nullable: false, maxLength: 8),
                        IsLate = c.Boolean(nullable: false),
                        TotalTimeInOffice = c.Single(nullable: false),
                        Date = c.DateTime(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        Created_By = c.Long(),
                        Modified_By = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("dbo.Settings", "OutsideHoursAllowed", c => c.Boolean(nullable: false));
            // Dropping these columns discards their data, and Down can re-create the columns but
            // not the old values.
            DropColumn("dbo.AbsentCalculations", "TotalAbsentDays");
            DropColumn("dbo.AbsentCalculations", "EmployeeId");
            DropColumn("dbo.AbsentCalculations", "UseEmployeesLeaveBalance");
            DropColumn("dbo.AbsentCalculations", "EmployeeLeaveBalance");
            DropColumn("dbo.AbsentCalculations", "Date");
        }
        
        public override void Down()
        {
            // Columns come back with the types and lengths they had when dbo.AbsentCalculations
            // was created, so Up can run again after Down.
            AddColumn("dbo.AbsentCalculations", "Date", c => c.DateTime(nullable: false));
            AddColumn("dbo.AbsentCalculations", "EmployeeLeaveBalance", c => c.String(maxLength: 10));
            AddColumn("dbo.AbsentCalculations", "UseEmployeesLeaveBalance", c => c.Boolean());
            AddColumn("dbo.AbsentCalculations", "EmployeeId", c => c.Long());
            AddColumn("dbo.AbsentCalculations", "TotalAbsentDays", c => c.Long());
            DropColumn("dbo.Settings", "OutsideHoursAllowed");
            DropTable("dbo.AttenderLog");
        }
    }
}
