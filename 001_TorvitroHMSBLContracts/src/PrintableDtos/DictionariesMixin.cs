using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos
{
    /// <summary>
    /// Вспомогательные функции для работы с Dictionaries
    /// </summary>
    public static class DictionariesMixin
    {
        /// <summary>
        /// Взять код записи из справочника
        /// </summary>
        /// <param name="registry">Реестр словарей</param>
        /// <param name="dictionaryEntryId">ID записи</param>
        /// <returns>Код записи</returns>
        public static string GetCode<T>(this IDictionaryRegistry registry, long? dictionaryEntryId) where T : IDictionaryEntity
        {
            // A null id yields null in all three helpers, so optional references print as blank.
            if (dictionaryEntryId == null)
                return null;
            var entry = registry.GetById<T>(dictionaryEntryId.Value);
            // Unlike GetDto, a missing entry for a non-null id throws, so a printout fails instead
            // of showing a blank code.
            if (entry == null)
                throw new System.ApplicationException($"Словарная запись типа '{typeof(T).FullName}' с идентификатором {dictionaryEntryId} не найдена");
            return entry.Code;
        }

        /// <summary>
        /// Взять имя записи из справочника
        /// </summary>
        /// <param name="registry">Реестр словарей</param>
        /// <param name="dictionaryEntryId">ID записи</param>
        /// <returns>Имя записи</returns>
        public static string GetName<T>(this IDictionaryRegistry registry, long? dictionaryEntryId) where T : IDictionaryEntity
        {
            if (dictionaryEntryId == null)
                return null;
            var entry = registry.GetById<T>(dictionaryEntryId.Value);
            // Same rule as GetCode: non-null id with no entry throws.
            if (entry == null)
                throw new System.ApplicationException($"Словарная запись типа '{typeof(T).FullName}' с идентификатором {dictionaryEntryId} не найдена");
            return entry.Name;
        }

        /// <summary>
        /// Взять объект из справочника
        /// </summary>
        /// <param name="registry">Реестр словарей</param>
        /// <param name="dictionaryEntryId">ID записи</param>
        /// <returns>Объекет dto записи словаря или null в случае когда его нет в реестре</returns>
        public static Shared.DictionaryEntityDto GetDto<T>(this IDictionaryRegistry registry, long? dictionaryEntryId) where T : IDictionaryEntity
        {
            if (dictionaryEntryId == null)
                return null;
            var entry = registry.GetById<T>(dictionaryEntryId.Value);
            // The forgiving variant: a missing entry returns null instead of throwing.
            return entry == null
                ? null
                : new Shared.DictionaryEntityDto(entry);
        }
    }
}
