/// <summary>
/// Lists the two app build types this program can be configured as.
/// </summary>
public enum AppType
{
	GooglePlay_iOsFree,
	Amazon_iOsFull
}
