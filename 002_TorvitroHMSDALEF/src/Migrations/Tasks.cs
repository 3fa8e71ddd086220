/*
 * Defines one schema migration that adds the task-management tables in the "task" schema and
 * removes them again. Up creates six tables: Task, its per-task material, reader and subscriber
 * rows, TaskType, and per-type default materials. Each table gets an identity primary key, foreign
 * keys into existing user, profile, booking, room, store and dictionary tables, and an index on
 * every foreign-key column. Down undoes this in three passes: constraints first, then indexes,
 * then tables. The migration id and target model come from the companion partial class.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Tasks : DbMigration
    {
        /// <summary>
        /// Runs when the database is migrated forward to this migration. It only adds objects, so
        /// existing data in the referenced tables is untouched.
        /// </summary>
        public override void Up()
        {
            // Central task row. Every reference except TaskTypeId is nullable, so a task can exist
            // without a reservation, guest, company, room or assignee. Status is required, but any
            // text is accepted because no length or value limit is set. InsertTime is a rowversion
            // column that SQL Server fills and changes on every insert or update, so the
            // application never writes it. LinkedTaskId points back into this same table, which
            // lets tasks form chains. No ForeignKey call passes cascadeDelete, so deleting any
            // referenced row fails while a task still points at it.
            CreateTable(
                "task.Task",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        LinkedTaskId = c.Long(),
                        ReservationId = c.Long(),
                        GroupBookingId = c.Long(),
                        GuestProfileId = c.Long(),
                        CompanyProfileId = c.Long(),
                        RoomId = c.Long(),
                        TaskTypeId = c.Long(nullable: false),
                        Status = c.String(nullable: false),
                        Note = c.String(),
                        Priority = c.Int(nullable: false),
                        ScheduledTime = c.DateTime(),
                        AssignedUserId = c.Long(),
                        Description = c.String(),
                        AssignedTime = c.DateTime(),
                        CompletedTime = c.DateTime(),
                        InsertTime = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifyTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.AssignedUserId)
                .ForeignKey("dbo.CompanyProfile", t => t.CompanyProfileId)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("dbo.GroupBooking", t => t.GroupBookingId)
                .ForeignKey("dbo.GuestProfile", t => t.GuestProfileId)
                .ForeignKey("task.Task", t => t.LinkedTaskId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dbo.Reservation", t => t.ReservationId)
                .ForeignKey("dict.Room", t => t.RoomId)
                .ForeignKey("task.TaskType", t => t.TaskTypeId)
                .Index(t => t.LinkedTaskId)
                .Index(t => t.ReservationId)
                .Index(t => t.GroupBookingId)
                .Index(t => t.GuestProfileId)
                .Index(t => t.CompanyProfileId)
                .Index(t => t.RoomId)
                .Index(t => t.TaskTypeId)
                .Index(t => t.AssignedUserId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            // Records the material actually used by one task. ConsumedQuantity uses decimal(18,2):
            // 16 digits before the point and 2 after. For example, 3.456 is stored as 3.46, and
            // values above 9999999999999999.99 are rejected. Both TaskId and ConsumableMaterialId
            // are required, so a row cannot exist without its task and its material.
            CreateTable(
                "task.TaskConsumableMaterial",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        TaskId = c.Long(nullable: false),
                        ConsumableMaterialId = c.Long(nullable: false),
                        ConsumedQuantity = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CreateTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifyTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("store.ConsumableMaterial", t => t.ConsumableMaterialId)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("task.Task", t => t.TaskId)
                .Index(t => t.TaskId)
                .Index(t => t.ConsumableMaterialId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            // Links a task to a user in the reader role. No unique index covers (TaskId, UserId),
            // so the schema accepts the same pair more than once. Preventing duplicates is up to
            // the code that inserts rows.
            CreateTable(
                "task.TaskReader",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        TaskId = c.Long(nullable: false),
                        UserId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("task.Task", t => t.TaskId)
                .ForeignKey("security.User", t => t.UserId)
                .Index(t => t.TaskId)
                .Index(t => t.UserId);
            
            // Same shape as TaskReader but for subscribers, and it likewise allows duplicate
            // (TaskId, UserId) pairs. Because the foreign key to task.Task does not cascade, these
            // rows must be deleted before their task can be.
            CreateTable(
                "task.TaskSubscriber",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        TaskId = c.Long(nullable: false),
                        UserId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("task.Task", t => t.TaskId)
                .ForeignKey("security.User", t => t.UserId)
                .Index(t => t.TaskId)
                .Index(t => t.UserId);
            
            // Defines a kind of task. Code and Name are required, while Code and Note are both
            // capped at 8 characters, so longer input fails on insert or update.
            // CleaningOnCompletionId and ConsumeStoreId are optional links to a cleaning type and
            // a store. Duration is a single-precision float. InsertTime is again a
            // server-maintained rowversion.
            CreateTable(
                "task.TaskType",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        DepartmentId = c.Long(),
                        ActiveFlag = c.Boolean(nullable: false),
                        ConsumeStoreId = c.Long(),
                        CleaningOnCompletionId = c.Long(),
                        Code = c.String(nullable: false, maxLength: 8),
                        Note = c.String(maxLength: 8),
                        Name = c.String(nullable: false, maxLength: 255),
                        State = c.DateTime(),
                        AllowLinking = c.Boolean(nullable: false),
                        Duration = c.Single(nullable: false),
                        IsReservable = c.Boolean(nullable: false),
                        Version = c.String(maxLength: 10),
                        InsertTime = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        Description = c.String(),
                        CreateTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifyTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dict.CleaningType", t => t.CleaningOnCompletionId)
                .ForeignKey("store.Store", t => t.ConsumeStoreId)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("dict.Department", t => t.DepartmentId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .Index(t => t.DepartmentId)
                .Index(t => t.ConsumeStoreId)
                .Index(t => t.CleaningOnCompletionId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            // Default material quantities per task type, using the same decimal(18,2) rule as
            // task.TaskConsumableMaterial. A type can list the same material several times,
            // because no unique index covers (TaskTypeId, ConsumableMaterialId).
            CreateTable(
                "task.TaskTypeConsumableMaterial",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        TaskTypeId = c.Long(nullable: false),
                        ConsumableMaterialId = c.Long(nullable: false),
                        ConsumedQuantity = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CreateTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifyTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("store.ConsumableMaterial", t => t.ConsumableMaterialId)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("task.TaskType", t => t.TaskTypeId)
                .Index(t => t.TaskTypeId)
                .Index(t => t.ConsumableMaterialId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
        }
        
        /// <summary>
        /// Reverses Up. SQL Server refuses to drop a table that a foreign key still references, so
        /// every constraint added by Up is removed before any table is dropped. After that, the
        /// DropTable calls near the end can run in any order. Tables outside the "task" schema,
        /// such as security.User, are left in place.
        /// </summary>
        public override void Down()
        {
            // The Task-to-TaskType constraint is removed first. Without this step, dropping
            // task.TaskType later would be blocked while task.Task still references it.
            DropForeignKey("task.Task", "TaskTypeId", "task.TaskType");
            DropForeignKey("task.TaskType", "ModifiedUserId", "security.User");
            DropForeignKey("task.TaskType", "DepartmentId", "dict.Department");
            DropForeignKey("task.TaskType", "CreatedUserId", "security.User");
            DropForeignKey("task.TaskType", "ConsumeStoreId", "store.Store");
            DropForeignKey("task.TaskTypeConsumableMaterial", "TaskTypeId", "task.TaskType");
            DropForeignKey("task.TaskTypeConsumableMaterial", "ModifiedUserId", "security.User");
            DropForeignKey("task.TaskTypeConsumableMaterial", "CreatedUserId", "security.User");
            DropForeignKey("task.TaskTypeConsumableMaterial", "ConsumableMaterialId", "store.ConsumableMaterial");
            DropForeignKey("task.TaskType", "CleaningOnCompletionId", "dict.CleaningType");
            DropForeignKey("task.TaskSubscriber", "UserId", "security.User");
            DropForeignKey("task.TaskSubscriber", "TaskId", "task.Task");
            DropForeignKey("task.Task", "RoomId", "dict.Room");
            DropForeignKey("task.Task", "ReservationId", "dbo.Reservation");
            DropForeignKey("task.TaskReader", "UserId", "security.User");
            DropForeignKey("task.TaskReader", "TaskId", "task.Task");
            DropForeignKey("task.Task", "ModifiedUserId", "security.User");
            // This is the self-reference inside task.Task, and it must be gone before task.Task
            // itself can be dropped.
            DropForeignKey("task.Task", "LinkedTaskId", "task.Task");
            DropForeignKey("task.Task", "GuestProfileId", "dbo.GuestProfile");
            DropForeignKey("task.Task", "GroupBookingId", "dbo.GroupBooking");
            DropForeignKey("task.Task", "CreatedUserId", "security.User");
            // These constraints of task.TaskConsumableMaterial, like those of task.TaskReader and
            // task.TaskSubscriber above, point at task.Task. Removing them here is what lets
            // task.Task be dropped last.
            DropForeignKey("task.TaskConsumableMaterial", "TaskId", "task.Task");
            DropForeignKey("task.TaskConsumableMaterial", "ModifiedUserId", "security.User");
            DropForeignKey("task.TaskConsumableMaterial", "CreatedUserId", "security.User");
            DropForeignKey("task.TaskConsumableMaterial", "ConsumableMaterialId", "store.ConsumableMaterial");
            DropForeignKey("task.Task", "CompanyProfileId", "dbo.CompanyProfile");
            DropForeignKey("task.Task", "AssignedUserId", "security.User");
            // Each DropIndex removes an index that Up created on a foreign-key column, matching
            // the indexes one for one. All foreign keys have already been dropped above, so no
            // constraint still depends on these indexes.
            DropIndex("task.TaskTypeConsumableMaterial", new[] { "ModifiedUserId" });
            DropIndex("task.TaskTypeConsumableMaterial", new[] { "CreatedUserId" });
            DropIndex("task.TaskTypeConsumableMaterial", new[] { "ConsumableMaterialId" });
            DropIndex("task.TaskTypeConsumableMaterial", new[] { "TaskTypeId" });
            DropIndex("task.TaskType", new[] { "ModifiedUserId" });
            DropIndex("task.TaskType", new[] { "CreatedUserId" });
            DropIndex("task.TaskType", new[] { "CleaningOnCompletionId" });
            DropIndex("task.TaskType", new[] { "ConsumeStoreId" });
            DropIndex("task.TaskType", new[] { "DepartmentId" });
            DropIndex("task.TaskSubscriber", new[] { "UserId" });
            DropIndex("task.TaskSubscriber", new[] { "TaskId" });
            DropIndex("task.TaskReader", new[] { "UserId" });
            DropIndex("task.TaskReader", new[] { "TaskId" });
            DropIndex("task.TaskConsumableMaterial", new[] { "ModifiedUserId" });
            DropIndex("task.TaskConsumableMaterial", new[] { "CreatedUserId" });
            DropIndex("task.TaskConsumableMaterial", new[] { "ConsumableMaterialId" });
            DropIndex("task.TaskConsumableMaterial", new[] { "TaskId" });
            DropIndex("task.Task", new[] { "ModifiedUserId" });
            DropIndex("task.Task", new[] { "CreatedUserId" });
            DropIndex("task.Task", new[] { "AssignedUserId" });
            DropIndex("task.Task", new[] { "TaskTypeId" });
            DropIndex("task.Task", new[] { "RoomId" });
            DropIndex("task.Task", new[] { "CompanyProfileId" });
            DropIndex("task.Task", new[] { "GuestProfileId" });
            DropIndex("task.Task", new[] { "GroupBookingId" });
            DropIndex("task.Task", new[] { "ReservationId" });
            DropIndex("task.Task", new[] { "LinkedTaskId" });
            // With all constraints and indexes removed, the tables are dropped. Any rows they hold
            // are deleted with them, and Down keeps no copy.
            DropTable("task.TaskTypeConsumableMaterial");
            DropTable("task.TaskType");
            DropTable("task.TaskSubscriber");
            DropTable("task.TaskReader");
            DropTable("task.TaskConsumableMaterial");
            // task.Task is dropped last. It was the table most referenced by the other task
            // tables, although their constraints are already gone by this point.
            DropTable("task.Task");
        }
    }
}
