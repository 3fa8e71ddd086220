/*
 * Serializable log record with a timestamp and string fields for level, client IP, user, logger
 * name, message and error text. Each string is null until assigned.
 */
using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure
{
    [DataContract]
    public class LogEntry
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string Level { get; set; }

        [DataMember]
        public string ClientIp { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public string Logger { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Error { get; set; }
    }
}
