/*
 * Mongo change-log logger that uses an entity's PropertyId as its system id when the entity
 * implements IPropertySpecificEntity.
 */
using MongoDB.Driver;
using Quirco.Common.DAL.MongoLog;
using Quirco.Common.EF;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.DAL.EF.Log
{
    public class TorvitroMongoRepositoryLogger : MongoRepositoryLogger
    {
        public TorvitroMongoRepositoryLogger(MongoUrl mongoUrl)
            : base(mongoUrl)
        {

        }

        protected override long GetSystemId<T>(T entity)
        {
            var propertySpecificEntity = entity as IPropertySpecificEntity;
            if (propertySpecificEntity != null)
            {
                return propertySpecificEntity.PropertyId;
            }

            // Other entities get whatever system id the base logger computes.
            return base.GetSystemId(entity);
        }
    }
}
