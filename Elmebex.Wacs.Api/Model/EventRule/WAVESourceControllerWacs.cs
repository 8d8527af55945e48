/*
 * Describes a controller by MAC with a list of sources, each given by board number, source number
 * and command mode; the list starts empty after construction.
 */
namespace Elmebex.Wacs.Api.Model.EventRule
{
    using System.Collections.Generic;

    public class WAVESourceControllerWacs
    {
        public string MAC { get; set; }

        public List<WAVESourceWacs> sourceList { get; set; } = new List<WAVESourceWacs>();
    }

    public class WAVESourceWacs
    {
        public int boardNumber { get; set; }

        public int sourceNumber { get; set; }

        public int commandMode { get; set; }
    }
}
