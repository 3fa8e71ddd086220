// Stand-in for the Quirco framework (Quirco.Common): a status change offered to the user. A denied
// transition is still described, with the reasons it cannot be taken now.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Quirco.Common.Workflow
{
    [DataContract]
    public class TransitionDescriptor<TStatus>
    {
        [DataMember]
        public string TransitionId { get; set; }

        [DataMember]
        public string ActionName { get; set; }

        [DataMember]
        public bool IsVisible { get; set; } = true;

        /// <summary>The transition the user most likely wants, shown as the primary command.</summary>
        [DataMember]
        public bool IsMain { get; set; }

        [DataMember]
        public List<string> DenyReasons { get; set; } = new List<string>();

        /// <summary>Shown after the transition succeeded; null shows nothing.</summary>
        [DataMember]
        public string SuccessMessage { get; set; }

        public bool IsDenied()
        {
            return DenyReasons != null && DenyReasons.Any();
        }

        public override bool Equals(object obj)
        {
            var other = obj as TransitionDescriptor<TStatus>;
            return other != null && other.TransitionId == TransitionId;
        }

        public override int GetHashCode()
        {
            return TransitionId?.GetHashCode() ?? 0;
        }
    }
}
