// Stand-in for the Quirco device integration library: the agent (a business unit selling on
// behalf of another) printed on a receipt.
using System;

namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class AgentInfo
    {
        /// <summary>
        /// The agent role, as the caller's enumeration.
        /// </summary>
        public Enum Type { get; set; }

        public string Name { get; set; }

        public string Inn { get; set; }

        public string Phone { get; set; }

        public string Address { get; set; }
    }
}
