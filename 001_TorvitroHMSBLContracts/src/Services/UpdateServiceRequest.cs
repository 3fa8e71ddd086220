/*
 * Data contract that asks for an existing service to be updated from an AddServiceRequest model,
 * with a flag for updating all.
 */
using Torvitro.HMS.Entities;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Services
{
    [DataContract]
    public class UpdateServiceRequest
    {
        [DataMember]
        public Service Service { get; set; }

        [DataMember]
        public bool UpdateAll { get; set; }

        [DataMember]
        public AddServiceRequest Model { get; set; }

        
        public UpdateServiceRequest() { }

        /// <summary>
        /// Stores both values as given and leaves UpdateAll false.
        /// </summary>
        public UpdateServiceRequest(Service service, AddServiceRequest updateModel) {
            Service = service;
            Model = updateModel;
        }
    }
}
