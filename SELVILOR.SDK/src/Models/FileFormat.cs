namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// The lower-cased name is the wire format and the file extension ("tiff", "png", "pdf").
	/// PDF is the same value as Pdf, for the callers that spell it that way.
	/// </summary>
	public enum FileFormat
	{
		Tiff,
		Png,
		Pdf,
		PDF = Pdf
	}
}
