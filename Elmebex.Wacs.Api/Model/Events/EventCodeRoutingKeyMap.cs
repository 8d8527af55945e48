/*
 * Translates each WacsEventCode into a fixed dot-separated routing key string through a lookup
 * table filled once by the static constructor. Only that constructor writes to the table, so
 * GetRoutingKeyForGivenEvent just reads shared state. Most keys follow
 * WacsEvent.PacsEvent.<Category>.<Name>, where the category is CardEvent, DeviceEvent, DoorEvent
 * or IOEvent. The table is the only source of truth, though: both the category and the last
 * segment are set per entry and cannot be derived from the enum member's name. For example,
 * WacsEventCode.GrantAccessNormal yields WacsEvent.PacsEvent.CardEvent.GrantAccessNormal.
 */
namespace Elmebex.Wacs.Api.Model.Events
{
    using System.Collections.Generic;

    public static class EventCodeRoutingKeyMap
    {
        /// <summary>
        /// Private and assigned only in the static constructor; every lookup from outside goes
        /// through GetRoutingKeyForGivenEvent.
        /// </summary>
        private static Dictionary<WacsEventCode, string> _eventCodeRoutingMap;

        /// <summary>
        /// The runtime runs this once, before the first use of the class. Each entry uses
        /// Dictionary.Add, which throws ArgumentException on a repeated key. Adding a code twice
        /// here, or two enum names that share one value, therefore makes the type initializer fail,
        /// and every later use of the class throws TypeInitializationException.
        /// </summary>
        static EventCodeRoutingKeyMap()
        {
            _eventCodeRoutingMap = new Dictionary<WacsEventCode, string>();
            // These two keys start with WacsCommand rather than WacsEvent, so a match on the
            // WacsEvent prefix does not cover them.
            _eventCodeRoutingMap.Add(WacsEventCode.NONE, "WacsCommand.NONE");
            _eventCodeRoutingMap.Add(WacsEventCode.OperatorAction, "WacsCommand.PacsEventType.OperatorAction");
            // Card read results all fall under the CardEvent category, and the final segment
            // usually repeats the enum member's name.
            _eventCodeRoutingMap.Add(WacsEventCode.GrantAccessNormal, "WacsEvent.PacsEvent.CardEvent.GrantAccessNormal");
            _eventCodeRoutingMap.Add(WacsEventCode.GrantAccessExtended, "WacsEvent.PacsEvent.CardEvent.GrantAccessExtended");
            // Here the last segment differs from the member name: GrantElevatorAccess maps to
            // GrantAccessInScheduleElevator and GrantMultiManAccess maps to GrantAccessMultiMan. A
            // key therefore cannot be rebuilt from the enum name by string concatenation.
            _eventCodeRoutingMap.Add(WacsEventCode.GrantElevatorAccess, "WacsEvent.PacsEvent.CardEvent.GrantAccessInScheduleElevator");
            _eventCodeRoutingMap.Add(WacsEventCode.GrantMultiManAccess, "WacsEvent.PacsEvent.CardEvent.GrantAccessMultiMan");
            _eventCodeRoutingMap.Add(WacsEventCode.DenyAccessCardOrPinNotFound, "WacsEvent.PacsEvent.CardEvent.DenyAccessCardOrPinNotFound");
            _eventCodeRoutingMap.Add(WacsEventCode.DenyAccessUnknownReader, "WacsEvent.PacsEvent.CardEvent.DenyAccessUnknownReader");
            _eventCodeRoutingMap.Add(WacsEventCode.DenyAccessCardOrPinDeleted, "WacsEvent.PacsEvent.CardEvent.DenyAccessCardOrPinDeleted");
            _eventCodeRoutingMap.Add(WacsEventCode.DenyAccessNoDoorAccess, "WacsEvent.PacsEvent.CardEvent.DenyAccessNoDoorAccess");
            _eventCodeRoutingMap.Add(WacsEventCode.DenyAccessNoDoorSchedule, "WacsEvent.PacsEvent.CardEvent.DenyAccessNoDoorSchedule");
            _eventCodeRoutingMap.Add(WacsEventCode.DenyAccessWrongPin, "WacsEvent.PacsEvent.CardEvent.DenyAccessWrongPin");
            _eventCodeRoutingMap.Add(WacsEventCode.DenyAccessDoorGroupOrScheduleNotConfigured, "WacsEvent.PacsEvent.CardEvent.DenyAccessDoorGroupOrScheduleNotConfigured");
            _eventCodeRoutingMap.Add(WacsEventCode.DenyAccessCardNotActive, "WacsEvent.PacsEvent.CardEvent.DenyAccessCardNotActive");
            // Another renamed segment: DenyAccessNoMultiManAccess is published as
            // DenyAccessNoMultiMan.
            _eventCodeRoutingMap.Add(WacsEventCode.DenyAccessNoMultiManAccess, "WacsEvent.PacsEvent.CardEvent.DenyAccessNoMultiMan");
            _eventCodeRoutingMap.Add(WacsEventCode.DenyAccessInvalidMultiManSequence, "WacsEvent.PacsEvent.CardEvent.DenyAccessInvalidMultiManSequence");
            _eventCodeRoutingMap.Add(WacsEventCode.AntiPassbackViolated, "WacsEvent.PacsEvent.CardEvent.AntiPassbackViolated");
            // Supervised inputs follow an eight-entry pattern. SignalOccured and SignalReleased
            // come first, then AlarmOccured and AlarmCleared, then ShortCircuitAlarm and
            // CableBrokenAlarm, each with Occured and Cleared. The tamper switch group keeps all
            // eight under DeviceEvent.
            _eventCodeRoutingMap.Add(WacsEventCode.TamperSwitchSignalOccured, "WacsEvent.PacsEvent.DeviceEvent.TamperSwitchSignalOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.TamperSwitchSignalReleased, "WacsEvent.PacsEvent.DeviceEvent.TamperSwitchSignalReleased");
            _eventCodeRoutingMap.Add(WacsEventCode.TamperSwitchAlarmOccured, "WacsEvent.PacsEvent.DeviceEvent.TamperSwitchAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.TamperSwitchAlarmCleared, "WacsEvent.PacsEvent.DeviceEvent.TamperSwitchAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.TamperSwitchShortCircuitAlarmOccured, "WacsEvent.PacsEvent.DeviceEvent.TamperSwitchShortCircuitAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.TamperSwitchShortCircuitAlarmCleared, "WacsEvent.PacsEvent.DeviceEvent.TamperSwitchShortCircuitAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.TamperSwitchCableBrokenAlarmOccured, "WacsEvent.PacsEvent.DeviceEvent.TamperSwitchCableBrokenAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.TamperSwitchCableBrokenAlarmCleared, "WacsEvent.PacsEvent.DeviceEvent.TamperSwitchCableBrokenAlarmCleared");
            // AC failure repeats the same eight-entry shape under DeviceEvent. Its short-circuit
            // and cable-broken keys carry an extra Switch segment in the name, as in
            // ACFailureSwitchShortCircuitAlarmOccured.
            _eventCodeRoutingMap.Add(WacsEventCode.ACFailureSignalOccured, "WacsEvent.PacsEvent.DeviceEvent.ACFailureSignalOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.ACFailureSignalReleased, "WacsEvent.PacsEvent.DeviceEvent.ACFailureSignalReleased");
            _eventCodeRoutingMap.Add(WacsEventCode.ACFailureAlarmOccured, "WacsEvent.PacsEvent.DeviceEvent.ACFailureAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.ACFailureAlarmCleared, "WacsEvent.PacsEvent.DeviceEvent.ACFailureAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.ACFailureSwitchShortCircuitAlarmOccured, "WacsEvent.PacsEvent.DeviceEvent.ACFailureSwitchShortCircuitAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.ACFailureSwitchShortCircuitAlarmCleared, "WacsEvent.PacsEvent.DeviceEvent.ACFailureSwitchShortCircuitAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.ACFailureSwitchCableBrokenAlarmOccured, "WacsEvent.PacsEvent.DeviceEvent.ACFailureSwitchCableBrokenAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.ACFailureSwitchCableBrokenAlarmCleared, "WacsEvent.PacsEvent.DeviceEvent.ACFailureSwitchCableBrokenAlarmCleared");
            // Battery failure mirrors the AC failure block entry for entry, also under
            // DeviceEvent.
            _eventCodeRoutingMap.Add(WacsEventCode.BatteryFailureSignalOccured, "WacsEvent.PacsEvent.DeviceEvent.BatteryFailureSignalOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.BatteryFailureSignalReleased, "WacsEvent.PacsEvent.DeviceEvent.BatteryFailureSignalReleased");
            _eventCodeRoutingMap.Add(WacsEventCode.BatteryFailureAlarmOccured, "WacsEvent.PacsEvent.DeviceEvent.BatteryFailureAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.BatteryFailureAlarmCleared, "WacsEvent.PacsEvent.DeviceEvent.BatteryFailureAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.BatteryFailureSwitchShortCircuitAlarmOccured, "WacsEvent.PacsEvent.DeviceEvent.BatteryFailureSwitchShortCircuitAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.BatteryFailureSwitchShortCircuitAlarmCleared, "WacsEvent.PacsEvent.DeviceEvent.BatteryFailureSwitchShortCircuitAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.BatteryFailureSwitchCableBrokenAlarmOccured, "WacsEvent.PacsEvent.DeviceEvent.BatteryFailureSwitchCableBrokenAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.BatteryFailureSwitchCableBrokenAlarmCleared, "WacsEvent.PacsEvent.DeviceEvent.BatteryFailureSwitchCableBrokenAlarmCleared");
            // Connection changes are the only keys in the table that begin with StatusEvent, ahead
            // of the usual WacsEvent.PacsEvent prefix. A match anchored on WacsEvent at the start
            // of the key does not pick them up.
            _eventCodeRoutingMap.Add(WacsEventCode.DeviceConnected, "StatusEvent.WacsEvent.PacsEvent.DeviceEvent.DeviceConnected");
            _eventCodeRoutingMap.Add(WacsEventCode.DeviceDisconnected, "StatusEvent.WacsEvent.PacsEvent.DeviceEvent.DeviceDisconnected");
            // Reader tamper has only an Occured/Released pair, with no alarm or wiring-fault
            // entries, and stays in DeviceEvent.
            _eventCodeRoutingMap.Add(WacsEventCode.ReaderTamperOccured, "WacsEvent.PacsEvent.DeviceEvent.ReaderTamperOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.ReaderTamperReleased, "WacsEvent.PacsEvent.DeviceEvent.ReaderTamperReleased");
            // The Rex switch signal and alarm entries are filed under DoorEvent.
            _eventCodeRoutingMap.Add(WacsEventCode.RexSwitchSignalOccured, "WacsEvent.PacsEvent.DoorEvent.RexSwitchSignalOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.RexSwitchSignalReleased, "WacsEvent.PacsEvent.DoorEvent.RexSwitchSignalReleased");
            _eventCodeRoutingMap.Add(WacsEventCode.RexSwitchAlarmOccured, "WacsEvent.PacsEvent.DoorEvent.RexSwitchAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.RexSwitchAlarmCleared, "WacsEvent.PacsEvent.DoorEvent.RexSwitchAlarmCleared");
            // The Rex switch wiring-fault entries use the IOEvent category, so the Rex group spans
            // two categories and a category-based match needs both.
            _eventCodeRoutingMap.Add(WacsEventCode.RexSwitchShortCircuitAlarmOccured, "WacsEvent.PacsEvent.IOEvent.RexSwitchShortCircuitAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.RexSwitchShortCircuitAlarmCleared, "WacsEvent.PacsEvent.IOEvent.RexSwitchShortCircuitAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.RexSwitchCableBrokenAlarmOccured, "WacsEvent.PacsEvent.IOEvent.RexSwitchCableBrokenAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.RexSwitchCableBrokenAlarmCleared, "WacsEvent.PacsEvent.IOEvent.RexSwitchCableBrokenAlarmCleared");
            // The door switch keeps all eight pattern entries under DoorEvent.
            _eventCodeRoutingMap.Add(WacsEventCode.DoorSwitchSignalOccured, "WacsEvent.PacsEvent.DoorEvent.DoorSwitchSignalOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.DoorSwitchSignalReleased, "WacsEvent.PacsEvent.DoorEvent.DoorSwitchSignalReleased");
            _eventCodeRoutingMap.Add(WacsEventCode.DoorSwitchAlarmOccured, "WacsEvent.PacsEvent.DoorEvent.DoorSwitchAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.DoorSwitchAlarmCleared, "WacsEvent.PacsEvent.DoorEvent.DoorSwitchAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.DoorSwitchShortCircuitAlarmOccured, "WacsEvent.PacsEvent.DoorEvent.DoorSwitchShortCircuitAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.DoorSwitchShortCircuitAlarmCleared, "WacsEvent.PacsEvent.DoorEvent.DoorSwitchShortCircuitAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.DoorSwitchCableBrokenAlarmOccured, "WacsEvent.PacsEvent.DoorEvent.DoorSwitchCableBrokenAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.DoorSwitchCableBrokenAlarmCleared, "WacsEvent.PacsEvent.DoorEvent.DoorSwitchCableBrokenAlarmCleared");
            // Held and forced door alarms each end with Released rather than Cleared, so a key
            // pattern built on the Cleared suffix used elsewhere will not match them.
            _eventCodeRoutingMap.Add(WacsEventCode.DoorHeldAlarmOccured, "WacsEvent.PacsEvent.DoorEvent.DoorHeldAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.DoorHeldAlarmReleased, "WacsEvent.PacsEvent.DoorEvent.DoorHeldAlarmReleased");
            _eventCodeRoutingMap.Add(WacsEventCode.DoorForcedAlarmOccured, "WacsEvent.PacsEvent.DoorEvent.DoorForcedAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.DoorForcedAlarmReleased, "WacsEvent.PacsEvent.DoorEvent.DoorForcedAlarmReleased");
            // The unlocked state is reported as an Occured/Released pair under DoorEvent.
            _eventCodeRoutingMap.Add(WacsEventCode.DoorUnLockedOccured, "WacsEvent.PacsEvent.DoorEvent.DoorUnLockedOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.DoorUnLockedReleased, "WacsEvent.PacsEvent.DoorEvent.DoorUnLockedReleased");
            // Maps to a single DoorEvent key with the same final segment.
            _eventCodeRoutingMap.Add(WacsEventCode.DoorNotUseOccured, "WacsEvent.PacsEvent.DoorEvent.DoorNotUseOccured");
            // Input point signal and alarm entries go under IOEvent, and their signal names spell
            // Occurred with a double r. Keys must be matched exactly as each entry writes them.
            _eventCodeRoutingMap.Add(WacsEventCode.InputPointSignalOccurred, "WacsEvent.PacsEvent.IOEvent.InputPointSignalOccurred");
            _eventCodeRoutingMap.Add(WacsEventCode.InputPointSignalReleased, "WacsEvent.PacsEvent.IOEvent.InputPointSignalReleased");
            _eventCodeRoutingMap.Add(WacsEventCode.InputPointAlarmOccured, "WacsEvent.PacsEvent.IOEvent.InputPointAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.InputPointAlarmCleared, "WacsEvent.PacsEvent.IOEvent.InputPointAlarmCleared");
            // Input point wiring-fault entries sit under DoorEvent, the opposite split from the
            // Rex switch group above.
            _eventCodeRoutingMap.Add(WacsEventCode.InputPointSwitchShortCircuitAlarmOccured, "WacsEvent.PacsEvent.DoorEvent.InputPointSwitchShortCircuitAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.InputPointSwitchShortCircuitAlarmCleared, "WacsEvent.PacsEvent.DoorEvent.InputPointSwitchShortCircuitAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.InputPointSwitchCableBrokenAlarmOccured, "WacsEvent.PacsEvent.DoorEvent.InputPointSwitchCableBrokenAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.InputPointSwitchCableBrokenAlarmCleared, "WacsEvent.PacsEvent.DoorEvent.InputPointSwitchCableBrokenAlarmCleared");
            // Break glass keeps all eight entries under IOEvent. It uses Occurred for signal and
            // alarm but Occured for the short-circuit and cable-broken keys.
            _eventCodeRoutingMap.Add(WacsEventCode.BreakGlassSignalOccurred, "WacsEvent.PacsEvent.IOEvent.BreakGlassSignalOccurred");
            _eventCodeRoutingMap.Add(WacsEventCode.BreakGlassSignalReleased, "WacsEvent.PacsEvent.IOEvent.BreakGlassSignalReleased");
            _eventCodeRoutingMap.Add(WacsEventCode.BreakGlassAlarmOccurred, "WacsEvent.PacsEvent.IOEvent.BreakGlassAlarmOccurred");
            _eventCodeRoutingMap.Add(WacsEventCode.BreakGlassAlarmCleared, "WacsEvent.PacsEvent.IOEvent.BreakGlassAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.BreakGlassSwitchShortCircuitAlarmOccured, "WacsEvent.PacsEvent.IOEvent.BreakGlassSwitchShortCircuitAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.BreakGlassSwitchShortCircuitAlarmCleared, "WacsEvent.PacsEvent.IOEvent.BreakGlassSwitchShortCircuitAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.BreakGlassSwitchCableBrokenAlarmOccured, "WacsEvent.PacsEvent.IOEvent.BreakGlassSwitchCableBrokenAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.BreakGlassSwitchCableBrokenAlarmCleared, "WacsEvent.PacsEvent.IOEvent.BreakGlassSwitchCableBrokenAlarmCleared");
            // Panic button follows the same layout and spellings as break glass, all under
            // IOEvent.
            _eventCodeRoutingMap.Add(WacsEventCode.PanicButtonSignalOccurred, "WacsEvent.PacsEvent.IOEvent.PanicButtonSignalOccurred");
            _eventCodeRoutingMap.Add(WacsEventCode.PanicButtonSignalReleased, "WacsEvent.PacsEvent.IOEvent.PanicButtonSignalReleased");
            _eventCodeRoutingMap.Add(WacsEventCode.PanicButtonAlarmOccurred, "WacsEvent.PacsEvent.IOEvent.PanicButtonAlarmOccurred");
            _eventCodeRoutingMap.Add(WacsEventCode.PanicButtonAlarmCleared, "WacsEvent.PacsEvent.IOEvent.PanicButtonAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.PanicButtonSwitchShortCircuitAlarmOccured, "WacsEvent.PacsEvent.IOEvent.PanicButtonSwitchShortCircuitAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.PanicButtonSwitchShortCircuitAlarmCleared, "WacsEvent.PacsEvent.IOEvent.PanicButtonSwitchShortCircuitAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.PanicButtonSwitchCableBrokenAlarmOccured, "WacsEvent.PacsEvent.IOEvent.PanicButtonSwitchCableBrokenAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.PanicButtonSwitchCableBrokenAlarmCleared, "WacsEvent.PacsEvent.IOEvent.PanicButtonSwitchCableBrokenAlarmCleared");
            // Lock monitor repeats that layout and those spellings under IOEvent as well.
            _eventCodeRoutingMap.Add(WacsEventCode.LockMonitorSignalOccurred, "WacsEvent.PacsEvent.IOEvent.LockMonitorSignalOccurred");
            _eventCodeRoutingMap.Add(WacsEventCode.LockMonitorSignalReleased, "WacsEvent.PacsEvent.IOEvent.LockMonitorSignalReleased");
            _eventCodeRoutingMap.Add(WacsEventCode.LockMonitorAlarmOccurred, "WacsEvent.PacsEvent.IOEvent.LockMonitorAlarmOccurred");
            _eventCodeRoutingMap.Add(WacsEventCode.LockMonitorAlarmCleared, "WacsEvent.PacsEvent.IOEvent.LockMonitorAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.LockMonitorSwitchShortCircuitAlarmOccured, "WacsEvent.PacsEvent.IOEvent.LockMonitorSwitchShortCircuitAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.LockMonitorSwitchShortCircuitAlarmCleared, "WacsEvent.PacsEvent.IOEvent.LockMonitorSwitchShortCircuitAlarmCleared");
            _eventCodeRoutingMap.Add(WacsEventCode.LockMonitorSwitchCableBrokenAlarmOccured, "WacsEvent.PacsEvent.IOEvent.LockMonitorSwitchCableBrokenAlarmOccured");
            _eventCodeRoutingMap.Add(WacsEventCode.LockMonitorSwitchCableBrokenAlarmCleared, "WacsEvent.PacsEvent.IOEvent.LockMonitorSwitchCableBrokenAlarmCleared");
            // Relay state has two IOEvent keys, RelayOn and RelayOff, with no Occured, Released or
            // Cleared suffix.
            _eventCodeRoutingMap.Add(WacsEventCode.RelayOn, "WacsEvent.PacsEvent.IOEvent.RelayOn");
            _eventCodeRoutingMap.Add(WacsEventCode.RelayOff, "WacsEvent.PacsEvent.IOEvent.RelayOff");
        }

        /// <summary>
        /// Looks the code up with the Dictionary indexer, so a code with no entry throws
        /// KeyNotFoundException instead of returning null. Example: WacsEventCode.DeviceConnected
        /// returns StatusEvent.WacsEvent.PacsEvent.DeviceEvent.DeviceConnected.
        /// </summary>
        public static string GetRoutingKeyForGivenEvent(WacsEventCode eventCode)
        {
            return _eventCodeRoutingMap[eventCode];
        }
    }
}
