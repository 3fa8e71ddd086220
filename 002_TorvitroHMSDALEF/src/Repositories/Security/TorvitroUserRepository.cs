using Quirco.Common.DAL;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Security;
using System.Linq.Expressions;
using Quirco.Common.DAL.EF;
using System.Data.Entity;
using Unity;
using Quirco.Common.DAL.EF.Security;

namespace Torvitro.HMS.DAL.EF.Repositories.Security
{
    /// <summary>
    /// User repository for this system. It is a thin subclass of the common UserRepository with no
    /// overrides, so all user loading and saving comes from the base.
    /// </summary>
    public class TorvitroUserRepository : UserRepository
    {
        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="context">Контекст данных изменений.</param>
        /// <param name="merger">Объект, который будет отвечать за слияние детачнутых объектов при их прикреплении к контексту репозитория.</param>
        /// <param name="contextFactory">DbContext factory.</param>
        /// <param name="genericNumberGenerator">Сервис генерации уникального индекса для наследника Person.</param>
        public TorvitroUserRepository(IUnitOfWork context, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(context, merger, contextFactory, genericNumberGenerator)
        {
        }

        #endregion
    }
}
