/*
 * Orders log verbosity from None through CriticalOnly and Debug up to All.
 */
namespace Analytics
{
	public enum LogLevel
	{
		None,
		CriticalOnly,
		Debug,
		All
	}
}
