/*
 * Exposes the last awakened instance through a static Inst. Copies a rectangle of the active
 * render target into a new Texture2D, after first rendering any given cameras.
 */
using UnityEngine;

namespace ELNOVO.util
{
    public enum CaptureMethod
    {
        RenderToTex_Synch
    }

    /// <summary>
    /// 화면 일부 캡쳐
    /// </summary>
    public class ScreenCapture : MonoBehaviour
    {
        public static ScreenCapture Inst;

        void Awake()
        {
            Inst = this;
        }

        public Texture2D GetPartialScreenshot(CaptureMethod _method, Rect _rect, Camera[] _cameras)
        {
            if (_cameras != null)
            {
                foreach (Camera cam in _cameras)
                    cam.Render();
            }

            // The rect size is truncated to whole pixels. ReadPixels copies from the active render
            // target into the texture's origin, and Apply uploads the result.
            Texture2D tex = new Texture2D((int)_rect.width, (int)_rect.height);
            tex.ReadPixels(_rect, 0, 0);
            tex.Apply();
            return tex;
        }
    }
}
