/*
 * Wraps control commands and their replies in flat envelopes that can cross a message queue as
 * JSON and be rebuilt into their concrete types on the other side. On send, ConvertFrom tests the
 * object's runtime type, records the matching enum value and serializes the object into a string
 * field. The envelope itself is then serialized, so the command travels as JSON nested inside
 * JSON. On receive, the envelope is deserialized first, and ConvertTo switches on the enum value
 * to pick the class the inner string is read into. The two directions share only CommandType, so
 * each enum value must map to the same class in both methods, and the response envelope also
 * copies SiteId out of the response.
 */
using Elmebex.Wacs.Common.Utilities.Serializers;
using Newtonsoft.Json;
using System;

namespace Elmebex.Wacs.Api
{
    /// <summary>
    /// Envelope that puts the concrete command type next to its JSON, since the abstract base alone
    /// cannot be deserialized.
    /// </summary>
    [Serializable]
    public class ExWacsControlCommand
    {
        /// <summary>
        /// Left out of the JSON; CommandTypeAsNumber carries it as a plain integer instead.
        /// </summary>
        [JsonIgnore]
        public WacsControlCommandType CommandType { get; set; }

        /// <summary>
        /// Enum.ToObject does not check the value, so a number outside the enum gives a CommandType
        /// that no case matches and ConvertTo returns null.
        /// </summary>
        public int CommandTypeAsNumber
        {
            // The JSON serializer reads this getter when writing the envelope, since CommandType
            // itself is skipped.
            get
            {
                return (int)CommandType;
            }
            set
            {
                // This setter is the only way a received envelope gets its CommandType, so
                // ConvertTo picks the right class only after the deserializer has set this
                // property.
                CommandType = (WacsControlCommandType)Enum.ToObject(typeof(WacsControlCommandType), value);
            }
        }
        /// <summary>
        /// Holds the concrete command serialized on its own; the envelope treats it as an opaque
        /// string, and only ConvertTo parses it, using CommandType to choose the class.
        /// </summary>
        public string CommandAsJSON { get; set; }

        /// <summary>
        /// Returns null when CommandType has no case below, including a zero or unknown number.
        /// </summary>
        public WacsControlCommand ConvertTo()
        {
            // Stays null when no case matches, and that null is what the method returns for an
            // unknown or zero type.
            WacsControlCommand command = null;

            // Each case must name the same class that ConvertFrom pairs with that enum value, or
            // the JSON binds to the wrong type.
            switch (this.CommandType)
            {
                case WacsControlCommandType.AddOrModifyCardHolder:
                    command = JsonSerializerUtility.Deserialize<AddOrModifyCardHolderCommand>(this.CommandAsJSON);
                    break;
                case WacsControlCommandType.ClearForcedDoorAlarm:
                    command = JsonSerializerUtility.Deserialize<ClearForcedDoorAlarmCommand>(this.CommandAsJSON);
                    break;
                // Example: an envelope built by ConvertFrom from a DeleteCardCommand carries
                // CommandType DeleteCard, so this case rebuilds a DeleteCardCommand from the same
                // JSON string.
                case WacsControlCommandType.DeleteCard:
                    command = JsonSerializerUtility.Deserialize<DeleteCardCommand>(this.CommandAsJSON);
                    break;
                case WacsControlCommandType.GetControllerStatus:
                    command = JsonSerializerUtility.Deserialize<GetControllerStatusCommand>(this.CommandAsJSON);
                    break;
                case WacsControlCommandType.LockUnlockDoors:
                    command = JsonSerializerUtility.Deserialize<LockUnlockDoorsCommand>(this.CommandAsJSON);
                    break;
                case WacsControlCommandType.ResetCardStatus:
                    command = JsonSerializerUtility.Deserialize<ResetCardStatusCommand>(this.CommandAsJSON);
                    break;
                case WacsControlCommandType.RestartServer:
                    command = JsonSerializerUtility.Deserialize<RestartServerCommand>(this.CommandAsJSON);
                    break;
                case WacsControlCommandType.DiscoveryBoards:
                    command = JsonSerializerUtility.Deserialize<DiscoveryBoardsCommand>(this.CommandAsJSON);
                    break;
                case WacsControlCommandType.SetRelayOnOrOff:
                    command = JsonSerializerUtility.Deserialize<SetRelayOnOrOffCommand>(this.CommandAsJSON);
                    break;
                case WacsControlCommandType.SynchronizeData:
                    command = JsonSerializerUtility.Deserialize<SynchronizeDataCommand>(this.CommandAsJSON);
                    break;
                case WacsControlCommandType.SupremaScanFaceCommand:
                    command = JsonSerializerUtility.Deserialize<SupremaScanFaceCommand>(this.CommandAsJSON);
                    break;
                case WacsControlCommandType.GrantAccessCommand:
                    command = JsonSerializerUtility.Deserialize<GrantAccessCommand>(this.CommandAsJSON);
                    break;
                case WacsControlCommandType.ConnectWaveTS:
                    command = JsonSerializerUtility.Deserialize<ConnectWaveTSCommand>(this.CommandAsJSON);
                    break;
                    // SynchronizeWaveTS pairs with SynchronizeTSCommand; the enum and class names
                    // differ here, so match cases by the pairs in ConvertFrom, not by name.
                    case WacsControlCommandType.SynchronizeWaveTS:
                    command = JsonSerializerUtility.Deserialize<SynchronizeTSCommand>(this.CommandAsJSON);
                    break;
                // GetWaveCameras pairs with GetWaveCamerasTSCommand, another place where the enum
                // name and the class name differ.
                case WacsControlCommandType.GetWaveCameras:
                    command = JsonSerializerUtility.Deserialize<GetWaveCamerasTSCommand>(this.CommandAsJSON);
                    break;
                case WacsControlCommandType.RestartWaveTS:
                    command = JsonSerializerUtility.Deserialize<RestartWaveTSCommand>(this.CommandAsJSON);
                    break;
                case WacsControlCommandType.DatabaseSync:
                    command = JsonSerializerUtility.Deserialize<DatabaseSyncCommand>(this.CommandAsJSON);
                    break;

            }

            // The result is typed as the base class; callers that need the concrete fields must
            // test or cast its type.
            return command;
        }

