/// <summary>
/// Lists four colour values: BLUE, GREEN, RED and WHITE, numbered zero to three.
/// </summary>
public enum Cor
{
	BLUE,
	GREEN,
	RED,
	WHITE
}
