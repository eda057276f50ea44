/*
 * Restricts clicks on a UI Image to its visible pixels. For each pointer raycast, Unity calls
 * IsRaycastLocationValid, which maps the point to the sprite's texel and accepts it only where
 * alpha is above 0.1. Start checks, through GetPixels32, that the texture can be read, since
 * sampling needs that.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{
    protected Image _image;

    public void Start()
    {
        _image = GetComponent<Image>();
        Texture2D sourceTex = _image.sprite.texture;
        bool exception = false;

        if (sourceTex != null)
        {
            try
            {
                sourceTex.GetPixels32();
            }
            catch (UnityException e)
            {   
                Debug.LogError(e.Message);
                exception = true;
            }
        }
        else
        {
            exception = true;
        }
        if (exception)
        {
            Debug.LogError("This script need an Image with a readbale Texture2D to work.");
        }
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {

        Vector2 local;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform, sp, eventCamera, out local);
        Vector2 pivot = _image.rectTransform.pivot;
        // The local point is measured from the pivot, so adding the pivot gives 0..1 across the
        // rect. For example, a 200x100 rect with pivot (0.5,0.5) and local point (50,-25) gives
        // (0.75,0.25).
        Vector2 normalized = new Vector2(
                    pivot.x + (local.x / _image.rectTransform.rect.width),
                    pivot.y + (local.y / _image.rectTransform.rect.height)
                );

        Vector2 uv = new Vector2(_image.sprite.rect.x + normalized.x * _image.sprite.rect.width, _image.sprite.rect.y + normalized.y * _image.sprite.rect.height);
        // Continuing the example, a sprite rect (0,0,256,128) in a 512x512 texture turns texel
        // (192,32) into UV (0.375,0.0625).
        uv.x /= _image.sprite.texture.width;
        uv.y /= _image.sprite.texture.height;

        return _image.sprite.texture.GetPixelBilinear(uv.x, uv.y).a > 0.1f;
    }
}
