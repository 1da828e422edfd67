/*
 * Supplies shared transparent bitmaps, transparent and resized copies of images, and a strip that
 * combines several images. It also converts icons to bitmaps and bitmaps to icons, and sets a
 * form's icon. CloneResized delegates to ResizeImage, and SetIcon goes through GetIcon. GetIcon
 * caches each converted Icon in a static dictionary keyed by the source Bitmap, so repeated calls
 * return the same Icon object. Results of the clone, resize, combine and icon-to-bitmap methods
 * are new objects owned by the caller, unlike the shared transparent bitmaps and the cached icons.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Utilities.Drawing
{
    public static class ImageUtils
    {
        /// <summary>
        /// Built on first access and then shared; the default Lazy mode builds it only once, even
        /// when several threads ask at the same time. The top-left pixel's color is made
        /// transparent.
        /// </summary>
        private static readonly Lazy<Bitmap> mTransparentBitmap1x1 = new(
            () =>
            {
                var bmp = new Bitmap(1, 1);
                bmp.MakeTransparent(bmp.GetPixel(0, 0));
                return bmp;
            });

        private static readonly Lazy<Bitmap> mTransparentBitmap16x16 = new(
            () =>
            {
                var bmp = new Bitmap(16, 16);
                bmp.MakeTransparent(bmp.GetPixel(0, 0));
                return bmp;
            });

        /// <summary>
        /// Every caller gets the same instance, so it must not be disposed or drawn on.
        /// </summary>
        public static Bitmap TransparentBitmap1x1 => mTransparentBitmap1x1.Value;

        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        public static Bitmap TransparentBitmap16x16 => mTransparentBitmap16x16.Value;

        /// <summary>
        /// Returns a clone with the given color made transparent and leaves the input untouched;
        /// null yields null.
        /// </summary>
        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        public static Bitmap CloneWithTransparentColor(Bitmap bmp, Color transparentColor)
        {
            if (bmp == null)
            {
                return null;
            }
            bmp = bmp.Clone() as Bitmap;
            bmp?.MakeTransparent(transparentColor);
            return bmp;
        }

        /// <summary>
        /// Same as the overload above, but the color made transparent is the clone's top-left
        /// pixel.
        /// </summary>
        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        public static Bitmap CloneWithTransparentColor(Bitmap bmp)
        {
            if (bmp == null)
            {
                return null;
            }
            bmp = bmp.Clone() as Bitmap;
            bmp?.MakeTransparent(bmp.GetPixel(0, 0));
            return bmp;
        }

        /// <summary>
        /// Scaled sizes are truncated: 33x20 with factor 0.5 gives 16x10. A factor that truncates a
        /// side to 0 makes the Bitmap constructor in ResizeImage throw.
        /// </summary>
        public static Bitmap CloneResized(Image image, double factor)
        {
            if (image == null)
            {
                return null;
            }

            return ResizeImage(image, (int)(image.Width * factor), (int)(image.Height * factor));
        }

        /// <summary>
        /// Stretches the whole source image to width x height in a new Bitmap, using high-quality
        /// settings.
        /// </summary>
        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        [return: NotNullIfNotNull(nameof(image))]
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            if (image == null)
            {
                return null;
            }

            var destRect = new Rectangle(0, 0, width, height);
            var destImage = new Bitmap(width, height);

            // The copy keeps the source DPI.
            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (var graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy writes source pixels, alpha included, instead of blending them with
                // the empty target.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using var wrapMode = new ImageAttributes();
                // Mirrored wrapping gives bicubic sampling real pixels beyond the source edges, so
                // the borders do not fade toward transparent.
                wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
            }

            return destImage;
        }

        /// <summary>
        /// Lays the images out in a row or column separated by spacing, centering each image across
        /// the other axis. images is enumerated several times, so it must yield the same items each
        /// time; an empty sequence makes Max throw.
        /// </summary>
        public static Bitmap CombineImages(IEnumerable<Image> images, int spacing, FlowDirection flowDirection = FlowDirection.LeftToRight)
        {
            if (images == null)
            {
                throw new ArgumentNullException(nameof(images));
            }

            int width = 0;
            int height = 0;
            switch (flowDirection)
            {
                // Example: widths 10, 20 and 30, heights 5, 8 and 6, spacing 4. The width is (14 +
                // 24 + 34) - 4 = 68 and the height is 8.
                case FlowDirection.LeftToRight:
                case FlowDirection.RightToLeft:
                    //find the size of the borders
                    width = images.Sum(image => image.Width + spacing) - spacing;
                    height = images.Max(image => image.Height);
                    break;
                case FlowDirection.TopDown:
                case FlowDirection.BottomUp:
                    //find the size of the borders
                    width = images.Max(image => image.Width);
                    height = images.Sum(image => image.Height + spacing) - spacing;
                    break;
            }

            switch (flowDirection)
            {
                case FlowDirection.RightToLeft:
                case FlowDirection.BottomUp:
                    // Placement always advances from offset 0, so reversing the order puts the
                    // first image at the right or at the bottom.
                    images = images.Reverse();
                    break;
            }

            Bitmap bitmap = new Bitmap(width, height);
            if (images == null)
            {
                throw new InvalidOperationException("images was accidentally set to null");
            }

            using (Graphics g = Graphics.FromImage(bitmap))
            {
                int offset = 0;
                foreach (Image image in images)
                {
                    switch (flowDirection)
                    {
                        case FlowDirection.LeftToRight:
                        case FlowDirection.RightToLeft:
                            // Vertical centering uses integer division: in a height of 8, an image
                            // 5 high starts at y = 1.
                            g.DrawImage(image, offset, (height - image.Height) / 2, image.Width, image.Height);
                            offset += (image.Width + spacing);
                            break;
                        case FlowDirection.TopDown:
                        case FlowDirection.BottomUp:
                            g.DrawImage(image, (width - image.Width) / 2, offset, image.Width, image.Height);
                            offset += (image.Height + spacing);
                            break;
                    }
                }
            }

            return bitmap;
        }

        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        public static Image ToImage(this Icon icon, Size prefferedSize)
        {
            // The Icon(Icon, Size) copy selects the icon image nearest the requested size. The
            // copy is disposed once ToBitmap has produced its new Bitmap.
            using var cpy = new Icon(icon, prefferedSize);
            return cpy.ToBitmap();
        }

        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        public static Bitmap ToBitmap(this Icon icon, Size prefferedSize)
        {
            using var cpy = new Icon(icon, prefferedSize);
            return cpy.ToBitmap();
        }

        /// <summary>
        /// Keyed by Bitmap reference. Entries are never removed, so each key and its icon stay
        /// alive for the life of the process. The transparent color is not part of the key, so the
        /// first conversion of a bitmap decides the icon for every later call.
        /// </summary>
        private static readonly Dictionary<Bitmap, Icon> convertedIcons = [];

        /// <summary>
        /// Color.Transparent means no color is made transparent.
        /// </summary>
        [SuppressMessage("Interoperability", "CA1416:Validate platform compatibility", Justification = "<Pending>")]
        public static Icon GetIcon(this Bitmap bmp)
        {
            return GetIcon(bmp, Color.Transparent);
        }

        /// <summary>
        /// Converts through a native icon handle: clone the bitmap, optionally make a color
        /// transparent, create the handle, build a new Icon from it and cache it. Any exception
        /// yields null, and nothing is cached.
        /// </summary>
        [SuppressMessage("Interoperability", "SYSLIB0010:Obsolete", Justification = "Required files are present")]
        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        public static Icon GetIcon(this Bitmap bmp, Color transparentColor)
        {
            if (bmp == null)
            {
                return null;
            }
            if (convertedIcons.TryGetValue(bmp, out Icon result))
            {
                return result;
            }

            IntPtr hicon = IntPtr.Zero;
            try
            {
                using Bitmap bmpCpy = bmp.Clone() as Bitmap;
                if (bmpCpy == null)
                {
                    return null;
                }
                if (transparentColor != Color.Transparent)
                {
                    bmpCpy.MakeTransparent(transparentColor);
                }

                // GetHicon creates a native handle that Icon.FromHandle does not own. The result
                // is built as a separate Icon so that finally can destroy the handle.
                hicon = bmpCpy.GetHicon();
                using var iconCtrl = Icon.FromHandle(hicon);
                result = new Icon(iconCtrl, iconCtrl.Size);
                convertedIcons.Add(bmp, result);

                return result;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // Runs on every exit, including the catch; hicon stays zero when no handle was
                // created.
                if (hicon != IntPtr.Zero)
                {
                    NativeMethods.DestroyIcon(hicon);
                }
            }
        }

        /// <summary>
        /// user32 DestroyIcon frees the handles created by GetHicon.
        /// </summary>
        private static class NativeMethods
        {
            [DllImport("user32.dll", EntryPoint = "DestroyIcon")]
            [SuppressMessage("Interoperability", "SYSLIB1054:Use 'LibraryImportAttribute' instead of 'DllImportAttribute' to generate P/Invoke marshalling code at compile time", Justification = "Convert to source generator once Framework targeting")]
            public static extern bool DestroyIcon(IntPtr handle);
        }

        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        public static void SetIcon(this Form form, Bitmap bmp)
        {
            SetIcon(form, bmp, Color.Transparent);
        }

        /// <summary>
        /// A null bitmap or a failed conversion sets SystemIcons.Error. The icon assigned is the
        /// cached one that all callers share.
        /// </summary>
        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        public static void SetIcon(this Form form, Bitmap bmp, Color transparentColor)
        {
            if (form == null)
            {
                throw new ArgumentNullException(nameof(form));
            }

            form.Icon = bmp.GetIcon(transparentColor) ?? SystemIcons.Error;
        }
    }
}
