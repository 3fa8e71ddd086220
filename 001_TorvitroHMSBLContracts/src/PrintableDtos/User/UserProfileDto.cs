/*
 * Extends the printable user with the profile's id and phone number; the base part is built from
 * the security user found in the registry by the profile's UserId.
 */
using Torvitro.HMS.Entities;
using System;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.User
{
    public class UserProfileDto : UserDto
    {
        private UserProfileDto(){}

        public UserProfileDto(UserProfile user, IDictionaryRegistry dictionaryRegistry)
            :base(dictionaryRegistry.GetById<Quirco.Common.Entities.Security.User>(user.UserId))
        {
            this.Id = user.Id;
            this.Phone = user.PhoneNumber;
        }

        public Int64 Id { get; private set; }

        public string Phone { get; private set; }
    }
}
