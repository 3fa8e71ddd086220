/*
 * Creates nine tables and then adds nine settings columns to the existing dbo.Groups table. Every
 * new table has a bigint identity key and the same four audit columns (CreatedOn, ModifiedOn,
 * Created_By, Modified_By). All but AttenderLogDetails and AbsentCalculations also carry LogData
 * and an rv rowversion. The only foreign key runs from dbo.AttenderLogs to dbo.AttenderLogDetails,
 * so Down drops that key and its index first and removes AttenderLogs before AttenderLogDetails.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Initial : DbMigration
    {
        /// <summary>
        /// AttenderLogDetails is created before AttenderLogs because AttenderLogs names it as the
        /// target of its foreign key.
        /// </summary>
        public override void Up()
        {
            // rv is a SQL Server rowversion that the database changes on every insert and update;
            // mapped as a timestamp, EF can compare it on update to detect a concurrent change.
            // Name and Code have no maxLength, so they become nvarchar(max). DeviceId is required,
            // but no foreign key checks it.
            CreateTable(
                "dbo.Doors",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Name = c.String(),
                        Code = c.String(),
                        DeviceId = c.Long(nullable: false),
                        LogData = c.String(maxLength: 2000),
                        rv = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        Created_By = c.Long(),
                        Modified_By = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // GroupId is nullable and has no foreign key, so an employee row can exist without a
            // group and the database never checks that the group exists. LeavingDate stays null
            // while no leaving date is set.
            CreateTable(
                "dbo.Employees",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        GroupId = c.Long(),
                        Name = c.String(),
                        DateOfBirth = c.DateTime(),
                        JoiningDate = c.DateTime(),
                        LeavingDate = c.DateTime(),
                        Email = c.String(),
                        Phone = c.String(),
                        Address = c.String(),
                        LogData = c.String(maxLength: 2000),
                        rv = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        Created_By = c.Long(),
                        Modified_By = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // LocationId and DoorId are short strings with a cap, so longer values
            // fail on insert instead of being cut short. DoorId is a string here although Doors.Id
            // is a bigint, and no foreign key joins them.
            CreateTable(
                "dbo.AccessDetails",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        GroupName = c.String(nullable: false, maxLength: 64),
                        LocationId = c.String(nullable: false, maxLength: 8),
                        DeviceId = c.Long(nullable: false),
                        DoorId = c.String(maxLength: 8),
                        EventTime = c.DateTime(),
                        Need2ChkCam = c.Boolean(nullable: false),
                        RemainingStay = c.Single(nullable: false),
                        IsLateEntry = c.Boolean(nullable: false),
                        MacAddress = c.String(),
                        LogData = c.String(maxLength: 2000),
                        rv = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        Created_By = c.Long(),
                        Modified_By = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Only DeviceId is required. None of the three ids has a foreign key or a unique
            // index, so the same employee and device pair can be stored more than once.
            CreateTable(
                "dbo.EmployeeDevices",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        EmployeeId = c.Long(),
                        DeviceId = c.Long(nullable: false),
                        GroupId = c.Long(),
                        LogData = c.String(maxLength: 2000),
                        rv = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        Created_By = c.Long(),
                        Modified_By = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Balance is decimal(18,2), which allows 16 digits before the point and 2 after. The
            // largest value is therefore 9999999999999999.99, and finer fractions such as 1.255
            // cannot be kept exactly. Year is a plain int with no range check.
            CreateTable(
                "dbo.LeaveBalances",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        EmployeeId = c.Long(),
                        Balance = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Remarks = c.String(),
                        LeaveTypeId = c.Long(),
                        Year = c.Int(nullable: false),
                        IsPaid = c.Boolean(nullable: false),
                        LogData = c.String(maxLength: 2000),
                        rv = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        Created_By = c.Long(),
                        Modified_By = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // GroupId and Date are both required here, unlike GroupId in Employees. No unique
            // index stops two holidays from having the same group and date.
            CreateTable(
                "dbo.Holidays",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        GroupId = c.Long(nullable: false),
                        Name = c.String(),
                        Description = c.String(),
                        Date = c.DateTime(nullable: false),
                        LogData = c.String(maxLength: 2000),
                        rv = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        Created_By = c.Long(),
                        Modified_By = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // This table is the parent of dbo.AttenderLogs. It has no rv or LogData, and both Date
            // and EmployeeId may be null.
            CreateTable(
                "dbo.AttenderLogDetails",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Date = c.DateTime(),
                        EmployeeId = c.Long(),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        Created_By = c.Long(),
                        Modified_By = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // InTime is required while OutTime may be null, and Incomplete is stored as its own
            // flag rather than worked out from OutTime. IsPayableShiftHours is an int, not a
            // boolean. With cascadeDelete, deleting an AttenderLogDetails row also deletes every
            // AttenderLogs row that points to it. The Index call adds an index on
            // DayAttenderLogDetailsId for that join.
            CreateTable(
                "dbo.AttenderLogs",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        InTime = c.DateTime(nullable: false),
                        OutTime = c.DateTime(),
                        ResourceId = c.Long(nullable: false),
                        DayAttenderLogDetailsId = c.Long(nullable: false),
                        WorkDuration = c.Decimal(nullable: false, precision: 18, scale: 2),
                        ShiftHours = c.Long(nullable: false),
                        IsPayableShiftHours = c.Int(nullable: false),
                        Incomplete = c.Boolean(nullable: false),
                        LogData = c.String(maxLength: 2000),
                        rv = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        Created_By = c.Long(),
                        Modified_By = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.AttenderLogDetails", t => t.DayAttenderLogDetailsId, cascadeDelete: true)
                .Index(t => t.DayAttenderLogDetailsId);
            
            // EmployeeLeaveBalance is a string of up to 10 characters, not a number. The
            // AttenderLog migration drops every column here except the key and the audit columns.
            CreateTable(
                "dbo.AbsentCalculations",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        TotalAbsentDays = c.Long(),
                        EmployeeId = c.Long(),
                        UseEmployeesLeaveBalance = c.Boolean(),
                        EmployeeLeaveBalance = c.String(maxLength: 10),
                        Date = c.DateTime(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        Created_By = c.Long(),
                        Modified_By = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // dbo.Groups is not created in this migration, so it must already exist when Up runs.
            // The durations and thresholds use c.Single, which maps to SQL real, a
            // single-precision float, so values like 0.1 are stored approximately.
            AddColumn("dbo.Groups", "EnforceShiftStartTime", c => c.Boolean(nullable: false));
            AddColumn("dbo.Groups", "ConsiderDuration", c => c.Boolean(nullable: false));
            AddColumn("dbo.Groups", "MinimumDurationShortLeave", c => c.Single(nullable: false));
            AddColumn("dbo.Groups", "MinimumDurationHalfDayLeave", c => c.Single(nullable: false));
            AddColumn("dbo.Groups", "NextDayEnabled", c => c.Boolean(nullable: false));
            AddColumn("dbo.Groups", "AssignLeaveType", c => c.Boolean(nullable: false));
            AddColumn("dbo.Groups", "PaidLeaveThreshold", c => c.Single(nullable: false));
            AddColumn("dbo.Groups", "UnPaidLeaveThreshold", c => c.Single(nullable: false));
            AddColumn("dbo.Groups", "MinimumDurationFullDayShortLeave", c => c.Single(nullable: false));
        }
        
        /// <summary>
        /// Down undoes Up in reverse order: constraint and index first, then the Groups columns,
        /// then the tables from last created to first. Every row in the dropped tables and columns
        /// is lost.
        /// </summary>
        public override void Down()
        {
            // The foreign key and its index are removed before any table is dropped, which clears
            // the only constraint linking the new tables.
            DropForeignKey("dbo.AttenderLogs", "DayAttenderLogDetailsId", "dbo.AttenderLogDetails");
            DropIndex("dbo.AttenderLogs", new[] { "DayAttenderLogDetailsId" });
            DropColumn("dbo.Groups", "MinimumDurationFullDayShortLeave");
            DropColumn("dbo.Groups", "UnPaidLeaveThreshold");
            DropColumn("dbo.Groups", "PaidLeaveThreshold");
            DropColumn("dbo.Groups", "AssignLeaveType");
            DropColumn("dbo.Groups", "NextDayEnabled");
            DropColumn("dbo.Groups", "MinimumDurationHalfDayLeave");
            DropColumn("dbo.Groups", "MinimumDurationShortLeave");
            DropColumn("dbo.Groups", "ConsiderDuration");
            DropColumn("dbo.Groups", "EnforceShiftStartTime");
            DropTable("dbo.AbsentCalculations");
            // AttenderLogs goes before AttenderLogDetails, the reverse of the creation order, so
            // the child table is removed before its parent.
            DropTable("dbo.AttenderLogs");
            DropTable("dbo.AttenderLogDetails");
            DropTable("dbo.Holidays");
            DropTable("dbo.LeaveBalances");
            DropTable("dbo.EmployeeDevices");
            DropTable("dbo.AccessDetails");
            DropTable("dbo.Employees");
            DropTable("dbo.Doors");
        }
    }
}
