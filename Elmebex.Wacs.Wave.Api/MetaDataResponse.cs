/*
 * Metadata part of EventConditionResponse: user scope, instigator ids and level, with no defaults.
 */
namespace Elmebex.Wacs.Wave.Api
{
    public class MetaDataResponse
    {
        public bool allUsers { get; set; }
        public string[] instigators { get; set; }
        public string level { get; set; }
    }
}
