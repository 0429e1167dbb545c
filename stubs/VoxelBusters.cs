// Stand-in for VoxelBusters Native Plugins' sharing (the phone's share sheet): says the services are
// available, records and prints what is shared (text, URL, image size) and calls back completed.
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eShareResult { CLOSED, COMPLETED }

    public class ShareComposer
    {
        public string Text;
        public string URL;
        internal Texture2D image;
        public void AttachImage(Texture2D texture) { image = texture; }
    }

    public class FBShareComposer : ShareComposer { }
    public class TwitterShareComposer : ShareComposer { }
    public class ShareSheet : ShareComposer { }

    public delegate void SharingCompletion(eShareResult result);

    public class Sharing
    {
        public readonly List<string> shared = new List<string>();
        public bool IsFBShareServiceAvailable() { return true; }
        public bool IsTwitterShareServiceAvailable() { return true; }

        /// <summary>
        /// Opens nothing: the callback gets COMPLETED before ShowView returns, whereas the real
        /// share sheet answers after the user acts and can give CLOSED.
        /// </summary>
        public void ShowView(ShareComposer composer, SharingCompletion onCompletion)
        {
            string line = composer.GetType().Name + ": " + composer.Text + (composer.URL != null ? " " + composer.URL : "")
                + (composer.image != null ? " image " + composer.image.width + "x" + composer.image.height : "");
            shared.Add(line);
            Engine.Print("[share] " + line);
            onCompletion(eShareResult.COMPLETED);
        }
    }

    public class NativeUI
    {
        public void SetPopoverPointAtLastTouchPosition() { }
    }

    public static class NPBinding
    {
        public static Sharing Sharing { get; internal set; } = new Sharing();
        public static NativeUI UI { get; } = new NativeUI();
    }
}
