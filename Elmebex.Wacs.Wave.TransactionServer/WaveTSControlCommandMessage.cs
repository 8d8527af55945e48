/*
 * Pairs a raw message body with its broker properties so both travel through the processing queue.
 */
using Elmebex.Wacs.Common.Rabbitry.Topology;

namespace Elmebex.Wacs.Wave.TransactionServer
{
    class WaveTSControlCommandMessage
    {
        public byte[] Message { get; set; }

        public MessageProperties Properties { get; set; }
    }
}
