/*
 * A report row giving one person's meal count per reader. Its address is the base class's
 * REPORTS_URL followed by mealcount/, and its Key is empty, so rows carry no per-item identifier.
 */
namespace Elmebex.Wacs.Api.Model.Report
{
    using System.Collections.Generic;

    public class MealCount : WacsBase
    {
        public override string Uri => REPORTS_URL + RESOURCE_URI;
        public override string Key => string.Empty;

        public int psnId { get; set; }

        public List<ReaderCount> readerCounts { get; set; }

        private readonly string RESOURCE_URI = "mealcount/";

        public MealCount()
        {
        }

        public class ReaderCount
        {
            public int readerId { get; set; }
            public int count { get; set; }

            public ReaderCount()
            {

            }
        }
    }
}
