namespace Elmebex.Wacs.Api.Model
{
    /// <summary>
    /// A gateway resource: Uri is its address under api/v1/, Key the part that names one item.
    /// </summary>
    public abstract class WacsBase
    {
        protected const string AUTH_URL = "auth/login/";
        protected const string SYSTEM_URI = "system/";
        protected const string OPERATIONS_URI = "operations/";
        protected const string REPORTS_URL = "reports/";
        protected const string BATCH_URL = "batch/";

        public abstract string Uri { get; }
        public abstract string Key { get; }
        public virtual string SearchUri => Uri + "search/";
    }
}
