using Quirco.Common.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Shared
{
    /// <summary>
    /// Code and name of a dictionary entry for printed documents; a missing entry leaves both null.
    /// </summary>
    public class DictionaryEntityDto
    {
        // For xml seriazation
        protected DictionaryEntityDto() { }

        public DictionaryEntityDto(IDictionaryEntity entity)
        {
            if (entity == null)
                return;
            this.Code = entity.Code;
            this.Name = entity.Name;
        }

        public string Code { get; private set; }

        public string Name { get; private set; }
    }
}
