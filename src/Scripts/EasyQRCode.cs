/*
 * Encodes textToEncode as a QR code in darkColor and lightColor and puts the texture on uiTexture,
 * one frame after Start, from a coroutine.
 */
using UnityEngine;
using System.Collections;

public class EasyQRCode : MonoBehaviour {

	public UITexture uiTexture; // 這個是你要填入的顯示用2D貼圖
	public string textToEncode="Hello World!"; // 編碼文字
	public Color darkColor=Color.black; // QRCode深色部分的顏色
	public Color lightColor=Color.white; // QRCode淺色部分的顏色
	
	void Start()
	{
		StartCoroutine(ShowQRCode());
	}
	
	private IEnumerator ShowQRCode()
	{
		// yield return 0會等待一桢
		yield return 0;
		// 這裡做編碼，並且指定QRCode的顏色
		Texture2D qrTexture = QRGenerator.EncodeString(textToEncode,darkColor,lightColor);
		// 把編碼產生出來的Texture2d掛上指定的貼圖上
		uiTexture.mainTexture=qrTexture;
	}
}
