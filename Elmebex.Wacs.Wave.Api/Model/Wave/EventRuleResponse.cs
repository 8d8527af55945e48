/*
 * Holds only the id read back from an event rule response.
 */
namespace Elmebex.Wacs.Wave.Api.Model.Wave
{
    public class EventRuleResponse
    {
        public string id { get; set; }
    }
}
