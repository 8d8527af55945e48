/*
 * One WAVE source together with its controller's MAC; the flat form of WAVESourceController plus
 * WAVESource.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Elmebex.Wacs.Wave.Api
{
    public class WAVESourceFlat
    {
        public string MAC { get; set; }
        public int boardNumber { get; set; }
        public int sourceNumber { get; set; }
        public int commandMode { get; set; }
    }
}
