/*
 * Lookup contract for entities: untyped by type name, typed, by long id, by code for
 * DictionaryEntity types, plus defined names.
 */
using System.Collections;
using System.Collections.Generic;
using Torvitro.HMS.Entities.Base;
using Quirco.Common.EF;


namespace Torvitro.HMS.BL.Contracts
{
    public interface IDictionaryRegistry
    {
        IEnumerable GetAll(string typeName);
        IEnumerable<T> GetAll<T>() where T : IEntity<long>;
        T GetById<T>(long id) where T : IEntity<long>;
        T GetByCode<T>(string code) where T : DictionaryEntity;
        string[] GetDefinitions();
    }
}
