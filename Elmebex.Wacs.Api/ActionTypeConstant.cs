/*
 * Enumerates lock, unlock, auto-relock, forced-alarm clear and on/off actions with explicit values
 * 0 to 5, which stay fixed if members are reordered.
 */
namespace Elmebex.Wacs.Api
{
    public enum ActionTypeConstant
    {
        UnLock                  = 0,
        Lock                    = 1,
        AutoLockAfterUnlock     = 2,
        ClearForcedDoorAlarm    = 3,
        On                      = 4,
        Off                     = 5
    }
}
