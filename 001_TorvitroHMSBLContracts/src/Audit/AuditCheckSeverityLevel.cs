using System.ComponentModel;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Audit
{
    /// <summary>
    /// None, the default 0, is a check without a finding; the descriptions are the Russian display
    /// text.
    /// </summary>
    [DataContract]
    public enum AuditCheckSeverityLevel
    {
        [EnumMember]
        [Description("Нет")]
        None = 0,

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
        Request = 4,

        /// <summary>
        /// A finding the audit can get past once the user confirms it.
        /// </summary>
        [EnumMember]
        [Description("Исправимая ошибка")]
        Recoverable = 5,

        [EnumMember]
        [Description("Критическая ошибка")]
        Critical = 6
    }
}