        /// <summary>
        /// A command of a type not listed leaves CommandType and CommandAsJSON unchanged, so the
        /// envelope goes out with defaults.
        /// </summary>
        public void ConvertFrom(WacsControlCommand wacsCommand)
        {

            // Tests use "is", so a subclass of a listed command matches its base's branch; a
            // derived type must come before its base.
            if (wacsCommand is AddOrModifyCardHolderCommand)
            {
                // A null argument fails every is test, so like an unlisted type it leaves the
                // envelope untouched. Each branch sets the enum value and the JSON together;
                // setting only one would let ConvertTo read stale JSON or read it as the wrong
                // class.
                this.CommandType = WacsControlCommandType.AddOrModifyCardHolder;
                // Only the command's own fields go into this string; its type lives solely in
                // CommandType, so the string cannot be read back without it.
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is ClearForcedDoorAlarmCommand)
            {
                this.CommandType = WacsControlCommandType.ClearForcedDoorAlarm;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is DeleteCardCommand)
            {
                this.CommandType = WacsControlCommandType.DeleteCard;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }           
            else if (wacsCommand is GetControllerStatusCommand)
            {
                this.CommandType = WacsControlCommandType.GetControllerStatus;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is LockUnlockDoorsCommand)
            {
                this.CommandType = WacsControlCommandType.LockUnlockDoors;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is ResetCardStatusCommand)
            {
                this.CommandType = WacsControlCommandType.ResetCardStatus;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is DiscoveryBoardsCommand)
            {
                // The branch order here differs from the switch in ConvertTo; that matters only if
                // one listed class derives from another.
                this.CommandType = WacsControlCommandType.DiscoveryBoards;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is RestartServerCommand)
            {
                this.CommandType = WacsControlCommandType.RestartServer;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is SetRelayOnOrOffCommand)
            {
                this.CommandType = WacsControlCommandType.SetRelayOnOrOff;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is SynchronizeDataCommand)
            {
                this.CommandType = WacsControlCommandType.SynchronizeData;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is SupremaScanFaceCommand)
            {
                this.CommandType = WacsControlCommandType.SupremaScanFaceCommand;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is GrantAccessCommand)
            {
                this.CommandType = WacsControlCommandType.GrantAccessCommand;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is ConnectWaveTSCommand)
            {
                this.CommandType = WacsControlCommandType.ConnectWaveTS;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is SynchronizeTSCommand)
            {
                // SynchronizeTSCommand is sent as SynchronizeWaveTS, the same pairing ConvertTo
                // uses to read it back.
                this.CommandType = WacsControlCommandType.SynchronizeWaveTS;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is DatabaseSyncCommand)
            {
                this.CommandType = WacsControlCommandType.DatabaseSync;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
            else if (wacsCommand is GetWaveCamerasTSCommand)
            {
                this.CommandType = WacsControlCommandType.GetWaveCameras;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }       
            else if (wacsCommand is RestartWaveTSCommand)
            {
                // Adding a command type takes a branch here and a matching case in ConvertTo;
                // leaving out either one still compiles, and the command is then sent or read
                // without its type.
                this.CommandType = WacsControlCommandType.RestartWaveTS;
                this.CommandAsJSON = JsonSerializerUtility.Serialize(wacsCommand);
            }
        }
    }
    
