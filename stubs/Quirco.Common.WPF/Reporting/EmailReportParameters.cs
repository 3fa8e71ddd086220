// Stand-in for the Quirco reporting library: where a report is mailed to, carried among the
// report parameters.
using System.Collections.Generic;

namespace Quirco.Common.Reporting
{
    public class EmailReportParameters
    {
        private const string RecipientKey = "Email.Recipient";
        private const string SubjectKey = "Email.Subject";
        private const string FileNameKey = "Email.FileName";
        private const string SenderKey = "Email.Sender";

        /// <summary>
        /// Reads the values SetEmailReportParameters put into the parameters; missing ones stay
        /// null.
        /// </summary>
        public EmailReportParameters(Dictionary<string, object> parameters)
        {
            if (parameters == null)
                return;
            Recipient = Get(parameters, RecipientKey);
            Subject = Get(parameters, SubjectKey);
            FileName = Get(parameters, FileNameKey);
            Sender = Get(parameters, SenderKey);
        }

        public string Recipient { get; }

        public string Subject { get; }

        public string FileName { get; }

        public string Sender { get; }

        public static void SetEmailReportParameters(Dictionary<string, object> parameters, string recipient, string subject, string fileName, string sender)
        {
            parameters[RecipientKey] = recipient;
            parameters[SubjectKey] = subject;
            parameters[FileNameKey] = fileName;
            parameters[SenderKey] = sender;
        }

        private static string Get(Dictionary<string, object> parameters, string key)
        {
            object value;
            return parameters.TryGetValue(key, out value) ? value as string : null;
        }
    }
}
