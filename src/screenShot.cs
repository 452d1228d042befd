using UnityEngine;

/// <summary>
/// Captures the screen as a texture for sharing.
/// </summary>
public class screenShot : MonoBehaviour
{
    public Texture2D takeScreenShotTexture()
    {
        int width = Screen.width;
        int height = Screen.height;
        Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply();
        texture.name = "screenShot";
        return texture;
    }
}
