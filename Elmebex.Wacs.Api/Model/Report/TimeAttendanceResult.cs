/*
 * A report row holding a person's name, employee number, attendance date, entry and exit times and
 * work time. Its address is REPORTS_URL plus timeattendance/, and its Key is empty. attendanceDate
 * and workTime are kept as plain strings.
 */
namespace Elmebex.Wacs.Api.Model.Report
{
    using System;

    public class TimeAttendanceResult : WacsBase
    {
        public override string Uri => REPORTS_URL + RESOURCE_URI;
        public override string Key => string.Empty;

        public string employeeNo { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string middleName { get; set; }
        public string attendanceDate { get; set; }
        public DateTime entryTime { get; set; }
        public DateTime exitTime { get; set; }
        public string workTime { get; set; }

        private readonly string RESOURCE_URI = "timeattendance/";

        public TimeAttendanceResult()
        {
        }
    }    
}
