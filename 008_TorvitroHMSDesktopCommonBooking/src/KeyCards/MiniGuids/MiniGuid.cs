/*
 * Converts a Guid to and from a 22-character text: the Guid's 16 bytes as base64, with + and /
 * replaced by - and _, and the padding dropped. TryParse undoes each step and reports failure
 * instead of throwing.
 */
using System;
using System.ComponentModel;

namespace Torvitro.HMS.Desktop.Common.Booking.KeyCards.MiniGuids
{
    /// <summary>
    /// A Guid written as 22 url-safe base64 characters, short enough to fit on a key card.
    /// </summary>
    [TypeConverter(typeof(MiniGuidTypeConverter))]
    public struct MiniGuid
    {
        private readonly Guid _guid;

        public MiniGuid(Guid guid)
        {
            _guid = guid;
        }

        public static MiniGuid NewGuid()
        {
            return new MiniGuid(Guid.NewGuid());
        }

        public static bool TryParse(string value, out MiniGuid miniGuid)
        {
            miniGuid = default(MiniGuid);
            // 16 bytes encode to 24 base64 characters, and the last two are the == padding that
            // ToString drops, so only 22 characters can be valid.
            if (value == null || value.Length != 22)
                return false;
            var bytes = new byte[16];
            // + and /, and the padding, are restored before decoding; written must be exactly 16,
            // so every byte of the Guid is filled.
            if (!Convert.TryFromBase64String(value.Replace('-', '+').Replace('_', '/') + "==", bytes, out var written) || written != 16)
                return false;
            miniGuid = new MiniGuid(new Guid(bytes));
            return true;
        }

        public override string ToString()
        {
            return Convert.ToBase64String(_guid.ToByteArray()).Substring(0, 22).Replace('+', '-').Replace('/', '_');
        }

        public static implicit operator string(MiniGuid miniGuid)
        {
            return miniGuid.ToString();
        }
    }
}
