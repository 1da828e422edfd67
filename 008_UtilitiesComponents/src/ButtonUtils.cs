/*
 * Extension helpers assign images, text and click handlers to WinForms buttons and tool strip
 * items, test bitmaps for transparent pixels, and map radio buttons and check boxes to and from
 * values. The Bitmap overloads of SetImage call HasTransparency first. A bitmap that already has
 * non-opaque pixels is passed on unchanged. Any other bitmap has its top-left pixel passed to the
 * Image overloads as the colour to treat as transparent. HasTransparency uses GetPalleteIndex for
 * indexed formats and reads locked pixel bytes for 32-bit ARGB. RadioButtonGroup wraps a
 * value-to-button dictionary as one control with a Value property and change notification, and
 * delegates to the static get and set helpers below it.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using Utilities.Optional;

namespace Utilities.Components
{
    public static class ButtonUtils
    {
        /// <summary>
        /// Only the debug message in the ButtonBase SetImage overload writes to this logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Zuweisung einer Grafik an einen ToolStripButton / einen ToolStripMenuItem / etc.
        /// </summary>
        public static void SetImage(this ToolStripItem item, Image img, Color transparentColor)
        {
            if (item == null) { throw new ArgumentNullException("item"); }
            // A null image returns early, so the item keeps whatever image it already had.
            if (img == null) { return; }
            item.Image = img;
            // Color.Transparent is the "no transparent colour" value. Color equality also compares
            // whether a colour is named, so only the named Color.Transparent skips this. When it
            // is skipped, ImageTransparentColor keeps its previous value.
            if (transparentColor != Color.Transparent)
            {
                item.ImageTransparentColor = transparentColor;
            }
        }

        /// <summary>
        /// Zuweisung einer Grafik an einen ToolStripButton / einen ToolStripMenuItem / etc.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void SetImage(this ToolStripItem item, Bitmap bmp)
        {
            if (item == null) { throw new ArgumentNullException("item"); }
            if (bmp == null) { return; }

            // A bitmap without transparent pixels gets its top-left pixel as the transparent
            // colour. For example, a white corner pixel makes every white pixel in the image
            // render as transparent.
            if (bmp.HasTransparency())
            {
                item.SetImage(bmp, Color.Transparent);
            }
            else
            {
                item.SetImage(bmp, bmp.GetPixel(0, 0));
            }
        }

        /// <summary>
        /// Zuweisung einer Grafik an einen Button
        /// </summary>
        public static void SetImage(this ButtonBase button, Image img, Color transparentColor, ContentAlignment? align)
        {
            if (button == null) { throw new ArgumentNullException("button"); }
            if (img == null) { return; }

            if (transparentColor != Color.Transparent)
            {
                if (log.IsDebugEnabled) { log.DebugFormat("setting Transparent Color für Button {0} to {1}", button.Name, transparentColor); }
                // The transparency is applied to a new Bitmap copy, so the caller's image is left
                // unaltered and the button receives the copy.
                var bmp = new Bitmap(img);
                bmp.MakeTransparent(transparentColor);
                img = bmp;
            }
            // A null alignment leaves the button's current ImageAlign in place.
            if (align != null)
            {
                button.ImageAlign = (ContentAlignment)align;
            }
            button.Image = img;
        }

        /// <summary>
        /// Zuweisung einer Grafik an einen Button
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void SetImage(this ButtonBase button, Bitmap bmp, ContentAlignment? align)
        {
            if (button == null) { throw new ArgumentNullException("button"); }
            if (bmp == null) { return; }
            // This follows the same rule as the ToolStripItem overload: existing transparency is
            // kept, otherwise the top-left pixel colour is made transparent on a copy.
            if (bmp.HasTransparency())
            {
                button.SetImage(bmp, Color.Transparent, align);
            }
            else
            {
                button.SetImage(bmp, bmp.GetPixel(0, 0), align);
            }
        }

        /// <summary>
        /// Zuweisung einer Grafik an einen Button
        /// </summary>
        public static void SetImage(this ButtonBase button, Image img, Color transparentColor)
        {
            if (button == null) { throw new ArgumentNullException("button"); }
            // Passing a null alignment means this overload never changes ImageAlign.
            button.SetImage(img, transparentColor, null);
        }

        /// <summary>
        /// Zuweisung einer Grafik an einen Button
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void SetImage(this ButtonBase button, Bitmap bmp)
        {
            if (button == null) { throw new ArgumentNullException("button"); }
            if (bmp == null) { return; }

            if (bmp.HasTransparency())
            {
                button.SetImage(bmp, Color.Transparent, null);
            }
            else
            {
                button.SetImage(bmp, bmp.GetPixel(0, 0), null);
            }
        }

        /// <summary>
        /// Zuweisung einer Grafik und eines Textes an einen Button
        /// </summary>
        public static void SetTextAndImage(this ButtonBase button, string text, Image img, Color transparentColor, ContentAlignment? align)
        {
            if (button == null) { throw new ArgumentNullException("button"); }
            // A null text or null image leaves that property of the button unchanged, so callers
            // can update just one of them.
            if (text != null)
            {
                button.Text = text;
            }
            if (img != null)
            {
                button.SetImage(img, transparentColor, align);
            }
        }

        /// <summary>
        /// Zuweisung einer Grafik und eines Textes an einen Button
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void SetTextAndImage(this ButtonBase button, string text, Bitmap bmp, ContentAlignment? align)
        {
            if (button == null) { throw new ArgumentNullException("button"); }
            if (text != null)
            {
                button.Text = text;
            }
            if (bmp != null)
            {
                button.SetImage(bmp, align);
            }
        }

        /// <summary>
        /// Zuweisung einer Grafik, eines Textes und eines Event-Handlers an einen Button
        /// </summary>
        public static void SetTextAndImage(this ButtonBase button, string text, Image img, Color transparentColor, EventHandler handler = null)
        {
            if (button == null) { throw new ArgumentNullException("button"); }
            if (text != null)
            {
                button.Text = text;
            }
            if (img != null)
            {
                button.SetImage(img, transparentColor);
            }
            if (handler != null)
            {
                // Each call adds the handler again, so calling this twice with the same handler
                // makes Click run it twice.
                button.Click += handler;
            }
        }

        /// <summary>
        /// Zuweisung einer Grafik, eines Textes, eines Event-Handlers und eines Tooltips an einen Button
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void SetTextAndImage(this ButtonBase button, string text, Bitmap bmp, EventHandler handler, ToolTip toolTip, string toolTipText)
        {
            // The button null check happens in the called overload. toolTip itself must be
            // non-null, because it is dereferenced directly.
            button.SetTextAndImage(text, bmp, handler);
            toolTip.SetToolTip(button, toolTipText);
        }
        /// <summary>
        /// Zuweisung einer Grafik, eines Textes und eines Event-Handlers an einen Button
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void SetTextAndImage(this ButtonBase button, string text, Bitmap bmp, EventHandler handler = null)
        {
            if (button == null) { throw new ArgumentNullException("button"); }
            if (text != null)
            {
                button.Text = text;
            }
            if (bmp != null)
            {
                button.SetImage(bmp);
            }
            if (handler != null)
            {
                button.Click += handler;
            }
        }

        /// <summary>
        /// Prüfen, ob ein Bitmap-Objekt Pixel enthält, die als "transparent" gesetzt sind und von uns wie "transparent"
        /// behandelt werden.
        ///
        /// Für Pal8 und Pal4 Bitmaps wird dazu der als "transparent" markierte Index im Pallete gesucht.
        /// </summary>
        /// <param name="bmp">Das angegebenem Bitmap-Objekt</param>
        /// <returns>true, wenn mindestens ein Pixel transparent ist, sonst false</returns>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static bool HasTransparency(this Bitmap bmp)
        {
            if (bmp == null) { throw new ArgumentNullException("bmp"); }

            // If the image flags do not report an alpha channel, the method returns false at once
            // without reading any pixels.
            if ((bmp.Flags & (int)ImageFlags.HasAlpha) == 0)
            {
                return false;
            }

            if (bmp.PixelFormat == PixelFormat.Format8bppIndexed || bmp.PixelFormat == PixelFormat.Format4bppIndexed)
            {
                // Only one palette index is searched: the first entry whose alpha is below 255.
                // Pixels that use a later non-opaque entry are not detected.
                var transpMask = bmp.GetPalleteIndex(Color.Transparent);

                if (transpMask == -1)
                {
                    // no index that is marked as "transparent"
                    return false;
                }

                // This is 8 or 4 here, because the surrounding branch admits only the two indexed
                // formats.
                var bpp = Image.GetPixelFormatSize(bmp.PixelFormat);

                // The whole bitmap is locked read-only and Height * Stride bytes are copied into a
                // managed array. The bitmap is then unlocked straight away, so the scan below
                // works only on the copy. Stride includes any padding bytes at the end of each
                // row.
                var bmpdata = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
                int stride = bmpdata.Stride;
                var data = new byte[bmp.Height * stride];
                Marshal.Copy(bmpdata.Scan0, data, 0, data.Length);
                bmp.UnlockBits(bmpdata);

                if (bpp == 8)
                {
                    // using pal8, each byte is a pallete index
                    int maxx = bmp.Width - 1;

                    for (int i = 0; i < data.Length; i++)
                    {
                        // i % stride gives the byte's column within its row. Columns past Width -
                        // 1 are row padding; for example, with width 10 and stride 12, columns 10
                        // and 11 are skipped.
                        if (i % stride > maxx)
                        {
                            // gone past the end of pallete index row
                            continue;
                        }

                        if (data[i] == transpMask)
                        {
                            return true;
                        }
                    }
                }
                else if (bpp == 4)
                {
                    // using Pal4, each byte is two pallete indexes
                    // (actually only 4 bits are required to store the pallete index, but .net
                    // hasn't got a 4 bit data type)
                    int maxx = bmp.Width / 2; // 2 pixels per byte
                    // maxx ends as the last byte column that holds pixel data. With width 5 it
                    // stays 5 / 2 = 2, so bytes 0 to 2 are used. With width 4 it is 2 decremented
                    // to 1, so bytes 0 and 1 are used.
                    bool hasoddWidth = bmp.Width % 2 != 0;
                    if (!hasoddWidth)
                    {
                        // width is odd, so the last byte for left aligned pixels only contains
                        // a pallete index in the 4 most significant bits...
                        // if width is even then the last byte contains two pallete indexes
                        maxx--;
                    }
                    for (int i = 0; i < data.Length; i++)
                    {
                        int x = i % stride;
                        if (x > maxx)
                        {
                            // gone past the end of pallete index row
                            continue;
                        }
                        var b = data[i];
                        // The low nibble of every byte up to maxx is compared with the transparent
                        // index.
                        if ((b & 0xF) == transpMask)
                        {
                            return true;
                        }
                        // The high nibble is also compared, except in the last byte of a row when
                        // the width is odd. With width 5, only the low nibble is tested at x = 2.
                        if (!hasoddWidth || (x != maxx))
                        {
                            // right aligned byte contains a pallete index...
                            if (((b & 0xF0) >> 4) == transpMask)
                            {
                                return true;
                            }
                        }
                    }
                }
                // This is reached when no scanned index matched the transparent palette entry.
                return false;
            }
            else if (bmp.PixelFormat == PixelFormat.Format32bppArgb || bmp.PixelFormat == PixelFormat.Format32bppPArgb)
            {
                // 8 bits per channel, we know that the fourth channel is alpha
                var bmpdata = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
                var data = new byte[bmp.Height * bmpdata.Stride];
                Marshal.Copy(bmpdata.Scan0, data, 0, data.Length);
                bmp.UnlockBits(bmpdata);

                // Every fourth byte starting at index 3 is the alpha byte of a 32-bit pixel, which
                // is stored in memory as blue, green, red, alpha. Any value other than 255 counts,
                // so partly transparent pixels also return true.
                for (int i = 3; i < data.Length; i += 4)
                {
                    if (data[i] != 255)
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                // unknown pixel format, use slow checking

                for (int x = 0; x < bmp.Width; x++)
                {
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        // This fallback reads pixels one at a time with GetPixel, column by
                        // column. It stops at the first pixel whose alpha is below 255.
                        if (bmp.GetPixel(x, y).A != 255)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Herausfinden, welcher Index im Pallete eines Bitmap-Objektes der angegebenen Farbe entspricht.
        /// Bei Color.Transparent wird der erste Index geliefert, der nicht vollständig deckend ist.
        /// </summary>
        /// <param name="bmp">Das angegebenem Bitmap-Objekt</param>
        /// <param name="color">Die gesuchte Farbe</param>
        /// <returns>Index im Pallete des bitmap objektes, der der Farbe entspricht.
        /// Wenn es keinen solchen Index gibt, so wird -1 zurückgegeben</returns>
        public static int GetPalleteIndex(this Image bmp, Color color)
        {
            if (bmp == null) { throw new ArgumentNullException("bmp"); }

            var pal = bmp.Palette;
            // Color.Transparent switches the search from an exact colour match to "first entry
            // that is not fully opaque". Because of Color equality, only the named
            // Color.Transparent triggers this switch.
            bool transparency = color == Color.Transparent;
            for (int i = 0; i < pal.Entries.Length; i++)
            {
                var entry = pal.Entries[i];
                if (transparency)
                {
                    if (entry.A != 255)
                    {
                        return i;
                    }
                }
                else if (entry == color)
                {
                    return i;
                }
            }

            // -1 is returned when no entry matches, which includes a palette that has no entries
            // at all.
            return -1;
        }

        /// <summary>
        /// Disabling also unchecks the box. Enabling leaves Checked unchanged, so a box that was
        /// unchecked by disabling stays unchecked after it is re-enabled.
        /// </summary>
        public static void SetEnabledAndChecked(this CheckBox checkBox, bool enabled)
        {
            checkBox.Enabled = enabled;
            if (!enabled)
            {
                checkBox.Checked = false;
            }
        }

        /// <summary>
        /// Disabling unchecks this button and, if a fallback button is given, checks the fallback
        /// so the group still has a selection.
        /// </summary>
        public static void SetEnabledAndChecked(this RadioButton radioButton, bool enabled, RadioButton? radioButtonToSelectIfDisabled = null)
        {
            radioButton.Enabled = enabled;
            if (!enabled)
            {
                radioButton.Checked = false;
                if (radioButtonToSelectIfDisabled != null)
                {
                    radioButtonToSelectIfDisabled.Checked = true;
                }
            }
        }

        /// <summary>
        /// A control whose bounds are kept equal to the rectangle spanning all its radio buttons.
        /// It exposes the checked button's key as Value and raises PropertyChanged when that value
        /// changes.
        /// </summary>
        public class RadioButtonGroup<TValue> : Control, INotifyPropertyChanged, IHasParentControl
        {
            /// <summary>
            /// This flag is true while the Value setter runs. It stops each button's CheckedChanged
            /// from raising PropertyChanged, and the setter raises a single notification itself
            /// afterwards.
            /// </summary>
            protected bool settingValue = false;
            protected readonly IDictionary<TValue, RadioButton> value2button;
            protected readonly TValue defaultValue;
            private bool isDisposed;

            public event PropertyChangedEventHandler? PropertyChanged;

            public Control ParentControl { get; }

            protected virtual void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
            {
                PropertyChanged?.Invoke(sender, e);
            }

            protected static readonly PropertyChangedEventArgs propertyChangedEventArgsValue = new PropertyChangedEventArgs(nameof(Value));

            public virtual TValue Value
            {
                // Returns the key of a checked button, or defaultValue when no button in the
                // dictionary is checked.
                get { return GetRadioButtonsValue(value2button, defaultValue); }
                set
                {
                    settingValue = true;
                    try
                    {
                        // Keys are matched by dictionary lookup. A value that is not a key
                        // unchecks every button, and the getter then returns defaultValue.
                        SetRadioButtonsValue(value2button, value);
                    }
                    finally
                    {
                        settingValue = false;
                        // This runs in finally, so the flag is reset and the notification sent
                        // even if setting a button's Checked throws.
                        OnPropertyChanged(this, propertyChangedEventArgsValue);
                    }
                }
            }

            public RadioButtonGroup(Control parentControl, IDictionary<TValue, RadioButton> value2button, TValue defaultValue)
            {
                ParentControl = parentControl;
                this.value2button = value2button;
                this.defaultValue = defaultValue;
                // The same four handlers are removed from every button in Dispose.
                foreach (var item in value2button)
                {
                    item.Value.CheckedChanged += OnCheckedChanged;
                    item.Value.SizeChanged += OnUpdateRect;
                    item.Value.LocationChanged += OnUpdateRect;
                    item.Value.VisibleChanged += OnUpdateRect;
                }
                // The initial bounds are computed here, because none of the subscribed button
                // events has fired yet.
                OnUpdateRect(this, EventArgs.Empty);
            }

            protected void OnCheckedChanged(object? sender, EventArgs e)
            {
                if (!settingValue)
                {
                    OnPropertyChanged(this, propertyChangedEventArgsValue);
                }
            }

            protected void OnUpdateRect(object? sender, EventArgs e)
            {
                if (value2button.Count == 0)
                {
                    return;
                }
                // The bounds span all buttons, including invisible ones. For example, buttons
                // spanning x 10 to 90 and y 5 to 25, plus y 30 to 50, give Location (10, 5) and
                // Size (80, 45).
                int left = value2button.Min(i => i.Value.Left);
                int right = value2button.Max(i => i.Value.Right);
                int top = value2button.Min(i => i.Value.Top);
                int bottom = value2button.Max(i => i.Value.Bottom);

                Location = new Point(left, top);
                Size = new Size(right - left, bottom - top);
            }

            protected override void Dispose(bool disposing)
            {
                try
                {
                    // This guard makes unsubscribing happen once, and only on an explicit dispose,
                    // not on the finalizer path.
                    if (isDisposed || !disposing) { return; }

                    foreach (var item in value2button)
                    {
                        item.Value.CheckedChanged -= OnCheckedChanged;
                        item.Value.SizeChanged -= OnUpdateRect;
                        item.Value.LocationChanged -= OnUpdateRect;
                        item.Value.VisibleChanged -= OnUpdateRect;
                    }

                    isDisposed = true;
                }
                finally
                {
                    // base.Dispose always runs, even when the unsubscribe loop was skipped or
                    // threw.
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// This variant compares each key with object.Equals instead of using a dictionary lookup.
        /// Its getter and notification behaviour are the same as the base class.
        /// </summary>
        public class RadioButtonGroupEnum<TValue> : RadioButtonGroup<TValue> where TValue : Enum
        {
            public override TValue Value
            {
                get { return GetRadioButtonsValue(value2button, defaultValue); }
                set
                {
                    settingValue = true;
                    try
                    {
                        SetRadioButtonsEnumValue(value2button, value);
                    }
                    finally
                    {
                        settingValue = false;
                        OnPropertyChanged(this, propertyChangedEventArgsValue);
                    }
                }
            }

            public RadioButtonGroupEnum(Control parentControl, IDictionary<TValue, RadioButton> value2button, TValue defaultValue) : base(parentControl, value2button, defaultValue)
            {
            }
        }

        public static TValue GetRadioButtonsValue<TValue>(IDictionary<TValue, RadioButton> values, TValue defaultValue)
        {
            if (values == null) { throw new ArgumentNullException("values"); }
            // The group's Value getter uses this, passing its stored default value.
            return values.FirstOrNone(item => item.Value.Checked)
                .MapAndReduce(item => item.Key, defaultValue);
        }

        /// <summary>
        /// Every button's Checked is set from the equals delegate. The returned button is the last
        /// one that matched, or null when none matched.
        /// </summary>
        public static RadioButton? SetRadioButtonsValue<TValue>(IDictionary<TValue, RadioButton> values, TValue value, Func<TValue, TValue, bool> equals) where TValue : IEquatable<TValue>
        {
            if (values == null) { throw new ArgumentNullException("values"); }
            if (equals == null) { throw new ArgumentNullException("equals"); }
            RadioButton? radioButton = null;
            foreach (var item in values)
            {
                item.Value.Checked = equals(item.Key, value);
                if (item.Value.Checked)
                {
                    radioButton = item.Value;
                }
            }
            return radioButton;
        }

        public static RadioButton? SetRadioButtonsValue<TValue>(IDictionary<TValue, RadioButton> values, TValue value)
        {
            if (values == null) { throw new ArgumentNullException("values"); }
            // A value missing from the dictionary leaves radioButton null. The loop then unchecks
            // all buttons by reference comparison, and null is returned.
            if (!values.TryGetValue(value, out var radioButton))
            {
                radioButton = null;
            }
            foreach (var rb in values)
            {
                rb.Value.Checked = rb.Value == radioButton;
            }
            return radioButton;
        }

        public static RadioButton? SetRadioButtonsEnumValue<TValue>(IDictionary<TValue, RadioButton> values, TValue value) where TValue : Enum
        {
            if (values == null) { throw new ArgumentNullException("values"); }
            RadioButton? radioButton = null;
            foreach (var item in values)
            {
                // object.Equals compares the boxed enum values, so a key is matched when its type
                // and value are equal to the argument.
                item.Value.Checked = object.Equals(item.Key, value);
                if (item.Value.Checked)
                {
                    radioButton = item.Value;
                }
            }
            return radioButton;
        }

        /// <summary>
        /// The keys of checked boxes are folded into startValue in the dictionary's enumeration
        /// order. For example, with keys Read = 1 and Write = 2, both checked, and an OR aggregator
        /// starting from 0, the result is 3.
        /// </summary>
        public static TAggregatedValue GetCheckBoxesValues<TValue, TAggregatedValue>(IDictionary<TValue, CheckBox> values, TAggregatedValue startValue, Func<TAggregatedValue, TValue, TAggregatedValue> aggregate)
        {
            if (values == null) { throw new ArgumentNullException("values"); }
            TAggregatedValue result = startValue;
            foreach (var cb in values)
            {
                if (cb.Value.Checked)
                {
                    result = aggregate(result, cb.Key);
                }
            }
            return result;
        }

        public static void SetCheckBoxesValues<TValue, TAggregatedValue>(IDictionary<TValue, CheckBox> values, TAggregatedValue value, Func<TAggregatedValue, TValue, bool> hasFlag)
        {
            if (values == null) { throw new ArgumentNullException("values"); }
            foreach (var item in values)
            {
                // Each box is set from the predicate, so boxes for keys not contained in value are
                // unchecked.
                item.Value.Checked = hasFlag(value, item.Key);
            }
        }

        public static T GetCheckBoxesValues<T>(IDictionary<T, CheckBox> values) where T : struct, Enum, IConvertible
        {
            if (values == null) { throw new ArgumentNullException("values"); }
            // A long can hold any enum's underlying value. If keys A = 1 and B = 4 are checked,
            // the result is 5; if no box is checked, it is the enum value 0.
            long result = 0;
            foreach (var cb in values)
            {
                if (cb.Value.Checked)
                {
                    result = result | cb.Key.ToInt64(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            // Enum.ToObject builds the enum value from the combined bits.
            return (T)Enum.ToObject(typeof(T), result);
        }
    }
}
