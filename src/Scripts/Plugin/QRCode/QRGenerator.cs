/*
 * Builds a QR code texture from a string with QRCodeGenerator, then renders it through GetGraphic.
 * The first two overloads use error correction level L; the third takes the level from the caller.
 * The two-color overloads take the dark and light colors from the caller.
 */
using UnityEngine;
using GameClient;

public class QRGenerator : MonoBehaviour {

	/// <summary>
	/// Passed to GetGraphic as the pixels per module for every overload.
	/// </summary>
	private const int PIXELS_PER_MODULE = 20;
	
	public static Texture2D EncodeString(string text) {
		QRCodeGenerator gen = new QRCodeGenerator();
		var data = gen.CreateQrCode(text, QRCodeGenerator.ECCLevel.L, false);
		var img = data.GetGraphic(PIXELS_PER_MODULE);
		return img;
	}
	
	public static Texture2D EncodeString(string text, Color darkColor, Color lightColor) {
		QRCodeGenerator gen = new QRCodeGenerator();
		var data = gen.CreateQrCode(text, QRCodeGenerator.ECCLevel.L, false);
		var img = data.GetGraphic(PIXELS_PER_MODULE, darkColor, lightColor);
		return img;
	}
	
	/// <summary>
	/// Same as the two-color overload, except that the caller picks the error correction level.
	/// </summary>
	public static Texture2D EncodeString(string text, Color darkColor, Color lightColor, QRCodeGenerator.ECCLevel errorCorrectionLevel) {
		QRCodeGenerator gen = new QRCodeGenerator();
		var data = gen.CreateQrCode(text, errorCorrectionLevel, false);
		var img = data.GetGraphic(PIXELS_PER_MODULE, darkColor, lightColor);
		return img;
	}
}
