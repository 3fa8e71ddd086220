using Quirco.Common.DAL;
using Quirco.Common.DAL.Merging;
using Quirco.Common.DAL.EF;
using Quirco.Common.Entities.Security;
using Unity;
using Quirco.Common.DAL.EF.Security;

namespace Torvitro.HMS.DAL.EF.Repositories.Security
{
    /// <summary>
    /// Role repository for this system. It inherits everything from the common RoleRepository and
    /// adds no members, so changes in role behaviour belong in the base.
    /// </summary>
    public class TorvitroRoleRepository : RoleRepository
    {
        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="context">Контекст данных изменений.</param>
        /// <param name="merger">Объект, который будет отвечать за слияние детачнутых объектов при их прикреплении к контексту репозитория.</param>
        /// <param name="contextFactory">DbContext factory.</param>
        /// <param name="genericNumberGenerator">Сервис генерации уникального индекса для наследника Person.</param>
        public TorvitroRoleRepository(IUnitOfWork context, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(context, merger, contextFactory, genericNumberGenerator)
        {
        }

        #endregion
    }
}
