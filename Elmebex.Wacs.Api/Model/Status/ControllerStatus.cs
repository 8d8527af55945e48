/*
 * Groups one controller's site, id, connection flag and per-board I/O status, the type passed to
 * ControllerStatusHandler.
 */
namespace Elmebex.Wacs.Api.Model.Status
{
    using System.Collections.Generic;

    public class ControllerStatus
    {
        public int siteId { get; set; }
        public int controllerId { get; set; }
        public bool connected { get; set; }
        public List<BoardIOStatus> BoardIOStatusList { get; set; }
    }    
}
