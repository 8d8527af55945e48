namespace Elmebex.Wacs.Api
{
    using System.Collections.Generic;

    /// <summary>
    /// The gateway's data, as the TS reads and writes it.
    /// </summary>
    public interface IWacsDataProvider
    {
        string UserName { get; }

        List<Model.EventRule.WAVESourceControllerWacs> GetEventRuleByParam(string paramKey);

        bool UpdateWAVETSConnectionStatus(bool status);
    }
}
