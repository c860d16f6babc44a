/*
 * Holds plain data objects for sync telemetry errors, mapping results, support and automail
 * requests, connector lists and mail-send timestamps. Each class is private fields behind get/set
 * properties with an empty constructor, so a serializer or caller can create one and fill it
 * property by property. TelematryError is the only type that uses another, grouping ErrorLog
 * entries into three lists. Only the two mail-status classes fix their JSON names with Newtonsoft
 * attributes; the rest serialize under their property names as written.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Talnelia._360Sync.WindowsSync.Extension
{
    /// <summary>
    /// One error record holding a source string, an int count in Attemt and an array of messages;
    /// until set, the fields keep their defaults of null, 0 and null.
    /// </summary>
    public class ErrorLog
    {
        private string source;
        private int attemt;
        private string[] error;

        public ErrorLog()
        {
        }

        public string Source
        {
            get
            {
                return source;
            }
            set
            {
                source = value;
            }
        }
        public int Attemt
        {
            get
            {
                return attemt;
            }
            set
            {
                attemt = value;
            }
        }
        public string[] Error
        {
            get
            {
                return error;
            }
            set
            {
                error = value;
            }
        }
    }

    /// <summary>
    /// Groups ErrorLog entries by area, with separate lists for Connection, Mapping and Schedule
    /// errors.
    /// </summary>
    public class TelematryError
    {
        /// <summary>
        /// The three lists start empty rather than null, so code can add entries straight away; a
        /// getter returns null only after null is assigned through its setter.
        /// </summary>
        private List<ErrorLog> connection = new List<ErrorLog>();
        private List<ErrorLog> mapping = new List<ErrorLog>();
        private List<ErrorLog> schedule= new List<ErrorLog>();

        public TelematryError()
        {
        }

        public List<ErrorLog> Connection
        {
            get
            {
                return connection;
            }
            set
            {
                connection = value;
            }
        }
        public List<ErrorLog> Mapping
        {
            get
            {
                return mapping;
            }
            set
            {
                mapping = value;
            }
        }
        public List<ErrorLog> Schedule
        {
            get
            {
                return schedule;
            }
            set
            {
                schedule = value;
            }
        }
    }

    /// <summary>
    /// A fresh instance has Success and IsContactSupportTeam false and Error null, so it reads as a
    /// failure with no message until the fields are set.
    /// </summary>
    public class MaapingResult
    {
        private bool success;
        private string error;
        private bool isContactSupportTeam;

        public MaapingResult()
        {
        }

        public bool Success
        {
            get
            {
                return success;
            }
            set
            {
                success = value;
            }
        }
        public string Error
        {
            get
            {
                return error;
            }
            set
            {
                error = value;
            }
        }
        public bool IsContactSupportTeam
        {
            get
            {
                return isContactSupportTeam;
            }
            set
            {
                isContactSupportTeam = value;
            }
        }
    }

    /// <summary>
    /// Pairs one connection string with an array of method names; Methods stays null until
    /// assigned.
    /// </summary>
    public class MaapingMethods
    {
        private string connection;
        private string[] methods;

        public MaapingMethods()
        {
        }

        public string Connection
        {
            get
            {
                return connection;
            }
            set
            {
                connection = value;
            }
        }
        public string[] Methods
        {
            get
            {
                return methods;
            }
            set
            {
                methods = value;
            }
        }
    }

    /// <summary>
    /// Carries a subject and message as two independent strings, both null until set.
    /// </summary>
    public class SupportTeam
    {
        private string subject;
        private string message;

        public SupportTeam()
        {
        }

        public string Subject
        {
            get
            {
                return subject;
            }

            set
            {
                subject = value;
            }
        }

        public string Message
        {
            get
            {
                return message;
            }

            set
            {
                message = value;
            }
        }
    }

    /// <summary>
    /// TelematryType and Source are null and IsCancel is false on a new instance.
    /// </summary>
    public class AutomailTeam
    {
        private string telematryType;
        private string source;
        private bool isCancel;

        public AutomailTeam()
        {
        }

        public string TelematryType
        {
            get
            {
                return telematryType;
            }

            set
            {
                telematryType = value;
            }
        }
        public string Source
        {
            get
            {
                return source;
            }

            set
            {
                source = value;
            }
        }

        public bool IsCancel
        {
            get
            {
                return isCancel;
            }

            set
            {
                isCancel = value;
            }
        }
    }

    /// <summary>
    /// Unlike the lists in TelematryError, ConnectorIds starts null, so callers must assign a list
    /// or check for null before adding to it.
    /// </summary>
    public class ConnectorsToVerify
    {
        private List<string> connectorIds;

        public ConnectorsToVerify()
        {
        }

        public List<string> ConnectorIds
        {
            get
            {
                return connectorIds;
            }

            set
            {
                connectorIds = value;
            }
        }
    }

    /// <summary>
    /// Wraps a single connector string, null until assigned.
    /// </summary>
    public class ConnectorFileExtensions
    {
        private string connector;

        public ConnectorFileExtensions()
        {
        }

        public string Connector
        {
            get
            {
                return connector;
            }

            set
            {
                connector = value;
            }
        }
    }

    /// <summary>
    /// Holds two optional timestamps as nullable longs; either is null when the JSON omits the
    /// field or holds null.
    /// </summary>
    public class ScheduleSyncStatus
    {
        private long? lastMailSentAt;
        private long? lastExpiryMailSentAt;

        public ScheduleSyncStatus()
        {
        }

        /// <summary>
        /// The attribute pins the JSON name to this camelCase spelling regardless of the
        /// serializer's naming settings, so stored data keeps matching.
        /// </summary>
        [JsonProperty("lastMailSentAt")]
        public long? LastMailSentAt
        {
            get
            {
                return lastMailSentAt;
            }
            set
            {
                lastMailSentAt = value;
            }
        }

        [JsonProperty("lastExpiryMailSentAt")]
        public long? LastExpiryMailSentAt
        {
            get
            {
                return lastExpiryMailSentAt;
            }
            set
            {
                lastExpiryMailSentAt = value;
            }
        }
    }

    /// <summary>
    /// Empty is one shared instance: readonly fixes the reference but not its contents, so setting
    /// LastMailSentAt on Empty changes it for every caller that reads Empty.
    /// </summary>
    public class ConnectionVerificationMailStatus
    {
        /// <summary>
        /// The status used when none is stored or it can't be read.
        /// </summary>
        public static readonly ConnectionVerificationMailStatus Empty = new ConnectionVerificationMailStatus();

        private long? lastMailSentAt;

        public ConnectionVerificationMailStatus()
        {
        }

        /// <summary>
        /// Same pinned JSON name as in ScheduleSyncStatus, so both classes read and write this
        /// field under the same key.
        /// </summary>
        [JsonProperty("lastMailSentAt")]
        public long? LastMailSentAt
        {
            get
            {
                return lastMailSentAt;
            }
            set
            {
                lastMailSentAt = value;
            }
        }
    }
}
