/*
 * Lists the outcomes an analytics event record can report, from Failed through LoggingDelayed.
 */
namespace Analytics
{
	public enum EventRecordStatus
	{
		Failed,
		Recorded,
		UniqueCountExceeded,
		ParamsCountExceeded,
		LogCountExceeded,
		LoggingDelayed
	}
}
