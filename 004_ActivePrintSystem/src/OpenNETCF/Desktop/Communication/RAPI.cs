/*
 * Declares parameterless handler delegates and a set of device capability codes stored as short
 * values.
 */
namespace OpenNETCF.Desktop.Communication
{
	internal delegate void ActiveHandler();

	internal delegate void AnswerHandler();

	internal enum DeviceCaps : short
	{
		HorizontalSize = 4,
		VerticalSize = 6,
		HorizontalResolution = 8,
		VerticalResolution = 10,
		BitsPerPixel = 12
	}

	internal delegate void DisconnectHandler();

	internal delegate void ErrorHandler();
}
