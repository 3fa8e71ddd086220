using System;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos
{
    /// <summary>
    /// Общий контекст печати
    /// </summary>
    public class PrintableContextDto
    {
        /// <summary>
        /// Текущая дата
        /// </summary>
        public DateTime CurrentDate { get; set; }

        /// <summary>
        /// ФИО пользователя, т.е. фамилия, имя, отчество
        /// </summary>
        public string UserFullName { get; set; }

        /// <summary>
        /// Фамилия и инициалы пользователя, фамилия И.О.
        /// </summary>
        public string UserNameWithInitials { get; set; }

        /// <summary>
        /// Телелефон пользователя
        /// </summary>
        public string UserPhone { get; set; }

        /// <summary>
        /// The dictionaries argument is not used; user and user.User must be non-null.
        /// </summary>
        public PrintableContextDto(IDictionaryRegistry dictionaries, UserProfile user)
        {
            // Local machine time, taken once when the context is built.
            this.CurrentDate = DateTime.Now;
            this.UserFullName = user.User.GetFullName();
            this.UserNameWithInitials = user.User.GetLastNameAndInitials();
            this.UserPhone = user.PhoneNumber;
        }
    }
}
