/*
 * Resolves a dictionary entity by id when one is present, otherwise by code. The id wins over the
 * code, and having neither throws ArgumentNullException.
 */
using System;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.BL.Contracts
{
    public static class IDictionaryRegistryMixin
    {
        public static T GetByIdOrCode<T>(this IDictionaryRegistry registry, long? id, string code)
            where T : DictionaryEntity
        {
            if (id.HasValue)
                return registry.GetById<T>(id.Value);

            if (code == null)
                throw new ArgumentNullException("code");

            return registry.GetByCode<T>(code);
        }
    }
}
