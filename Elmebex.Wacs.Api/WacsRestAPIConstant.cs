/*
 * Shared constant values: event rule type names, a connection timeout in milliseconds for
 * tray-icon use, and the maximum number of output points per board.
 */
namespace Elmebex.Wacs.Api
{
	public class WacsRestAPIConstant
	{
		public WacsRestAPIConstant()
		{

		}
	}
	public static class EventRuleEventType
	{
		public static string GENERIC_EVENT = "Generic Event";
		public static string SOFTTRIGGER_EVENT = "SoftTrigger Event";
	}


	public class TrayIconConstant
    {
        public TrayIconConstant()
        {
        }
        public static int CONNECTION_TIMEOUT_MS = 2000;
    }

    public class BoardConstants
    {
        public const int MaxNumberOfOutputPoints = 12;
    }
}
