/*
 * Sorts WacsEventCode values into overlapping categories by checking whether they appear in fixed
 * private lookup lists. Each public extension method makes one Contains call on its own list and
 * returns the result. IsAlarm is the exception: it returns true for every code that is absent from
 * _normalEvents. The static initializers build the lists once, before the class is first used, and
 * nothing here changes them afterwards, so every method is a pure read. A code can sit in many
 * lists at once; DoorSwitchSignalOccured, for example, is in six of them, so a caller that needs
 * one category must decide which check to make first.
 */
using System.Collections.Generic;
using System;

using Newtonsoft.Json.Linq;

using Elmebex.Wacs.Api.Model.Events;

namespace Elmebex.Wacs.Api.Model
{
    /// <summary>
    /// The class holds no instance state. Each list field is static readonly, so its reference
    /// cannot be replaced, but the List contents are still mutable; they stay fixed only because no
    /// member here writes to them. While that holds, reads from several threads need no locking.
    /// </summary>
    public static class WacsModelExtensions
    {
        /// <summary>
        /// This is an inverted membership test: any code not listed in _normalEvents counts as an
        /// alarm. That includes every DenyAccess code, DeviceDisconnected, NONE, and any integer
        /// cast to WacsEventCode that the enum does not define. For example, DeviceConnected
        /// returns false and DeviceDisconnected returns true. A new enum member is an alarm until
        /// it is added to _normalEvents.
        /// </summary>
        public static bool IsAlarm(this WacsEventCode eventCode)
        {
            return !_normalEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true for the 32 codes of the input point, break glass, panic button and lock
        /// monitor groups, eight codes each. Tamper, AC failure, battery, door switch and Rex
        /// switch codes are not included. RelayOn and RelayOff are also excluded, so IsIOEvent and
        /// IsOutputEvent are never both true for the same code.
        /// </summary>
        public static bool IsIOEvent(this WacsEventCode eventCode)
        {
            return _ioEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true only for RelayOn and RelayOff. Both are in _normalEvents, so an output
        /// event is never an alarm. _autoRefreshOutputEvents holds the same two codes in a separate
        /// list object, and editing one list does not change the other.
        /// </summary>
        public static bool IsOutputEvent(this WacsEventCode eventCode)
        {
            return _outputEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true for 23 codes: all eight Rex switch and eight door switch codes, the held,
        /// forced and unlocked pairs, and DoorNotUseOccured, which has no releasing counterpart
        /// here. Grant and deny access codes are not door events by this test, even though
        /// _waveDoorEvents lists them.
        /// </summary>
        public static bool IsDoorEvent(this WacsEventCode eventCode)
        {
            return _doorEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true for the 28 codes of _deviceEvents. Tamper, AC failure and battery failure
        /// codes answer true both here and in their own narrower checks. With the lists as written,
        /// IsTamperEvent, IsACFailEvent and IsBatteryFailEvent each imply IsDeviceEvent.
        /// </summary>
        public static bool IsDeviceEvent(this WacsEventCode eventCode)
        {
            return _deviceEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true for the four grant codes, seven deny codes and AntiPassbackViolated, twelve
        /// in all. It differs from IsCardEvent by leaving out DenyAccessCardOrPinNotFound,
        /// DenyAccessUnknownReader and DenyAccessWrongPin. So every card id event is also a card
        /// event, but not the reverse.
        /// </summary>
        public static bool IsCardIdEvent(this WacsEventCode eventCode)
        {
            return _cardIdEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true for the 15 codes in _cardEvents, the widest access group; IsCardIdEvent
        /// tests a subset of it. Only the four grant codes among them are in _normalEvents, so
        /// IsAlarm is true for the other eleven.
        /// </summary>
        public static bool IsCardEvent(this WacsEventCode eventCode)
        {
            return _cardEvents.Contains(eventCode);
        }

        /// <summary>
        /// Covers only the tamper switch codes. ReaderTamperOccured and ReaderTamperReleased are
        /// not in _tamperEvents and return false here, although IsDeviceEvent and IsWaveDoorEvent
        /// return true for them.
        /// </summary>
        public static bool IsTamperEvent(this WacsEventCode eventCode)
        {
            return _tamperEvents.Contains(eventCode);
        }

        /// <summary>
        /// Checks the eight AC failure codes: signal occurred and released, alarm occurred and
        /// cleared, and the short-circuit and cable-broken alarms with their cleared codes. None of
        /// them is in _normalEvents, so even ACFailureSignalReleased counts as an alarm.
        /// </summary>
        public static bool IsACFailEvent(this WacsEventCode eventCode)
        {
            return _acFailEvents.Contains(eventCode);
        }

        /// <summary>
        /// Uses the same eight-code shape as IsACFailEvent, for battery failure. These codes are
        /// also in _deviceEvents and _inputStatusEvents. They are in _autoRefreshInputEvents too,
        /// except for the short-circuit and cable-broken cleared codes.
        /// </summary>
        public static bool IsBatteryFailEvent(this WacsEventCode eventCode)
        {
            return _batteryFailEvents.Contains(eventCode);
        }

        /// <summary>
        /// Tests the eight input point codes and has no link to _normalEvents. Only
        /// InputPointSignalOccurred and InputPointSignalReleased among them are non-alarms.
        /// </summary>
        public static bool IsNormalInputEvent(this WacsEventCode eventCode)
        {
            return _normalInputEvents.Contains(eventCode);
        }

        /// <summary>
        /// Of these six codes, only BreakGlassSignalReleased is in _normalEvents. So
        /// BreakGlassSignalOccurred makes IsAlarm true, while its release does not.
        /// </summary>
        public static bool IsBreakGlassEvent(this WacsEventCode eventCode)
        {
            return _breakGlassEvents.Contains(eventCode);
        }

        /// <summary>
        /// Works like IsBreakGlassEvent: PanicButtonSignalReleased is the only non-alarm among the
        /// six codes. PanicButtonSignalOccurred therefore makes IsAlarm true.
        /// </summary>
        public static bool IsPanicButtonEvent(this WacsEventCode eventCode)
        {
            return _panicButtonEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true only for DeviceConnected and DeviceDisconnected. IsWaveControllerEvent
        /// gives the same answer for every code because its list holds the same two values, but the
        /// two lists are independent objects.
        /// </summary>
        public static bool IsDeviceStatusEvent(this WacsEventCode eventCode)
        {
            return _deviceStatusEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true only for GrantElevatorAccess, which is also a card, card id, wave door and
        /// normal event.
        /// </summary>
        public static bool IsElevatorEvent(this WacsEventCode eventCode)
        {
            return _elevatorEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true for 72 codes: the full eight-code sets of nine groups (tamper, AC failure,
        /// battery failure, input point, door switch, Rex switch, break glass, panic button and
        /// lock monitor). Its list is a superset of _ioEvents, _tamperEvents, _acFailEvents,
        /// _batteryFailEvents, _normalInputEvents, _doorSwitchStatusEvents, _rexSwitchStatusEvents,
        /// _breakGlassEvents and _panicButtonEvents.
        /// </summary>
        public static bool IsInputStatusEvent(this WacsEventCode eventCode)
        {
            return _inputStatusEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true for the eight door switch codes only. They are a subset of both IsDoorEvent
        /// and IsInputStatusEvent. DoorHeld, DoorForced and DoorUnLocked codes are door events but
        /// return false here.
        /// </summary>
        public static bool IsDoorSwitchStatusEvent(this WacsEventCode eventCode)
        {
            return _doorSwitchStatusEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true only for NONE. NONE is not in _normalEvents, so IsAlarm(NONE) is also true.
        /// A caller that treats hidden and alarm codes differently must test IsHiddenEvent first.
        /// </summary>
        public static bool IsHiddenEvent(this WacsEventCode eventCode)
        {
            return _hiddenEvents.Contains(eventCode);
        }

        /// <summary>
        /// Tests _waveDoorEvents, which mixes grant and deny access codes, door switch signals, the
        /// held, forced and unlocked pairs, DoorNotUseOccured and the reader tamper pair.
        /// DenyAccessCardNotActive is listed twice; Contains stops at the first match, so the
        /// repeat does not change any result.
        /// </summary>
        public static bool IsWaveDoorEvent(this WacsEventCode eventCode)
        {
            return _waveDoorEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true only for DeviceConnected and DeviceDisconnected, the same values
        /// IsDeviceStatusEvent accepts.
        /// </summary>
        public static bool IsWaveControllerEvent(this WacsEventCode eventCode)
        {
            return _waveControllerEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true for the six held, forced and unlocked occurred and released codes.
        /// DoorNotUseOccured and the door switch codes are door events but are not in this list;
        /// door switch codes appear in _autoRefreshInputEvents instead.
        /// </summary>
        public static bool IsAutoRefreshDoorEvent(this WacsEventCode eventCode)
        {
            return _autoRefreshDoorEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true for 50 codes. For the tamper, AC failure, battery failure, input point,
        /// break glass, panic button and lock monitor groups, it takes six of the eight codes and
        /// leaves out the short-circuit and cable-broken cleared codes. For the Rex switch and door
        /// switch groups, it takes only the two signal codes and the short-circuit and cable-broken
        /// occurred codes.
        /// </summary>
        public static bool IsAutoRefreshInputEvent(this WacsEventCode eventCode)
        {
            return _autoRefreshInputEvents.Contains(eventCode);
        }

        /// <summary>
        /// Accepts the same two relay codes as IsOutputEvent, held in a separate list.
        /// </summary>
        public static bool IsAutoRefreshOutputEvent(this WacsEventCode eventCode)
        {
            return _autoRefreshOutputEvents.Contains(eventCode);
        }

        /// <summary>
        /// Returns true for the eight Rex switch codes, in parallel with IsDoorSwitchStatusEvent.
        /// Only RexSwitchSignalOccured and RexSwitchSignalReleased are non-alarms.
        /// </summary>
        public static bool IsRexSwitchStatusEvent(this WacsEventCode eventCode)
        {
            return _rexSwitchStatusEvents.Contains(eventCode);
        }

        /// <summary>
        /// This is the only list IsAlarm reads, and it reads it with inverted meaning: a code
        /// listed here is not an alarm. It holds 18 codes: the four grants, the signal occurred and
        /// released codes of the Rex switch, input point and door switch, DeviceConnected, the door
        /// unlocked pair, the released codes of panic button and break glass, OperatorAction, and
        /// the two relay codes. Leaving a code out makes it an alarm.
        /// </summary>
        private static readonly List<WacsEventCode> _normalEvents = new List<WacsEventCode>()
        {
            WacsEventCode.GrantAccessNormal,
            WacsEventCode.GrantAccessExtended,
            WacsEventCode.GrantElevatorAccess,
            WacsEventCode.GrantMultiManAccess,
            WacsEventCode.RexSwitchSignalOccured,
            WacsEventCode.RexSwitchSignalReleased,
            WacsEventCode.InputPointSignalOccurred,
            WacsEventCode.InputPointSignalReleased,
            WacsEventCode.DoorSwitchSignalOccured,
            WacsEventCode.DoorSwitchSignalReleased,
            WacsEventCode.DeviceConnected,
            WacsEventCode.DoorUnLockedOccured,
            WacsEventCode.DoorUnLockedReleased,
            WacsEventCode.PanicButtonSignalReleased,
            WacsEventCode.BreakGlassSignalReleased,
            WacsEventCode.OperatorAction,
            WacsEventCode.RelayOn,
            WacsEventCode.RelayOff
        };

        /// <summary>
        /// Twelve codes, each also in _cardEvents. Adding a code here without also adding it to
        /// _cardEvents would make IsCardIdEvent true where IsCardEvent is false.
        /// </summary>
        private static readonly List<WacsEventCode> _cardIdEvents = new List<WacsEventCode>()
        {
            WacsEventCode.GrantAccessNormal,
            WacsEventCode.GrantAccessExtended,
            WacsEventCode.GrantElevatorAccess,
            WacsEventCode.GrantMultiManAccess,
            WacsEventCode.DenyAccessCardOrPinDeleted,
            WacsEventCode.DenyAccessNoDoorAccess,
            WacsEventCode.DenyAccessNoDoorSchedule,
            WacsEventCode.DenyAccessDoorGroupOrScheduleNotConfigured,
            WacsEventCode.DenyAccessCardNotActive,
            WacsEventCode.DenyAccessInvalidMultiManSequence,
            WacsEventCode.DenyAccessNoMultiManAccess,
            WacsEventCode.AntiPassbackViolated
        };

        /// <summary>
        /// Fifteen codes: every _cardIdEvents entry plus the not-found, unknown-reader and
        /// wrong-pin deny codes.
        /// </summary>
        private static readonly List<WacsEventCode> _cardEvents = new List<WacsEventCode>()
        {
            WacsEventCode.GrantAccessNormal,
            WacsEventCode.GrantAccessExtended,
            WacsEventCode.GrantElevatorAccess,
            WacsEventCode.GrantMultiManAccess,
            WacsEventCode.DenyAccessCardOrPinNotFound,
            WacsEventCode.DenyAccessUnknownReader,
            WacsEventCode.DenyAccessCardOrPinDeleted,
            WacsEventCode.DenyAccessNoDoorAccess,
            WacsEventCode.DenyAccessNoDoorSchedule,
            WacsEventCode.DenyAccessWrongPin,
            WacsEventCode.DenyAccessDoorGroupOrScheduleNotConfigured,
            WacsEventCode.DenyAccessCardNotActive,
            WacsEventCode.DenyAccessInvalidMultiManSequence,
            WacsEventCode.DenyAccessNoMultiManAccess,
            WacsEventCode.AntiPassbackViolated
        };

        /// <summary>
        /// Eight tamper switch codes, in the pattern shared by the AC failure, battery and input
        /// point lists below: signal occurred and released, alarm occurred and cleared,
        /// short-circuit occurred and cleared, cable-broken occurred and cleared. The same eight
        /// are repeated by value in _deviceEvents and _inputStatusEvents.
        /// </summary>
        private static readonly List<WacsEventCode> _tamperEvents = new List<WacsEventCode>()
        {
            WacsEventCode.TamperSwitchSignalOccured,
            WacsEventCode.TamperSwitchSignalReleased,
            WacsEventCode.TamperSwitchAlarmOccured,
            WacsEventCode.TamperSwitchAlarmCleared,
            WacsEventCode.TamperSwitchShortCircuitAlarmOccured,
            WacsEventCode.TamperSwitchShortCircuitAlarmCleared,
            WacsEventCode.TamperSwitchCableBrokenAlarmOccured,
            WacsEventCode.TamperSwitchCableBrokenAlarmCleared
        };

        /// <summary>
        /// Eight AC failure codes in the same pattern. They are repeated in _deviceEvents and
        /// _inputStatusEvents, and six of them appear in _autoRefreshInputEvents.
        /// </summary>
        private static readonly List<WacsEventCode> _acFailEvents = new List<WacsEventCode>()
        {
            WacsEventCode.ACFailureSignalOccured,
            WacsEventCode.ACFailureSignalReleased,
            WacsEventCode.ACFailureAlarmOccured,
            WacsEventCode.ACFailureAlarmCleared,
            WacsEventCode.ACFailureSwitchShortCircuitAlarmOccured,
            WacsEventCode.ACFailureSwitchShortCircuitAlarmCleared,
            WacsEventCode.ACFailureSwitchCableBrokenAlarmOccured,
            WacsEventCode.ACFailureSwitchCableBrokenAlarmCleared
        };

        /// <summary>
        /// Eight battery failure codes, copied by value into the same three wider lists as the AC
        /// failure codes.
        /// </summary>
        private static readonly List<WacsEventCode> _batteryFailEvents = new List<WacsEventCode>()
        {
            WacsEventCode.BatteryFailureSignalOccured,
            WacsEventCode.BatteryFailureSignalReleased,
            WacsEventCode.BatteryFailureAlarmOccured,
            WacsEventCode.BatteryFailureAlarmCleared,
            WacsEventCode.BatteryFailureSwitchShortCircuitAlarmOccured,
            WacsEventCode.BatteryFailureSwitchShortCircuitAlarmCleared,
            WacsEventCode.BatteryFailureSwitchCableBrokenAlarmOccured,
            WacsEventCode.BatteryFailureSwitchCableBrokenAlarmCleared
        };

        /// <summary>
        /// Eight input point codes. _ioEvents holds the same eight in a different order; the order
        /// has no effect because lookups only use Contains.
        /// </summary>
        private static readonly List<WacsEventCode> _normalInputEvents = new List<WacsEventCode>()
        {
            WacsEventCode.InputPointSignalOccurred,
            WacsEventCode.InputPointSignalReleased,
            WacsEventCode.InputPointAlarmOccured,
            WacsEventCode.InputPointAlarmCleared,
            WacsEventCode.InputPointSwitchShortCircuitAlarmOccured,
            WacsEventCode.InputPointSwitchShortCircuitAlarmCleared,
            WacsEventCode.InputPointSwitchCableBrokenAlarmOccured,
            WacsEventCode.InputPointSwitchCableBrokenAlarmCleared
        };

        /// <summary>
        /// This list has no Cleared codes for the short-circuit and cable-broken alarms.
        /// IsBreakGlassEvent is false for those two codes, while IsIOEvent and IsInputStatusEvent
        /// are true for them.
        /// </summary>
        private static readonly List<WacsEventCode> _breakGlassEvents = new List<WacsEventCode>()
        {
            WacsEventCode.BreakGlassSignalOccurred,
            WacsEventCode.BreakGlassSignalReleased,
            WacsEventCode.BreakGlassAlarmOccurred,
            WacsEventCode.BreakGlassAlarmCleared,
            WacsEventCode.BreakGlassSwitchShortCircuitAlarmOccured,
            WacsEventCode.BreakGlassSwitchCableBrokenAlarmOccured
        };

        /// <summary>
        /// Same shape as _breakGlassEvents. The panic-button short-circuit and cable-broken
        /// Cleared codes are in _ioEvents and _inputStatusEvents but not here.
        /// </summary>
        private static readonly List<WacsEventCode> _panicButtonEvents = new List<WacsEventCode>()
        {
            WacsEventCode.PanicButtonSignalOccurred,
            WacsEventCode.PanicButtonSignalReleased,
            WacsEventCode.PanicButtonAlarmOccurred,
            WacsEventCode.PanicButtonAlarmCleared,
            WacsEventCode.PanicButtonSwitchShortCircuitAlarmOccured,
            WacsEventCode.PanicButtonSwitchCableBrokenAlarmOccured
        };

        /// <summary>
        /// A single entry. GrantElevatorAccess is also in _normalEvents, _cardIdEvents, _cardEvents
        /// and _waveDoorEvents.
        /// </summary>
        private static readonly List<WacsEventCode> _elevatorEvents = new List<WacsEventCode>()
        {
            WacsEventCode.GrantElevatorAccess
        };

        /// <summary>
        /// 32 codes, eight each for input point, break glass, panic button and lock monitor. Unlike
        /// _breakGlassEvents and _panicButtonEvents, it includes their short-circuit and
        /// cable-broken cleared codes. Lock monitor codes have no narrower list of their own.
        /// </summary>
        private static readonly List<WacsEventCode> _ioEvents = new List<WacsEventCode>()
        {
            WacsEventCode.InputPointSignalOccurred,
            WacsEventCode.InputPointSignalReleased,
            WacsEventCode.InputPointAlarmOccured,
            WacsEventCode.InputPointAlarmCleared,
            WacsEventCode.InputPointSwitchCableBrokenAlarmOccured,
            WacsEventCode.InputPointSwitchShortCircuitAlarmOccured,
            WacsEventCode.InputPointSwitchCableBrokenAlarmCleared,
            WacsEventCode.InputPointSwitchShortCircuitAlarmCleared,
            WacsEventCode.BreakGlassSignalOccurred,
            WacsEventCode.BreakGlassSignalReleased,
            WacsEventCode.BreakGlassAlarmOccurred,
            WacsEventCode.BreakGlassAlarmCleared,
            WacsEventCode.BreakGlassSwitchCableBrokenAlarmOccured,
            WacsEventCode.BreakGlassSwitchShortCircuitAlarmOccured,
            WacsEventCode.BreakGlassSwitchCableBrokenAlarmCleared,
            WacsEventCode.BreakGlassSwitchShortCircuitAlarmCleared,
            WacsEventCode.PanicButtonSignalOccurred,
            WacsEventCode.PanicButtonSignalReleased,
            WacsEventCode.PanicButtonAlarmOccurred,
            WacsEventCode.PanicButtonAlarmCleared,
            WacsEventCode.PanicButtonSwitchCableBrokenAlarmOccured,
            WacsEventCode.PanicButtonSwitchShortCircuitAlarmOccured,
            WacsEventCode.PanicButtonSwitchCableBrokenAlarmCleared,
            WacsEventCode.PanicButtonSwitchShortCircuitAlarmCleared,
            WacsEventCode.LockMonitorSignalOccurred,
            WacsEventCode.LockMonitorSignalReleased,
            WacsEventCode.LockMonitorAlarmOccurred,
            WacsEventCode.LockMonitorAlarmCleared,
            WacsEventCode.LockMonitorSwitchCableBrokenAlarmOccured,
            WacsEventCode.LockMonitorSwitchShortCircuitAlarmOccured,
            WacsEventCode.LockMonitorSwitchCableBrokenAlarmCleared,
            WacsEventCode.LockMonitorSwitchShortCircuitAlarmCleared
        };

        /// <summary>
        /// Relay codes only. Both are also in _normalEvents and _autoRefreshOutputEvents.
        /// </summary>
        private static readonly List<WacsEventCode> _outputEvents = new List<WacsEventCode>()
        {
            WacsEventCode.RelayOn,
            WacsEventCode.RelayOff
        };

        /// <summary>
        /// Combines _tamperEvents, _acFailEvents and _batteryFailEvents with reader tamper and
        /// connect and disconnect codes. Changes to those three lists are not mirrored here
        /// automatically.
        /// </summary>
        private static readonly List<WacsEventCode> _deviceEvents = new List<WacsEventCode>()
        {
            WacsEventCode.TamperSwitchSignalOccured,
            WacsEventCode.TamperSwitchSignalReleased,
            WacsEventCode.TamperSwitchAlarmOccured,
            WacsEventCode.TamperSwitchAlarmCleared,
            WacsEventCode.TamperSwitchShortCircuitAlarmOccured,
            WacsEventCode.TamperSwitchShortCircuitAlarmCleared,
            WacsEventCode.TamperSwitchCableBrokenAlarmOccured,
            WacsEventCode.TamperSwitchCableBrokenAlarmCleared,
            WacsEventCode.ACFailureSignalOccured,
            WacsEventCode.ACFailureSignalReleased,
            WacsEventCode.ACFailureAlarmOccured,
            WacsEventCode.ACFailureAlarmCleared,
            WacsEventCode.ACFailureSwitchShortCircuitAlarmOccured,
            WacsEventCode.ACFailureSwitchShortCircuitAlarmCleared,
            WacsEventCode.ACFailureSwitchCableBrokenAlarmOccured,
            WacsEventCode.ACFailureSwitchCableBrokenAlarmCleared,
            WacsEventCode.BatteryFailureSignalOccured,
            WacsEventCode.BatteryFailureSignalReleased,
            WacsEventCode.BatteryFailureAlarmOccured,
            WacsEventCode.BatteryFailureAlarmCleared,
            WacsEventCode.BatteryFailureSwitchShortCircuitAlarmOccured,
            WacsEventCode.BatteryFailureSwitchShortCircuitAlarmCleared,
            WacsEventCode.BatteryFailureSwitchCableBrokenAlarmOccured,
            WacsEventCode.BatteryFailureSwitchCableBrokenAlarmCleared,
            WacsEventCode.ReaderTamperOccured,
            WacsEventCode.ReaderTamperReleased,
            WacsEventCode.DeviceConnected,
            WacsEventCode.DeviceDisconnected
        };

        /// <summary>
        /// Connect and disconnect only. DeviceConnected is in _normalEvents and DeviceDisconnected
        /// is not, so only the disconnect is an alarm.
        /// </summary>
        private static readonly List<WacsEventCode> _deviceStatusEvents = new List<WacsEventCode>()
        {
            WacsEventCode.DeviceConnected,
            WacsEventCode.DeviceDisconnected
        };

        /// <summary>
        /// 23 codes, including the full eight-code Rex switch and door switch sets. It is therefore
        /// a superset of _rexSwitchStatusEvents, _doorSwitchStatusEvents and
        /// _autoRefreshDoorEvents.
        /// </summary>
        private static readonly List<WacsEventCode> _doorEvents = new List<WacsEventCode>()
        {
            WacsEventCode.RexSwitchSignalOccured,
            WacsEventCode.RexSwitchSignalReleased,
            WacsEventCode.RexSwitchAlarmOccured,
            WacsEventCode.RexSwitchAlarmCleared,
            WacsEventCode.RexSwitchShortCircuitAlarmOccured,
            WacsEventCode.RexSwitchShortCircuitAlarmCleared,
            WacsEventCode.RexSwitchCableBrokenAlarmOccured,
            WacsEventCode.RexSwitchCableBrokenAlarmCleared,
            WacsEventCode.DoorSwitchSignalOccured,
            WacsEventCode.DoorSwitchSignalReleased,
            WacsEventCode.DoorSwitchAlarmOccured,
            WacsEventCode.DoorSwitchAlarmCleared,
            WacsEventCode.DoorSwitchShortCircuitAlarmOccured,
            WacsEventCode.DoorSwitchShortCircuitAlarmCleared,
            WacsEventCode.DoorSwitchCableBrokenAlarmOccured,
            WacsEventCode.DoorSwitchCableBrokenAlarmCleared,
            WacsEventCode.DoorHeldAlarmOccured,
            WacsEventCode.DoorHeldAlarmReleased,
            WacsEventCode.DoorForcedAlarmOccured,
            WacsEventCode.DoorForcedAlarmReleased,
            WacsEventCode.DoorUnLockedOccured,
            WacsEventCode.DoorUnLockedReleased,
            WacsEventCode.DoorNotUseOccured
        };

        /// <summary>
        /// The largest list, with 72 codes. It repeats each eight-code group by value rather than
        /// combining the smaller lists, so a change to one group's list must be copied here to keep
        /// the superset relations noted on IsInputStatusEvent.
        /// </summary>
        private static readonly List<WacsEventCode> _inputStatusEvents = new List<WacsEventCode>()
        {
            WacsEventCode.TamperSwitchSignalOccured,
            WacsEventCode.TamperSwitchSignalReleased,
            WacsEventCode.TamperSwitchAlarmOccured,
            WacsEventCode.TamperSwitchAlarmCleared,
            WacsEventCode.TamperSwitchShortCircuitAlarmOccured,
            WacsEventCode.TamperSwitchShortCircuitAlarmCleared,
            WacsEventCode.TamperSwitchCableBrokenAlarmOccured,
            WacsEventCode.TamperSwitchCableBrokenAlarmCleared,
            WacsEventCode.ACFailureSignalOccured,
            WacsEventCode.ACFailureSignalReleased,
            WacsEventCode.ACFailureAlarmOccured,
            WacsEventCode.ACFailureAlarmCleared,
            WacsEventCode.ACFailureSwitchShortCircuitAlarmOccured,
            WacsEventCode.ACFailureSwitchShortCircuitAlarmCleared,
            WacsEventCode.ACFailureSwitchCableBrokenAlarmOccured,
            WacsEventCode.ACFailureSwitchCableBrokenAlarmCleared,
            WacsEventCode.BatteryFailureSignalOccured,
            WacsEventCode.BatteryFailureSignalReleased,
            WacsEventCode.BatteryFailureAlarmOccured,
            WacsEventCode.BatteryFailureAlarmCleared,
            WacsEventCode.BatteryFailureSwitchShortCircuitAlarmOccured,
            WacsEventCode.BatteryFailureSwitchShortCircuitAlarmCleared,
            WacsEventCode.BatteryFailureSwitchCableBrokenAlarmOccured,
            WacsEventCode.BatteryFailureSwitchCableBrokenAlarmCleared,
            WacsEventCode.InputPointSignalOccurred,
            WacsEventCode.InputPointSignalReleased,
            WacsEventCode.InputPointAlarmOccured,
            WacsEventCode.InputPointAlarmCleared,
            WacsEventCode.InputPointSwitchShortCircuitAlarmOccured,
            WacsEventCode.InputPointSwitchShortCircuitAlarmCleared,
            WacsEventCode.InputPointSwitchCableBrokenAlarmOccured,
            WacsEventCode.InputPointSwitchCableBrokenAlarmCleared,
            WacsEventCode.DoorSwitchSignalOccured,
            WacsEventCode.DoorSwitchSignalReleased,
            WacsEventCode.DoorSwitchAlarmOccured,
            WacsEventCode.DoorSwitchAlarmCleared,
            WacsEventCode.DoorSwitchShortCircuitAlarmOccured,
            WacsEventCode.DoorSwitchShortCircuitAlarmCleared,
            WacsEventCode.DoorSwitchCableBrokenAlarmOccured,
            WacsEventCode.DoorSwitchCableBrokenAlarmCleared,
            WacsEventCode.RexSwitchSignalOccured,
            WacsEventCode.RexSwitchSignalReleased,
            WacsEventCode.RexSwitchAlarmOccured,
            WacsEventCode.RexSwitchAlarmCleared,
            WacsEventCode.RexSwitchShortCircuitAlarmOccured,
            WacsEventCode.RexSwitchShortCircuitAlarmCleared,
            WacsEventCode.RexSwitchCableBrokenAlarmOccured,
            WacsEventCode.RexSwitchCableBrokenAlarmCleared,
            WacsEventCode.BreakGlassSignalOccurred,
            WacsEventCode.BreakGlassSignalReleased,
            WacsEventCode.BreakGlassAlarmOccurred,
            WacsEventCode.BreakGlassAlarmCleared,
            WacsEventCode.BreakGlassSwitchShortCircuitAlarmOccured,
            WacsEventCode.BreakGlassSwitchShortCircuitAlarmCleared,
            WacsEventCode.BreakGlassSwitchCableBrokenAlarmOccured,
            WacsEventCode.BreakGlassSwitchCableBrokenAlarmCleared,
            WacsEventCode.PanicButtonSignalOccurred,
            WacsEventCode.PanicButtonSignalReleased,
            WacsEventCode.PanicButtonAlarmOccurred,
            WacsEventCode.PanicButtonAlarmCleared,
            WacsEventCode.PanicButtonSwitchShortCircuitAlarmOccured,
            WacsEventCode.PanicButtonSwitchShortCircuitAlarmCleared,
            WacsEventCode.PanicButtonSwitchCableBrokenAlarmOccured,
            WacsEventCode.PanicButtonSwitchCableBrokenAlarmCleared,
            WacsEventCode.LockMonitorSignalOccurred,
            WacsEventCode.LockMonitorSignalReleased,
            WacsEventCode.LockMonitorAlarmOccurred,
            WacsEventCode.LockMonitorAlarmCleared,
            WacsEventCode.LockMonitorSwitchShortCircuitAlarmOccured,
            WacsEventCode.LockMonitorSwitchShortCircuitAlarmCleared,
            WacsEventCode.LockMonitorSwitchCableBrokenAlarmOccured,
            WacsEventCode.LockMonitorSwitchCableBrokenAlarmCleared
        };

        /// <summary>
        /// The same eight door switch codes that _doorEvents and _inputStatusEvents also carry.
        /// </summary>
        private static readonly List<WacsEventCode> _doorSwitchStatusEvents = new List<WacsEventCode>()
        {
            WacsEventCode.DoorSwitchSignalOccured,
            WacsEventCode.DoorSwitchSignalReleased,
            WacsEventCode.DoorSwitchAlarmOccured,
            WacsEventCode.DoorSwitchAlarmCleared,
            WacsEventCode.DoorSwitchShortCircuitAlarmOccured,
            WacsEventCode.DoorSwitchShortCircuitAlarmCleared,
            WacsEventCode.DoorSwitchCableBrokenAlarmOccured,
            WacsEventCode.DoorSwitchCableBrokenAlarmCleared
        };

        /// <summary>
        /// Eight Rex switch codes, also carried by _doorEvents and _inputStatusEvents;
        /// _autoRefreshInputEvents takes four of them.
        /// </summary>
        private static readonly List<WacsEventCode> _rexSwitchStatusEvents = new List<WacsEventCode>()
        {
            WacsEventCode.RexSwitchSignalOccured,
            WacsEventCode.RexSwitchSignalReleased,
            WacsEventCode.RexSwitchAlarmOccured,
            WacsEventCode.RexSwitchAlarmCleared,
            WacsEventCode.RexSwitchShortCircuitAlarmOccured,
            WacsEventCode.RexSwitchShortCircuitAlarmCleared,
            WacsEventCode.RexSwitchCableBrokenAlarmOccured,
            WacsEventCode.RexSwitchCableBrokenAlarmCleared
        };

        /// <summary>
        /// Only NONE. It is in no other list here, so IsAlarm is the only other check that returns
        /// true for it.
        /// </summary>
        private static readonly List<WacsEventCode> _hiddenEvents = new List<WacsEventCode>()
        {
            WacsEventCode.NONE
        };

        /// <summary>
        /// 26 entries but 25 distinct codes, since DenyAccessCardNotActive is listed twice. Rex
        /// switch codes are absent, and of the door switch set only the two signal codes are
        /// present.
        /// </summary>
        private static readonly List<WacsEventCode> _waveDoorEvents = new List<WacsEventCode>()
        {
            WacsEventCode.GrantAccessNormal,
            WacsEventCode.GrantAccessExtended,
            WacsEventCode.GrantElevatorAccess,
            WacsEventCode.GrantMultiManAccess,
            WacsEventCode.DoorSwitchSignalOccured,
            WacsEventCode.DoorSwitchSignalReleased,
            WacsEventCode.DoorUnLockedOccured,
            WacsEventCode.DoorUnLockedReleased,
            WacsEventCode.DenyAccessCardOrPinNotFound,
            WacsEventCode.DenyAccessCardNotActive,
            WacsEventCode.DenyAccessCardOrPinDeleted,
            WacsEventCode.DenyAccessNoDoorAccess,
            WacsEventCode.DenyAccessNoDoorSchedule,
            WacsEventCode.DenyAccessWrongPin,
            WacsEventCode.DenyAccessDoorGroupOrScheduleNotConfigured,
            WacsEventCode.DenyAccessCardNotActive,
            WacsEventCode.DenyAccessNoMultiManAccess,
            WacsEventCode.DenyAccessInvalidMultiManSequence,
            WacsEventCode.AntiPassbackViolated,
            WacsEventCode.DoorHeldAlarmOccured,
            WacsEventCode.DoorHeldAlarmReleased,
            WacsEventCode.DoorForcedAlarmOccured,
            WacsEventCode.DoorForcedAlarmReleased,
            WacsEventCode.DoorNotUseOccured,
            WacsEventCode.ReaderTamperOccured,
            WacsEventCode.ReaderTamperReleased
        };

        /// <summary>
        /// A separate list with the same two values as _deviceStatusEvents.
        /// </summary>
        private static readonly List<WacsEventCode> _waveControllerEvents = new List<WacsEventCode>()
        {
            WacsEventCode.DeviceConnected,
            WacsEventCode.DeviceDisconnected
        };

        /// <summary>
        /// Six codes, each also in _doorEvents and _waveDoorEvents.
        /// </summary>
        private static readonly List<WacsEventCode> _autoRefreshDoorEvents = new List<WacsEventCode>()
        {
            WacsEventCode.DoorHeldAlarmOccured,
            WacsEventCode.DoorHeldAlarmReleased,
            WacsEventCode.DoorForcedAlarmOccured,
            WacsEventCode.DoorForcedAlarmReleased,
            WacsEventCode.DoorUnLockedOccured,
            WacsEventCode.DoorUnLockedReleased
        };

        /// <summary>
        /// 50 codes. Eight of them are in _normalEvents: the signal occurred and released codes of
        /// the Rex switch, door switch and input point groups, plus the released codes of break
        /// glass and panic button. IsAlarm is true for the remaining 42.
        /// </summary>
        private static readonly List<WacsEventCode> _autoRefreshInputEvents = new List<WacsEventCode>()
        {
            WacsEventCode.RexSwitchSignalOccured,
            WacsEventCode.RexSwitchSignalReleased,
            WacsEventCode.RexSwitchShortCircuitAlarmOccured,
            WacsEventCode.RexSwitchCableBrokenAlarmOccured,
            WacsEventCode.DoorSwitchSignalOccured,
            WacsEventCode.DoorSwitchSignalReleased,
            WacsEventCode.DoorSwitchShortCircuitAlarmOccured,
            WacsEventCode.DoorSwitchCableBrokenAlarmOccured,
            WacsEventCode.TamperSwitchSignalOccured,
            WacsEventCode.TamperSwitchSignalReleased,
            WacsEventCode.TamperSwitchAlarmOccured,
            WacsEventCode.TamperSwitchAlarmCleared,
            WacsEventCode.TamperSwitchShortCircuitAlarmOccured,
            WacsEventCode.TamperSwitchCableBrokenAlarmOccured,
            WacsEventCode.ACFailureSignalOccured,
            WacsEventCode.ACFailureSignalReleased,
            WacsEventCode.ACFailureAlarmOccured,
            WacsEventCode.ACFailureAlarmCleared,
            WacsEventCode.ACFailureSwitchShortCircuitAlarmOccured,
            WacsEventCode.ACFailureSwitchCableBrokenAlarmOccured,
            WacsEventCode.BatteryFailureSignalOccured,
            WacsEventCode.BatteryFailureSignalReleased,
            WacsEventCode.BatteryFailureAlarmOccured,
            WacsEventCode.BatteryFailureAlarmCleared,
            WacsEventCode.BatteryFailureSwitchShortCircuitAlarmOccured,
            WacsEventCode.BatteryFailureSwitchCableBrokenAlarmOccured,
            WacsEventCode.InputPointSignalOccurred,
            WacsEventCode.InputPointSignalReleased,
            WacsEventCode.InputPointAlarmOccured,
            WacsEventCode.InputPointAlarmCleared,
            WacsEventCode.InputPointSwitchShortCircuitAlarmOccured,
            WacsEventCode.InputPointSwitchCableBrokenAlarmOccured,
            WacsEventCode.BreakGlassSignalOccurred,
            WacsEventCode.BreakGlassSignalReleased,
            WacsEventCode.BreakGlassAlarmOccurred,
            WacsEventCode.BreakGlassAlarmCleared,
            WacsEventCode.BreakGlassSwitchShortCircuitAlarmOccured,
            WacsEventCode.BreakGlassSwitchCableBrokenAlarmOccured,
            WacsEventCode.PanicButtonSignalOccurred,
            WacsEventCode.PanicButtonSignalReleased,
            WacsEventCode.PanicButtonAlarmOccurred,
            WacsEventCode.PanicButtonAlarmCleared,
            WacsEventCode.PanicButtonSwitchShortCircuitAlarmOccured,
            WacsEventCode.PanicButtonSwitchCableBrokenAlarmOccured,
            WacsEventCode.LockMonitorSignalOccurred,
            WacsEventCode.LockMonitorSignalReleased,
            WacsEventCode.LockMonitorAlarmOccurred,
            WacsEventCode.LockMonitorAlarmCleared,
            WacsEventCode.LockMonitorSwitchShortCircuitAlarmOccured,
            WacsEventCode.LockMonitorSwitchCableBrokenAlarmOccured
        };

        /// <summary>
        /// RelayOn and RelayOff, matching _outputEvents value for value.
        /// </summary>
        private static readonly List<WacsEventCode> _autoRefreshOutputEvents = new List<WacsEventCode>()
        {
            WacsEventCode.RelayOn,
            WacsEventCode.RelayOff
        };
    }
}
