// Stand-in for the Unity port of QRCoder (QRCodeGenerator, CreateQrCode(...).GetGraphic -> Texture2D), over the QRCoder package's QR matrix.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QRCodeGenerator
{
    public enum ECCLevel { L, M, Q, H }

    public QRCode CreateQrCode(string plainText, ECCLevel eccLevel, bool forceUtf8)
    {
        QRCoder.QRCodeGenerator.ECCLevel level;
        switch (eccLevel)
        {
            case ECCLevel.M: level = QRCoder.QRCodeGenerator.ECCLevel.M; break;
            case ECCLevel.Q: level = QRCoder.QRCodeGenerator.ECCLevel.Q; break;
            case ECCLevel.H: level = QRCoder.QRCodeGenerator.ECCLevel.H; break;
            default: level = QRCoder.QRCodeGenerator.ECCLevel.L; break;
        }
        using (QRCoder.QRCodeData data = QRCoder.QRCodeGenerator.GenerateQrCode(plainText, level, forceUtf8))
            return new QRCode(data.ModuleMatrix);
    }
}

public class QRCode
{
    // dark modules, row by row from the top, quiet zone included
    readonly bool[,] modules;

    internal QRCode(List<BitArray> matrix)
    {
        int n = matrix.Count;
        modules = new bool[n, n];
        for (int row = 0; row < n; row++)
            for (int col = 0; col < n; col++)
                modules[row, col] = matrix[row][col];
    }

    public Texture2D GetGraphic(int pixelsPerModule)
    {
        return GetGraphic(pixelsPerModule, Color.black, Color.white);
    }

    public Texture2D GetGraphic(int pixelsPerModule, Color darkColor, Color lightColor)
    {
        int n = modules.GetLength(0);
        int size = n * pixelsPerModule;
        Color[] pixels = new Color[size * size];
        for (int y = 0; y < size; y++)
        {
            int row = n - 1 - y / pixelsPerModule;  // texture rows go from the bottom up
            for (int x = 0; x < size; x++)
                pixels[y * size + x] = modules[row, x / pixelsPerModule] ? darkColor : lightColor;
        }
        Texture2D texture = new Texture2D(size, size);
        texture.SetPixels(pixels);
        texture.Apply();
        return texture;
    }
}
