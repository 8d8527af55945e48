/*
 * Tests the gateway API's data rules. Command and response envelopes must survive a JSON round
 * trip with their type and content intact. Event codes must give the right alarm and category
 * checks, routing keys and four-byte split. The REST client's failed download and the bit reads
 * from a board's hex status text are also checked. The envelope tests are theories fed by the
 * member-data lists, one row per type, and every round trip compares JSON text, so any field the
 * envelope loses shows up as a string mismatch.
 */
using System;
using System.Collections.Generic;
using Elmebex.Wacs.Api;
using Elmebex.Wacs.Api.Model;
using Elmebex.Wacs.Api.Model.Events;
using Elmebex.Wacs.Api.Model.Status;
using Xunit;

namespace Elmebex.Wacs.Tests
{
    public class CommandEnvelopeTests
    {
        /// <summary>
        /// Each row pairs a command with the type that the envelope must report; a command type
        /// missing here is not covered by the round trip.
        /// </summary>
        public static IEnumerable<object[]> Commands()
        {
            yield return new object[] { new AddOrModifyCardHolderCommand { cardHolderId = 4 }, WacsControlCommandType.AddOrModifyCardHolder };
            yield return new object[] { new ClearForcedDoorAlarmCommand { controllerBoardDoorSet = new ControllerBoardDoorSet { doorNumber = 1 } }, WacsControlCommandType.ClearForcedDoorAlarm };
            yield return new object[] { new DeleteCardCommand { cardId = 9 }, WacsControlCommandType.DeleteCard };
            yield return new object[] { new GetControllerStatusCommand { controllerId = 2 }, WacsControlCommandType.GetControllerStatus };
            yield return new object[] { new LockUnlockDoorsCommand { commandMode = DoorCommandMode.Lock }, WacsControlCommandType.LockUnlockDoors };
            yield return new object[] { new ResetCardStatusCommand { cardId = 3 }, WacsControlCommandType.ResetCardStatus };
            yield return new object[] { new RestartServerCommand(), WacsControlCommandType.RestartServer };
            yield return new object[] { new DiscoveryBoardsCommand { controllerId = 5 }, WacsControlCommandType.DiscoveryBoards };
            yield return new object[] { new SetRelayOnOrOffCommand { outputNumber = 2, relayOnOrOff = true }, WacsControlCommandType.SetRelayOnOrOff };
            yield return new object[] { new SynchronizeDataCommand { controllers = new List<int> { 1 } }, WacsControlCommandType.SynchronizeData };
            yield return new object[] { new SupremaScanFaceCommand { controllerId = 6 }, WacsControlCommandType.SupremaScanFaceCommand };
            yield return new object[] { new GrantAccessCommand { doors = new List<ControllerBoardDoorSet>() }, WacsControlCommandType.GrantAccessCommand };
            yield return new object[] { new ConnectWaveTSCommand(), WacsControlCommandType.ConnectWaveTS };
            yield return new object[] { new SynchronizeTSCommand { SyncType = SynchWaveDataType.All }, WacsControlCommandType.SynchronizeWaveTS };
            yield return new object[] { new GetWaveCamerasTSCommand(), WacsControlCommandType.GetWaveCameras };
            yield return new object[] { new RestartWaveTSCommand(), WacsControlCommandType.RestartWaveTS };
            yield return new object[] { new DatabaseSyncCommand(), WacsControlCommandType.DatabaseSync };
        }

        [Theory]
        [MemberData(nameof(Commands))]
        public void EveryCommandGoesThereAndBack(WacsControlCommand command, WacsControlCommandType type)
        {
            // A base-class field is set so the round trip also checks that it survives the
            // envelope.
            command.UserName = "operator";
            var envelope = new ExWacsControlCommand();
            envelope.ConvertFrom(command);
            // Serialising the envelope and reading it back mimics sending it, so the checks cover
            // what travels rather than the in-memory object.
            var received = Newtonsoft.Json.JsonConvert.DeserializeObject<ExWacsControlCommand>(Newtonsoft.Json.JsonConvert.SerializeObject(envelope));

            // The command envelope carries its type as a number, so the row's enum is cast before
            // comparing.
            Assert.Equal((int)type, received.CommandTypeAsNumber);
            var back = received.ConvertTo();
            Assert.IsType(command.GetType(), back);
            // Comparing serialised JSON checks every serialised field at once instead of reference
            // equality.
            Assert.Equal(Newtonsoft.Json.JsonConvert.SerializeObject(command), Newtonsoft.Json.JsonConvert.SerializeObject(back));
        }

