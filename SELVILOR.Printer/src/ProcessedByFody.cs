/// <summary>
/// Holds two constant version strings, one each for Fody and Costura.
/// </summary>
internal class ProcessedByFody
{
	internal const string FodyVersion = "3.3.5.0";
	internal const string Costura = "3.3.1.0";
}
