/*
 * Slim metadata for Model.EventCondition: only allUsers, which defaults to true.
 */
namespace Elmebex.Wacs.Wave.Api.Model
{
    public class Metadata
    {
        public bool allUsers { get; set; } = true;

    }
}
