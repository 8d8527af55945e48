/*
 * Declares the gateway data operations the transaction server relies on: reading whole collections
 * of WacsBase resources, looking up visitors, event rules and generic event codes, and writing
 * back the connection status, rule mappings and WAVE ids.
 */
namespace Elmebex.Wacs.Api
{
    using System.Collections.Generic;

    /// <summary>
    /// The gateway's data, as the TS reads and writes it.
    /// </summary>
    public interface IWacsDataProvider
    {
        string UserName { get; }

        /// <summary>
        /// WacsCacheManager calls this with useCache left true and caches a null result as an empty
        /// list.
        /// </summary>
        List<T> GetAll<T>(bool useCache = true) where T : Model.WacsBase, new();

        List<Model.EventRule.WAVESourceControllerWacs> GetEventRuleByParam(string paramKey);

        bool UpdateWAVETSConnectionStatus(bool status);

        Model.Visitor GetVisitorByPsnId(int psnId);

        List<Model.GenericEventCode> GetGenericEventCodeSynced(string id);

        List<Model.SoftTriggerEventRule> GetAllSoftTriggerDetail();

        bool UpdateMapperEventRules(object jsonContent);

        List<Model.GenericEventRule> GetGenericEventSelect();

        bool UpdateWaveId(List<Model.GenericEventRule> genEventRules);

        bool DeleteForceByWaveIds(List<string> ids);
    }
}
