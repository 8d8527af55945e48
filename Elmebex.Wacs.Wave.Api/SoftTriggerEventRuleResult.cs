/*
 * Result record for one soft-trigger event rule: names, a success flag, the numeric WACS id, the
 * WAVE id string and the operation text.
 */
using Newtonsoft.Json;

namespace Elmebex.Wacs.Wave.Api
{
    public class SoftTriggerEventRuleResult
    {
        public string ruleName { get; set; }
        public string type { get; set; }
        public string subType { get; set; }
        public bool isSuccess { get; set; }
        public int wacsId { get; set; }
        public string waveId { get; set; }
        public bool existSaveIdWave { get; set; }
        public string operation { get; set; }
    }
}