    /// <summary>
    /// Envelope for replies, keeping the site id outside the JSON body as well as inside it.
    /// </summary>
    [Serializable]
    public class ExWacsControlCommandResponse
    {
        /// <summary>
        /// Skipped by the JSON serializer, as in the command envelope; CommandTypeAsNumber below
        /// carries the value instead.
        /// </summary>
        [JsonIgnore]
        public WacsControlCommandType CommandType { get; set; }

        public int CommandTypeAsNumber
        {
            get
            {
                return (int)CommandType;
            }
            set
            {
                // The same unchecked conversion as in the command envelope: a number with no case
                // in ConvertTo yields a null response rather than an error.
                CommandType = (WacsControlCommandType)Enum.ToObject(typeof(WacsControlCommandType), value);
            }
        }
        /// <summary>
        /// The typed response serialized on its own; only ConvertTo reads it, using CommandType to
        /// choose its class.
        /// </summary>
        public string CommandResponseAsJSON { get; set; }
        /// <summary>
        /// Copied from the response in ConvertFrom; ConvertTo does not copy it back, so a rebuilt
        /// response has whatever site id its own JSON holds.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Null for commands that reply with no typed response, such as DeleteCard or
        /// LockUnlockDoors.
        /// </summary>
        public WacsControlCommandResponse ConvertTo()
        {
            // Ten command types have a response class here. The other seven (ClearForcedDoorAlarm,
            // DeleteCard, GetControllerStatus, LockUnlockDoors, ResetCardStatus, SetRelayOnOrOff
            // and GrantAccessCommand) match no case, so this stays null.
            WacsControlCommandResponse commandResponse = null;

            switch (this.CommandType)
            {
                case WacsControlCommandType.RestartServer:
                    commandResponse = JsonSerializerUtility.Deserialize<RestartServerCommandResponse>(this.CommandResponseAsJSON);
                    break;
                case WacsControlCommandType.AddOrModifyCardHolder:
                    commandResponse = JsonSerializerUtility.Deserialize<AddOrModifyCardHolderCommandResponse>(this.CommandResponseAsJSON);
                    break;
                case WacsControlCommandType.SynchronizeData:
                    commandResponse = JsonSerializerUtility.Deserialize<SynchronizeDataCommandResponse>(this.CommandResponseAsJSON);
                    break;
                case WacsControlCommandType.DiscoveryBoards:
                    commandResponse = JsonSerializerUtility.Deserialize<DiscoveryBoardsCommandResponse>(this.CommandResponseAsJSON);
                    break;
                case WacsControlCommandType.SupremaScanFaceCommand:
                    commandResponse = JsonSerializerUtility.Deserialize<SupremaScanFaceCommandResponse>(this.CommandResponseAsJSON);
                    break;
                case WacsControlCommandType.ConnectWaveTS:
                    commandResponse = JsonSerializerUtility.Deserialize<ConnectWaveTSCommandResponse>(this.CommandResponseAsJSON);
                    break;
                case WacsControlCommandType.SynchronizeWaveTS:
                    commandResponse = JsonSerializerUtility.Deserialize<SynchronizeTSCommandResponse>(this.CommandResponseAsJSON);
                    break;
                case WacsControlCommandType.GetWaveCameras:
                    commandResponse = JsonSerializerUtility.Deserialize<GetWaveCamerasTSCommandResponse>(this.CommandResponseAsJSON);
                    break;
                case WacsControlCommandType.RestartWaveTS:
                    commandResponse = JsonSerializerUtility.Deserialize<RestartWaveTSCommandResponse>(this.CommandResponseAsJSON);
                    break;
                case WacsControlCommandType.DatabaseSync:
                    commandResponse = JsonSerializerUtility.Deserialize<DatabaseSyncCommandResponse>(this.CommandResponseAsJSON);
                    break;

            }

            // Typed as the base response class, like the command envelope's result; listeners must
            // test the runtime type to reach its fields.
            return commandResponse;
        }

