/*
 * Resolves a service item variant by id into its name, the owning service item's code and name,
 * and that item's department as a dictionary DTO.
 */
using Torvitro.HMS.Entities.Dictionaries;
using System.Linq;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Service
{
    public class PrintableServiceItemVariantDto
    {
        public static PrintableServiceItemVariantDto Map(
                IDictionaryRegistry dictionaries,
                long serviceItemVariantId)
        {
            // Variants are not fetched by id directly: every service item in the registry is
            // walked and the first variant with a matching id is taken, so the cost grows with the
            // total number of variants.
            var serviceItemVariant = dictionaries.GetAll<ServiceItem>()
                .SelectMany(s => s.ServiceVariants)
                .FirstOrDefault(v => v.Id == serviceItemVariantId);

            return new PrintableServiceItemVariantDto
            {
                Name = serviceItemVariant.Name,
                ServiceCode = serviceItemVariant.ServiceItem.Code,
                ServiceName = serviceItemVariant.ServiceItem.Name,
                Department = dictionaries.GetDto<Department>(serviceItemVariant.ServiceItem.DepartmentId)
            };
        }

        public string Name { get; private set; }

        public string ServiceCode { get; private set; }

        public string ServiceName { get; private set; }

        public Shared.DictionaryEntityDto Department { get; private set; }
    }
}
