/*
 * Query parameter names for the meal count report; the person filter is sent as psnid.
 */
namespace Elmebex.Wacs.Api.Model.Report
{
    public static class MealCountReportSearchKeys
    {
        public static string CompanyId => "companyid";
        public static string PsnIdList => "psnid";
        public static string StartDate => "startdate";
        public static string EndDate => "enddate";
    }
}
