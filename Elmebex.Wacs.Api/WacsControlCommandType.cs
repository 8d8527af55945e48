namespace Elmebex.Wacs.Api
{
    /// <summary>
    /// The command types carried as numbers in ExWacsControlCommand; 0 names none.
    /// </summary>
    public enum WacsControlCommandType
    {
        AddOrModifyCardHolder = 1,
        ClearForcedDoorAlarm,
        DeleteCard,
        GetControllerStatus,
        LockUnlockDoors,
        ResetCardStatus,
        RestartServer,
        DiscoveryBoards,
        SetRelayOnOrOff,
        SynchronizeData,
        SupremaScanFaceCommand,
        GrantAccessCommand,
        ConnectWaveTS,
        SynchronizeWaveTS,
        GetWaveCameras,
        RestartWaveTS,
        DatabaseSync
    }
}
