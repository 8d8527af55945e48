/*
 * Holds one board's connection flag and two bit sets, a status set and a short-circuit set. Each
 * set is supplied as a string and converted to bytes by the ToByteArray extension when it is
 * assigned. The indexer reads single bits from either set through GetBit.
 */
namespace Elmebex.Wacs.Api.Model.Status
{
    using Elmebex.Wacs.Common.Utilities.Extensions;

    public class BoardIOStatus
    {
        private string _statusHexBytes;
        private string _statusShortBytes;

        private byte[] _status;
        private byte[] _statusShort;

        public int boardId       { get; set; }
        public string boardType  { get; set; }
        public bool connected    { get; set; }
        public string StatusHexBytes           
        { 
            get => _statusHexBytes; 
            set
            {
                _statusHexBytes = value;
                // A null assignment stores null as the string but keeps the bytes from the
                // previous non-null value.
                if (value != null)
                {
                    _status = value.ToByteArray();
                }
            }
        }
        public string StatusShoartHexBytes
        {
            get => _statusShortBytes;
            set
            {
                _statusShortBytes = value;
                if (value != null)
                {
                    _statusShort = value.ToByteArray();
                }
            }
        }

        /// <summary>
        /// An index outside 0 to 63, or a set never assigned, reads as false rather than throwing.
        /// isCheckShortCircuit picks the short-circuit set, so status[5, true] reads bit 5 of that
        /// set.
        /// </summary>
        public bool this[int bitIndex, bool isCheckShortCircuit = false]
        {
            get
            {
                if (isCheckShortCircuit == false)
                {
                    if ((bitIndex > 63) || (bitIndex < 0) || (_status == null))
                        return false;
                    else
                        return _status.GetBit(bitIndex);
                }
                else
                {
                    if ((bitIndex > 63) || (bitIndex < 0) || (_statusShort == null))
                        return false;
                    else
                        return _statusShort.GetBit(bitIndex);
                }
            }
        }
    }    
}