        /// <summary>
        /// DeleteCard has no row here; the last fact expects its response envelope to convert to
        /// null.
        /// </summary>
        public static IEnumerable<object[]> Responses()
        {
            yield return new object[] { new RestartServerCommandResponse(), WacsControlCommandType.RestartServer };
            yield return new object[] { new AddOrModifyCardHolderCommandResponse { Results = new List<ControllerOperationResult>() }, WacsControlCommandType.AddOrModifyCardHolder };
            yield return new object[] { new SynchronizeDataCommandResponse { Results = new List<ControllerOperationResult>() }, WacsControlCommandType.SynchronizeData };
            yield return new object[] { new DiscoveryBoardsCommandResponse { controllerId = 2 }, WacsControlCommandType.DiscoveryBoards };
            yield return new object[] { new SupremaScanFaceCommandResponse { controllerId = 3 }, WacsControlCommandType.SupremaScanFaceCommand };
            yield return new object[] { new ConnectWaveTSCommandResponse { WaveIsConnected = true, WaveTSServerPort = 8088 }, WacsControlCommandType.ConnectWaveTS };
            yield return new object[] { new SynchronizeTSCommandResponse { Success = true }, WacsControlCommandType.SynchronizeWaveTS };
            yield return new object[] { new DatabaseSyncCommandResponse(), WacsControlCommandType.DatabaseSync };
            yield return new object[] { new GetWaveCamerasTSCommandResponse { Success = true }, WacsControlCommandType.GetWaveCameras };
            yield return new object[] { new RestartWaveTSCommandResponse { TSStatus = true }, WacsControlCommandType.RestartWaveTS };
        }

        [Theory]
        [MemberData(nameof(Responses))]
        public void EveryResponseGoesThereAndBack(WacsControlCommandResponse response, WacsControlCommandType type)
        {
            // SiteId and Result are set on every response so that both the envelope's SiteId and
            // the restored content can be checked.
            response.SiteId = 12;
            response.Result = WacsCommandResult.Success;
            var envelope = new ExWacsControlCommandResponse();
            envelope.ConvertFrom(response);
            var received = Newtonsoft.Json.JsonConvert.DeserializeObject<ExWacsControlCommandResponse>(Newtonsoft.Json.JsonConvert.SerializeObject(envelope));

            // Unlike the command envelope's number, the response envelope exposes the type as the
            // enum.
            Assert.Equal(type, received.CommandType);
            Assert.Equal(12, received.SiteId);
            var back = received.ConvertTo();
            Assert.IsType(response.GetType(), back);
            Assert.Equal(Newtonsoft.Json.JsonConvert.SerializeObject(response), Newtonsoft.Json.JsonConvert.SerializeObject(back));
        }

        [Fact]
        public void AnUnknownTypeNumberGivesNull()
        {
            // 999 and 0 are expected to match no command type, and DeleteCard is a command type
            // without a response, so all three conversions must give null instead of throwing.
            Assert.Null(new ExWacsControlCommand { CommandTypeAsNumber = 999, CommandAsJSON = "{}" }.ConvertTo());
            Assert.Null(new ExWacsControlCommand { CommandTypeAsNumber = 0, CommandAsJSON = "{}" }.ConvertTo());
            Assert.Null(new ExWacsControlCommandResponse { CommandTypeAsNumber = (int)WacsControlCommandType.DeleteCard, CommandResponseAsJSON = "{}" }.ConvertTo());
        }
    }

    public class EventRuleTests
    {
        [Fact]
        public void AlarmsAreTheCodesOutsideTheNormalSet()
        {
            // NONE counts as an alarm: only the listed normal codes are not alarms.
            Assert.False(WacsEventCode.GrantAccessNormal.IsAlarm());
            Assert.False(WacsEventCode.RelayOn.IsAlarm());
            Assert.True(WacsEventCode.DoorForcedAlarmOccured.IsAlarm());
            Assert.True(WacsEventCode.DenyAccessNoDoorAccess.IsAlarm());
            Assert.True(WacsEventCode.NONE.IsAlarm());
        }

        [Fact]
        public void CodesFallIntoTheirCategories()
        {
            Assert.True(WacsEventCode.DoorHeldAlarmOccured.IsDoorEvent());
            Assert.True(WacsEventCode.RelayOff.IsOutputEvent());
            Assert.True(WacsEventCode.DeviceDisconnected.IsDeviceEvent());
            Assert.True(WacsEventCode.InputPointAlarmOccured.IsIOEvent());
            Assert.False(WacsEventCode.GrantAccessNormal.IsDoorEvent());
            Assert.True(WacsEventCode.NONE.IsHiddenEvent());
            Assert.False(WacsEventCode.GrantAccessNormal.IsHiddenEvent());
        }

        [Fact]
        public void CardIdEventsAreCardEventsButNotTheOtherWayRound()
        {
            // Every card-id event is also a card event, but a deny for an unknown card or PIN is a
            // card event that carries no card id.
            Assert.True(WacsEventCode.GrantAccessNormal.IsCardIdEvent());
            Assert.True(WacsEventCode.GrantAccessNormal.IsCardEvent());
            Assert.True(WacsEventCode.DenyAccessCardOrPinNotFound.IsCardEvent());
            Assert.False(WacsEventCode.DenyAccessCardOrPinNotFound.IsCardIdEvent());
        }

