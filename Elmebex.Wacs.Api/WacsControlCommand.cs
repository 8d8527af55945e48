/*
 * Defines the JSON-serializable commands and replies for the control service. Each command derives
 * from an abstract base that carries the sending user's name, and each reply derives from
 * WacsControlCommandResponse. The provider sets that name before a command is published. Doors are
 * addressed by controller, board and door number through ControllerBoardDoorSet, and results for
 * several controllers come back as one ControllerOperationResult per controller.
 */
using Elmebex.Wacs.Api.Model;
using System;
using System.Collections.Generic;

namespace Elmebex.Wacs.Api
{
    [Serializable]
    public abstract class WacsControlCommand
    {
        /// <summary>
        /// WacsControlProvider.SendCommand overwrites this before publishing with the override name
        /// or the data provider's user name, so a value set by the caller does not survive the
        /// send.
        /// </summary>
        public string UserName { get; set; }
    }
    
    [Serializable]
    public class ClearForcedDoorAlarmCommand : WacsControlCommand
    {
        /// <summary>
        /// Unlike GrantAccessCommand and LockUnlockDoorsCommand, this command addresses a single
        /// door rather than a list.
        /// </summary>
        public ControllerBoardDoorSet controllerBoardDoorSet{ get; set; }

        public int CompanyId { get; set; }
        public int boardId { get; set; }
        public int sourceId { get; set; }
    }

    [Serializable]
    public class ControllerBoardDoorSet
    { 
        /// <summary>
        /// The three numbers together identify one door: the controller, the board on that
        /// controller, and the door on that board.
        /// </summary>
        public int controllerId { get; set; }
        public int boardNumber { get; set; }
        public int doorNumber { get; set; }
    }

    [Serializable]
    public class GrantAccessCommand : WacsControlCommand
    {
        /// <summary>
        /// Each entry names one door, and the list may span several controllers.
        /// </summary>
        public List<ControllerBoardDoorSet> doors { get; set; }
    }

    [Serializable]
    public class LockUnlockDoorsCommand : WacsControlCommand
    {
        public List<ControllerBoardDoorSet> doors { get; set; }
        /// <summary>
        /// The mode applies to every door in the list; onTime and offTime follow below.
        /// </summary>
        public DoorCommandMode commandMode { get; set; }
        public int onTime { get; set; }
        public int offTime { get; set; }

        public int CompanyId { get; set; }
        public int boardId { get; set; }
        public int sourceId { get; set; }
    }

    [Serializable]
    public class SetRelayOnOrOffCommand : WacsControlCommand
    {
        public int controllerId { get; set; }
        public int boardNumber { get; set; }
        public string boardType { get; set; }
        /// <summary>
        /// Picks one output on the board given by controllerId and boardNumber. The value true
        /// requests the relay on and false requests it off.
        /// </summary>
        public int outputNumber { get; set; }
        public bool relayOnOrOff { get; set; }

        public int CompanyId { get; set; }
        public int boardId { get; set; }
        public int sourceId { get; set; }
    }
    
    [Serializable]
    public class SynchronizeDataCommand : WacsControlCommand
    {
        /// <summary>
        /// Controller ids to synchronize; the reply reports one result per id in Results.
        /// </summary>
        public System.Collections.Generic.List<int> controllers { get; set; }
        public SynchDataType synchronizeDataType { get; set; }
    }

    [Serializable]
    public class SynchronizeDataCommandResponse : WacsControlCommandResponse
    {
        /// <summary>
        /// One entry per controller, each with its own result, alongside the overall Result
        /// inherited from the base reply.
        /// </summary>
        public List<ControllerOperationResult> Results { get; set; }

    }

	[Serializable]
    public class AddOrModifyCardHolderCommand : WacsControlCommand
    {
        public int cardHolderId { get; set; }
    }

    [Serializable]
    public class AddOrModifyCardHolderCommandResponse : WacsControlCommandResponse
    {
        public List<ControllerOperationResult> Results { get; set; }

    }

    [Serializable]
    public class ControllerOperationResult
    {
        public int ControllerId { get; set; }
        /// <summary>
        /// Outcome for this controller alone, separate from the reply-level Result.
        /// </summary>
        public WacsCommandResult Result { get; set; }
    }

    [Serializable]
    public class DeleteCardCommand : WacsControlCommand
    {
        public int controllerId { get; set; }
        public int cardId { get; set; }
    }

    [Serializable]
    public class ResetCardStatusCommand : WacsControlCommand
    {
        public int controllerId { get; set; }
        public int cardId { get; set; }
    }
    
    [Serializable]
    public class GetControllerStatusCommand : WacsControlCommand
    {
        public int controllerId { get; set; }
    }

    /// <summary>
    /// Carries only the inherited UserName; the target comes from the routing key used to send it.
    /// </summary>
    [Serializable]
    public class RestartServerCommand : WacsControlCommand
    {
    }
    [Serializable]
    public class RestartServerCommandResponse : WacsControlCommandResponse
    {
    }


    [Serializable]
    public class DiscoveryBoardsCommand : WacsControlCommand
    {
        public int controllerId { get; set; }
    }

    [Serializable]
    public class DiscoveryBoardsCommandResponse : WacsControlCommandResponse
    {
        public int controllerId { get; set; }
        /// <summary>
        /// One entry per board found on the controller.
        /// </summary>
        public List<DiscoveredBoard> boardList { get; set; }
    }

    [Serializable]
    public class SupremaScanFaceCommand : WacsControlCommand
    {
        public int controllerId { get; set; }
    }

    [Serializable]
    public class SupremaScanFaceCommandResponse : WacsControlCommandResponse
    {
        public int controllerId { get; set; }
        public SupremaFaceScanData faceData { get; set; }
    }

    [Serializable]
    public class SupremaFaceScanData
    {
        /// <summary>
        /// Raw bytes; neither array is given a format here.
        /// </summary>
        public byte[] faceImageData { get; set; }
        public byte[] faceTemplateData { get; set; }
    }

    [Serializable]
    public class DiscoveredBoard
    {
        /// <summary>
        /// This is the only constructor, so the class has no parameterless one and every instance
        /// gets all three values at creation.
        /// </summary>
        public DiscoveredBoard(int boardNumber, bool addressConfilct, DeviceType.BoardType boardType)
        {
            this.boardNumber = boardNumber;
            this.addressConfilct = addressConfilct;
            this.boardType = boardType;
        }

        public int boardNumber { get; set; }
        public bool addressConfilct { get; set; }
        public DeviceType.BoardType boardType { get; set; }


    }

    /// <summary>
    /// Carries no data beyond UserName; the matching reply adds nothing to the base reply.
    /// </summary>
    [Serializable]
    public class DatabaseSyncCommand : WacsControlCommand
    {

    }
    [Serializable]
    public class DatabaseSyncCommandResponse : WacsControlCommandResponse
    {

    }


}
