/*
 * Models an event record serialized with Newtonsoft.Json, together with the source it came from.
 * WacsEvent builds its address from the base class's SYSTEM_URI plus events/, and its batch
 * address from that plus BATCH_URL. Setting eventCode also splits the code into four byte parts
 * that are kept out of the JSON.
 */
namespace Elmebex.Wacs.Api.Model.Events
{
    using System;

    [Serializable]
    public class WacsEventSource
    {
        public int id { get; set; }
        public int boardNumber { get; set; }
        public int ioIndex { get; set; }

        public WacsEventSource() { }
    }

    [Serializable]
    public class WacsEvent : WacsBase, ISupportBatchOperations
    {
        private WacsEventCode _eventCode;

        public Guid id { get; set; }
        public WacsEventSource source { get; set; }
        public DateTime occuredDateTime { get; set; }
        public DateTime receivedDateTime { get; set; }
        public string description { get; set; }
        public object metaData { get; set; }
        public int psnId { get; set; }
        public string cardNumber { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Guid correlationId { get; set; }

        public WacsEvent() : this(string.Empty)
        {
        }

        /// <summary>
        /// Instance field initializers run before any constructor body, so this is already set even
        /// though it is declared after a constructor.
        /// </summary>
        private readonly string RESOURCE_URI = "events/";

        /// <summary>
        /// A null or blank id leaves id as Guid.Empty; any other text must parse as a Guid, or the
        /// Guid constructor throws FormatException. source always gets a fresh instance, so its
        /// fields can be set without a null check.
        /// </summary>
        public WacsEvent(string id)
        {
            if (!string.IsNullOrWhiteSpace(id))
            {
                this.id = new Guid(id);
            }

            source = new WacsEventSource();
        }


        #region Properties
        public WacsEventCode eventCode
        {
            get { return _eventCode; }
            set
            {
                _eventCode = value;

                // BitConverter.GetBytes follows the machine's byte order. On a little-endian host,
                // 0x01020304 gives systemTypeCode 0x01, typeCode 0x02, subTypeCode 0x03 and
                // extendedTypeCode 0x04. Setting the four byte properties directly does not change
                // eventCode.
                byte[] val = (((uint)value != 0x0) ? BitConverter.GetBytes((uint)value) : new byte[4]);
                systemTypeCode = val[3];
                typeCode = val[2];
                subTypeCode = val[1];
                extendedTypeCode = val[0];
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public byte systemTypeCode { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public byte typeCode { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public byte subTypeCode { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public byte extendedTypeCode { get; set; }

        public override string Uri => SYSTEM_URI + RESOURCE_URI;
        public override string Key => this.id.ToString();

        public int ack { get; set; }

        /// <summary>
        /// Casts the raw ack integer with no range check.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public WacsAlarmStatus AckStatus => (WacsAlarmStatus)ack;

        public string ackUserId { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public string BatchUri => Uri + BATCH_URL; 
        #endregion
    }
}
