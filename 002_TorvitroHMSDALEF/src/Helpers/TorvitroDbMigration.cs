/*
 * Migration base whose AddPermission grants a new permission to every user and role that already
 * holds an existing one. Each user's PermissionStatus is copied to the new permission.
 */
using System.Data.Entity.Migrations;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.DAL.EF.Helpers
{
    /// <summary>
    /// Das Original-DbMigration kann nur SQL, die Default-SQL-Syntax existiert aber übehraupt nicht (weder PG, noch OR)
    /// </summary>
    public abstract class TorvitroDbMigration : DbMigration
    {
        protected void AddPermission(long newPermissionId, long existingPermissionId)
        {
            // The not exists clause skips users who already have the new permission, so running
            // this twice adds no duplicate rows. The ids are inlined into the SQL text as numbers.
            Sql(
                $@"
insert into 
	[security].UserPermission(UserId, PermissionId, PermissionStatus) 
select 
	up.UserId, {newPermissionId}, up.PermissionStatus 
from 
	[security].UserPermission up 
where 
	up.PermissionId = {existingPermissionId}
	and not exists(select 1 from [security].UserPermission u where u.UserId = up.UserId and u.PermissionId = {newPermissionId})
");
            // Same copy for roles, guarded against duplicates in the same way.
            Sql(
                $@"
insert into 
	[security].RolePermission(RoleId, PermissionId) 
select 
	rp.RoleId, {newPermissionId} 
from 
	[security].RolePermission rp 
where 
	rp.PermissionId = {existingPermissionId} 
	and not exists(select 1 from [security].RolePermission r where r.RoleId = rp.RoleId and r.PermissionId = {newPermissionId})
");
        }

        /// <summary>
        /// Passes only the Id of each Permission to the numeric overload.
        /// </summary>
        protected void AddPermission(Permission newPermission, Permission existingPermission)
        {
            AddPermission(newPermission.Id, existingPermission.Id);
        }
    }
}
