using System;
using System.Collections.Generic;
using System.IO;
using PdfSharpCore.Fonts;

namespace Utilities.MigraDoc
{
    /// <summary>
    /// Font resolver for rendering and measuring documents on systems without the font families the
    /// documents name (Trebuchet MS, Arial Unicode MS): those are drawn with DejaVu Sans Condensed, in its bold
    /// and italic faces, which also has the ballot-box glyphs. Other families go to the system
    /// fonts. Install it once at start, before any document is measured or rendered.
    /// </summary>
    public class SubstituteFontResolver : IFontResolver
    {
        private const string FontDirectory = "/usr/share/fonts/truetype/dejavu";

        private static readonly string[] substitutedFamilies = { "Trebuchet MS", "Arial Unicode MS" };

        private readonly IFontResolver systemFonts = new PdfSharpCore.Utils.FontResolver();

        private readonly Dictionary<string, byte[]> faces = new Dictionary<string, byte[]>();

        public string DefaultFontName => systemFonts.DefaultFontName;

        public static void Install()
        {
            if (!(GlobalFontSettings.FontResolver is SubstituteFontResolver))
            {
                GlobalFontSettings.FontResolver = new SubstituteFontResolver();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            if (Array.Exists(substitutedFamilies, f => string.Equals(f, familyName, StringComparison.OrdinalIgnoreCase)))
            {
                string face = "DejaVuSansCondensed" + (isBold && isItalic ? "-BoldOblique" : isBold ? "-Bold" : isItalic ? "-Oblique" : string.Empty);
                return new FontResolverInfo(face);
            }
            return systemFonts.ResolveTypeface(familyName, isBold, isItalic);
        }

        public byte[] GetFont(string faceName)
        {
            if (faceName.StartsWith("DejaVuSans", StringComparison.Ordinal) && !faceName.Contains("."))
            {
                lock (faces)
                {
                    if (!faces.TryGetValue(faceName, out byte[] data))
                    {
                        data = File.ReadAllBytes(Path.Combine(FontDirectory, faceName + ".ttf"));
                        faces[faceName] = data;
                    }
                    return data;
                }
            }
            return systemFonts.GetFont(faceName);
        }
    }
}