        [Fact]
        public void EachFamilyHasItsRoutingKeyAndAnUnmappedCodeThrows()
        {
            // Keys run from the general to the specific family and end in the code's name, and the
            // device status code carries an extra StatusEvent prefix. The throwing case is the one
            // that the TS's subscribe step catches and skips.
            Assert.Equal("WacsEvent.PacsEvent.CardEvent.GrantAccessNormal", EventCodeRoutingKeyMap.GetRoutingKeyForGivenEvent(WacsEventCode.GrantAccessNormal));
            Assert.Equal("StatusEvent.WacsEvent.PacsEvent.DeviceEvent.DeviceConnected", EventCodeRoutingKeyMap.GetRoutingKeyForGivenEvent(WacsEventCode.DeviceConnected));
            Assert.Equal("WacsEvent.PacsEvent.DoorEvent.DoorForcedAlarmOccured", EventCodeRoutingKeyMap.GetRoutingKeyForGivenEvent(WacsEventCode.DoorForcedAlarmOccured));
            Assert.Equal("WacsEvent.PacsEvent.IOEvent.RelayOn", EventCodeRoutingKeyMap.GetRoutingKeyForGivenEvent(WacsEventCode.RelayOn));
            Assert.Throws<KeyNotFoundException>(() => EventCodeRoutingKeyMap.GetRoutingKeyForGivenEvent(WacsEventCode.CUSTOM_IN_ALARM));
        }

        [Fact]
        public void AnEventCodeSplitsIntoItsFourBytes()
        {
            var wacsEvent = new WacsEvent { eventCode = WacsEventCode.DoorForcedAlarmOccured };
            // The code is split big-endian: the highest byte is the system type and the lowest the
            // extended type, and for DoorForcedAlarmOccured the highest byte is 1.
            uint code = (uint)WacsEventCode.DoorForcedAlarmOccured;
            Assert.Equal((byte)(code >> 24), wacsEvent.systemTypeCode);
            Assert.Equal((byte)(code >> 16), wacsEvent.typeCode);
            Assert.Equal((byte)(code >> 8), wacsEvent.subTypeCode);
            Assert.Equal((byte)code, wacsEvent.extendedTypeCode);
            Assert.Equal(1, wacsEvent.systemTypeCode);

            wacsEvent.eventCode = WacsEventCode.NONE;
            // The four bytes can only sum to zero if each is zero, so NONE's code is zero.
            Assert.Equal(0, wacsEvent.systemTypeCode + wacsEvent.typeCode + wacsEvent.subTypeCode + wacsEvent.extendedTypeCode);

            // A code with no name in the enum splits all the same.
            wacsEvent = Newtonsoft.Json.JsonConvert.DeserializeObject<WacsEvent>("{\"eventCode\":16909060}");
            // 16909060 is 0x01020304, so the bytes read 1, 2, 3 and 4 from highest to lowest,
            // showing that the split works on the raw number.
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { wacsEvent.systemTypeCode, wacsEvent.typeCode, wacsEvent.subTypeCode, wacsEvent.extendedTypeCode });
        }
    }

    public class WacsRestClientTests
    {
        [Fact]
        public void AFailedDownloadThrowsAndWritesNoFile()
        {
            // The test expects the server at local port 8080 to answer 404 for this path and that
            // status to surface as the WacsException's Code.
            var gateway = new WacsRestClient("127.0.0.1", 8080);
            var path = System.IO.Path.GetTempFileName();
            // GetTempFileName creates the file, so it is deleted first; the final check then shows
            // that the failed download did not create it.
            System.IO.File.Delete(path);

            var error = Assert.Throws<WacsException>(() => gateway.DownloadFile(new RestSharp.RestRequest("no/such/file"), path));
            Assert.Equal("404", error.Code);
            Assert.False(System.IO.File.Exists(path));
        }
    }

    public class BoardIOStatusTests
    {
        [Fact]
        public void BitsAreReadFromTheHexText()
        {
            // Bits count from the least significant bit of the first byte: 0x05 is 00000101, so
            // bits 0 and 2 are set and bit 1 is not, and bit 15 is the top bit of the second byte,
            // 0x80. With true as the second argument the short text is read, where 0x02 sets only
            // bit 1.
            var status = new BoardIOStatus { StatusHexBytes = "0580", StatusShoartHexBytes = "02" };
            Assert.True(status[0]);
            Assert.False(status[1]);
            Assert.True(status[2]);
            Assert.True(status[15]);
            Assert.True(status[1, true]);
            Assert.False(status[0, true]);
        }

        [Fact]
        public void OutOfRangeIndexesAndMissingDataReadFalse()
        {
            // "FF" is a single byte, so only indexes 0 to 7 exist. Indexes 20, 64 and -1 read
            // false, as do the short text when it was never set and a status with no text at all.
            var status = new BoardIOStatus { StatusHexBytes = "FF" };
            Assert.False(status[64]);
            Assert.False(status[-1]);
            Assert.False(status[20]);
            Assert.False(status[0, true]);
            Assert.False(new BoardIOStatus()[0]);
        }
    }
}
