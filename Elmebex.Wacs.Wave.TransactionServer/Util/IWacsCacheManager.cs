using Elmebex.Wacs.Api.Model;
using Elmebex.Wacs.Api.Model.Events;

namespace Elmebex.Wacs.Wave.TransactionServer.Util
{
    /// <summary>
    /// The gateway's data that WacsEventProcessor looks events up in, kept until ResetCache.
    /// Devices are found by the site, board number and index that an event names.
    /// </summary>
    internal interface IWacsCacheManager
    {
        Controller GetController(int siteId);
        Board GetBoard(int siteId, int boardHardwareId);
        Door GetDoor(int siteId, int boardHardwareId, int hardwareIndex);
        Lift GetElevator(int siteId, int boardHardwareId, int hardwareIndex);
        Input GetInput(int boardId, int hardwareIndex);
        Output GetOutput(int boardId, int hardwareIndex);
        CardHolderCard GetCardHolderCard(string cardNumber);
        CardHolder GetCardHolder(int psnId);
        Visitor GetVisitorByPsnId(int psnId);
        string GetCompanyName(int companyId);
        string GetLocationName(int buildingFloorId);
        string GetBuildingName(int buildingId);
        string GetEventName(WacsEventCode eventCode);
        void ResetCache();
    }
}
