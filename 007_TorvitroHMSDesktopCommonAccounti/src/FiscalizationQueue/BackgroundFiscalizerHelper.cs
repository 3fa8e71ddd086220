/*
 * Chooses the contact for an electronic check and whether to skip printing it, using two settings
 * read once per instance: Modules:BackgroundFiscalizer:Priority and
 * Modules:BackgroundFiscalizer:DontPrint.
 */
using Quirco.Common.Infrastructure.Configuration;
using System;

namespace Torvitro.HMS.Desktop.Common.Accounting.FiscalizationQueue
{
    public class BackgroundFiscalizerHelper
    {
        private readonly SendPriority? _sendPriority;
        private readonly bool _dontPrint;

        public BackgroundFiscalizerHelper()
        {
            // A missing or unparsable Priority leaves null, which is treated like any value other
            // than Phone: email first.
            _sendPriority = Enum.TryParse(ConfigurationManager.Get<string>("Modules:BackgroundFiscalizer:Priority", null), out SendPriority priority) ? (SendPriority?)priority : null;
            _dontPrint = ConfigurationManager.Get<bool>("Modules:BackgroundFiscalizer:DontPrint", false);
        }

        public string GetEmailOrPhoneByPriority(string email, string phone)
        {
            string result;

            // The ?? operator falls back only on null, so an empty string is returned as it is.
            if (_sendPriority == SendPriority.Phone)
            {
                // если нет телефона, то лучше отправим на почту, чем не отправим вообще
                result = phone ?? email;
            }
            else
            {
                // если нет почты, то можно отправить по смс
                result = email ?? phone;
            }

            return result;
        }

        public bool GetCheckDontPrint(string emailOrPhone)
        {
            // Printing is suppressed only when DontPrint is on and there is a non-empty contact to
            // send the check to.
            if (string.IsNullOrEmpty(emailOrPhone)) return false;
            return !string.IsNullOrEmpty(emailOrPhone) && _dontPrint;
        }
    }
}
