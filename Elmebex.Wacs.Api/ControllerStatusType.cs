/*
 * Declares the callback signature for reporting a ControllerStatus along with its sender.
 */
namespace Elmebex.Wacs.Api
{
    using Elmebex.Wacs.Api.Model.Status;

    public delegate void ControllerStatusHandler(object sender, ControllerStatus controllerStatus);    
}
