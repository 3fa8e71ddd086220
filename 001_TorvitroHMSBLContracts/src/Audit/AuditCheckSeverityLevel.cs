using System.ComponentModel;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Audit
{
    /// <summary>
    /// Values start at 1, so the default 0 is not a defined level; the descriptions are the Russian
    /// display text.
    /// </summary>
    [DataContract]
    public enum AuditCheckSeverityLevel
    {
        [EnumMember]
        [Description("Информация")]
        Information = 1,

        [EnumMember]
        [Description("Предупреждение")]
        Warning = 2,

        [EnumMember]
        [Description("Ошибка")]
        Fail = 3,

        [EnumMember]
        [Description("Запрос")]
        Request = 4
    }
}
