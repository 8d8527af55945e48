/*
 * Plain reply holder with an id and the error, errorId and errorString text fields.
 */
namespace Elmebex.Wacs.Wave.Api.Model
{
    public class WaveTSSynchronizeWaveResponse
    {
        public string id { get; set; }
        public string error { get; set; }
        public string errorId { get; set; }
        public string errorString { get; set; }
    }
}
