/*
 * Event metadata for SoftTriggerEventCondition; it defaults to all users, one fixed instigator id
 * and an empty level.
 */
namespace Elmebex.Wacs.Wave.Api
{
    public class Metadata
    {
        public bool allUsers { get; set; } = true;
        public string[] instigators { get; set; } = new string[] { "{00000000-0000-0000-0000-100000000000}" };
        public string level { get; set; } = string.Empty;
    }
}
