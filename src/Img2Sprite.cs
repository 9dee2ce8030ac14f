using UnityEngine;
using System.IO;

public class Img2Sprite : MonoBehaviour
{
    private static Img2Sprite _instance;
    public static Img2Sprite instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<Img2Sprite>();
            }
            return _instance;
        }
    }

    public  Sprite LoadNewSprite(string FilePath, float PixelsPerUnit = 100.0f)
    {
        // Load a PNG or JPG image from disk to a Texture2D
        // Returns null if load fails
        Texture2D SpriteTexture = LoadTexture(FilePath);
        if (SpriteTexture == null) return null;
        // Pivot (0,0) anchors the sprite at its bottom-left corner rather than its centre.
        Sprite NewSprite = Sprite.Create (SpriteTexture, new Rect(0,0, SpriteTexture.width, SpriteTexture.height), new Vector2(0, 0), PixelsPerUnit);
        return NewSprite;
    }
    public  Texture2D LoadTexture(string FilePath)
    {
        // Load a PNG or JPG file from disk to a Texture2D
        // Returns null if load fails
        if (System.IO.File.Exists(FilePath))
        {
            byte[] FileData;
            FileData = System.IO.File.ReadAllBytes (FilePath);
            // The 2x2 size is only a placeholder; LoadImage resizes the texture to the decoded
            // image.
            Texture2D Tex2D = new Texture2D (2, 2);
            if (Tex2D.LoadImage (FileData))
                return Tex2D;
            // A failed decode would otherwise leave an unused texture alive.
            Destroy(Tex2D);
        }
        return null;
    }
}
