namespace Elmebex.Wacs.Api.Model.EventRule.WaveTransfer
{
    using System;

    /// <summary>
    /// What ConnectWaveTS gives the TS: the WAVE server and its account, and the account that WAVE
    /// uses to call the TS's soft-trigger listener.
    /// </summary>
    [Serializable]
    public class WaveTSConfiguration
    {
        public string WaveAddress { get; set; }
        public int WavePort { get; set; }
        public string WaveUser { get; set; }
        public string WavePassword { get; set; }
        public string TSUser { get; set; }
        public string TSPassword { get; set; }
    }
}