        /// <summary>
        /// Throws on a null response, since SiteId is read before any type test.
        /// </summary>
        public void ConvertFrom(WacsControlCommandResponse wacsCommandResponse)
        {
            // Set before the type tests, so a response of an unlisted type still updates SiteId
            // while CommandType and the JSON keep their previous values.
            this.SiteId = wacsCommandResponse.SiteId;
            // Order matters as in the command envelope: a derived response type must be tested
            // before its base.
            if (wacsCommandResponse is RestartServerCommandResponse)
            {
                // Responses pair with the same enum values the command envelope uses, so a reply
                // carries the type of the command it answers.
                this.CommandType = WacsControlCommandType.RestartServer;
                this.CommandResponseAsJSON = JsonSerializerUtility.Serialize(wacsCommandResponse);
            }
            else if (wacsCommandResponse is AddOrModifyCardHolderCommandResponse)
            {
                this.CommandType = WacsControlCommandType.AddOrModifyCardHolder;
                this.CommandResponseAsJSON = JsonSerializerUtility.Serialize(wacsCommandResponse);
            }
            else if (wacsCommandResponse is SynchronizeDataCommandResponse)
            {
                this.CommandType = WacsControlCommandType.SynchronizeData;
                this.CommandResponseAsJSON = JsonSerializerUtility.Serialize(wacsCommandResponse);
            }
            else if (wacsCommandResponse is DiscoveryBoardsCommandResponse)
            {
                this.CommandType = WacsControlCommandType.DiscoveryBoards;
                this.CommandResponseAsJSON = JsonSerializerUtility.Serialize(wacsCommandResponse);
            }
            else if (wacsCommandResponse is SupremaScanFaceCommandResponse)
            {
                this.CommandType = WacsControlCommandType.SupremaScanFaceCommand;
                this.CommandResponseAsJSON = JsonSerializerUtility.Serialize(wacsCommandResponse);
            }
            else if (wacsCommandResponse is ConnectWaveTSCommandResponse)
            {
                this.CommandType = WacsControlCommandType.ConnectWaveTS;
                this.CommandResponseAsJSON = JsonSerializerUtility.Serialize(wacsCommandResponse);
            }
            else if (wacsCommandResponse is SynchronizeTSCommandResponse)
            {
                // SynchronizeTSCommandResponse goes out as SynchronizeWaveTS, matching the case
                // ConvertTo uses to read it back.
                this.CommandType = WacsControlCommandType.SynchronizeWaveTS;
                this.CommandResponseAsJSON = JsonSerializerUtility.Serialize(wacsCommandResponse);
            }
            else if (wacsCommandResponse is DatabaseSyncCommandResponse)
            {
                this.CommandType = WacsControlCommandType.DatabaseSync;
                this.CommandResponseAsJSON = JsonSerializerUtility.Serialize(wacsCommandResponse);
            }
            else if (wacsCommandResponse is GetWaveCamerasTSCommandResponse)
            {
                this.CommandType = WacsControlCommandType.GetWaveCameras;
                this.CommandResponseAsJSON = JsonSerializerUtility.Serialize(wacsCommandResponse);
            }
            else if (wacsCommandResponse is RestartWaveTSCommandResponse)
            {
                // A new response type takes a branch here and a case in ConvertTo keyed by the
                // same enum value; otherwise it arrives as null.
                this.CommandType = WacsControlCommandType.RestartWaveTS;
                this.CommandResponseAsJSON = JsonSerializerUtility.Serialize(wacsCommandResponse);
            }
            
        }
    }
}
