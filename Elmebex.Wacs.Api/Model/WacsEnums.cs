namespace Elmebex.Wacs.Api.Model
{
    public enum WacsCommandResult
    {
        Failed,
        Success
    }

    public enum SynchDataType
    {
    }

    /// <summary>
    /// What a SynchronizeTSCommand brings from the gateway to WAVE.
    /// </summary>
    public enum SynchWaveDataType
    {
        SoftTrigger,
        GenericEvent,
        All
    }

    public enum DoorCommandMode
    {
        UnLock,
        Lock,
        AutoLockAfterUnlock
    }

    public class DeviceType
    {
        public enum BoardType
        {
        }
    }

    public enum WacsLicenseType
    {
        FreeLicense
    }

    public enum WacsAlarmStatus
    {
    }

    public enum DeleteStatus
    {
        Success,
        Failed
    }

    public enum UserDoorPermissionType
    {
    }

    public enum WacsExceptionType
    {
    }

    /// <summary>
    /// A conflict (409) that the gateway reports with a type and a message.
    /// </summary>
    public class WacsAlertException : System.Exception
    {
        public WacsExceptionType Type { get; }

        public WacsAlertException(WacsExceptionType type, string message) : base(message)
        {
            Type = type;
        }
    }
}
