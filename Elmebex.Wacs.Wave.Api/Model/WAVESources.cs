/*
 * A source controller keyed by MAC, holding its sources by board, source number and command mode;
 * the list starts empty.
 */
using System.Collections.Generic;


namespace Elmebex.Wacs.Wave.Api.Model
{
    public class WAVESource
    {      
        public int boardNumber { get; set; }
        public int sourceNumber { get; set; }
        public int commandMode { get; set; }
    }

    public class WAVESourceController
    {
        public string MAC { get; set; }
        public List<WAVESource> sourceList { get; set; } = new List<WAVESource>();
    }
}
