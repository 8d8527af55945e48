/*
 * Query parameter names for the time attendance report; unlike the meal count keys, the person
 * filter is psnids, and offsetMinute keeps its capital M.
 */
namespace Elmebex.Wacs.Api.Model.Report
{
    public static class TimeAttendanceSearchKeys
    {
        public static string CompanyId => "companyid";
        public static string PsnIdList => "psnids";
        public static string StartDate => "startdate";
        public static string EndDate => "enddate";
        public static string OffsetHour => "offsethour";
        public static string OffsetMinute => "offsetMinute";
    }
}
