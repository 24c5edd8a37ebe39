/*
 * Exposes the program's bitmaps as static properties, each looking up its name through one lazily
 * created ResourceManager.
 */
using System.Drawing;
using System.Resources;

namespace FlashEncrypter.Properties
{
    // The program's images, kept in Resources.resx (blank placeholders in Resources/)
    internal class Resources
    {
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("FlashEncrypter.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        private static Bitmap GetImage(string name)
        {
            // A missing name gives null, which the cast passes through; a resource that isn't a
            // Bitmap throws InvalidCastException.
            return (Bitmap)ResourceManager.GetObject(name);
        }

        /// <summary>
        /// Each property does a fresh lookup on every access, and its string must equal the
        /// resource name exactly.
        /// </summary>
        internal static Bitmap back { get { return GetImage("back"); } }
        internal static Bitmap forward { get { return GetImage("forward"); } }
        internal static Bitmap home { get { return GetImage("home"); } }
        internal static Bitmap usb_mem_stick { get { return GetImage("usb_mem_stick"); } }
        internal static Bitmap keys { get { return GetImage("keys"); } }
        internal static Bitmap settings { get { return GetImage("settings"); } }
        internal static Bitmap repair1 { get { return GetImage("repair1"); } }
        internal static Bitmap help { get { return GetImage("help"); } }
        internal static Bitmap hotplug { get { return GetImage("hotplug"); } }
        internal static Bitmap search4files { get { return GetImage("search4files"); } }
        internal static Bitmap folder { get { return GetImage("folder"); } }
        internal static Bitmap file { get { return GetImage("file"); } }
        internal static Bitmap noconnected { get { return GetImage("noconnected"); } }
        internal static Bitmap connected { get { return GetImage("connected"); } }
        internal static Bitmap changed { get { return GetImage("changed"); } }
        internal static Bitmap synchronized { get { return GetImage("synchronized"); } }
        /// <summary>
        /// This is the last of seventeen image properties; adding an image means a matching entry
        /// in Resources.resx and a line here.
        /// </summary>
        internal static Bitmap errors { get { return GetImage("errors"); } }
    }
}
