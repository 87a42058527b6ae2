using System;
using System.Windows.Markup;
using System.Windows.Media;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Gets the URI of a system font.
    /// </summary>
    [MarkupExtensionReturnType(typeof(Uri))]
    public class SystemFontUriExtension : MarkupExtension
    {
        /// <summary>
        /// Gets or sets the font name.
        /// </summary>
        public string FontName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemFontUriExtension"/> class.
        /// </summary>
        /// <param name="fontName">The font name.</param>
        public SystemFontUriExtension(string fontName)
        {
            this.FontName = fontName;
        }

        /// <summary>
        /// When implemented in a derived class, returns an object that is set as the value of the target property for
        /// this markup extension.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <returns>
        /// The object value to set on the property where the extension is applied.
        /// </returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (this.FontName == null)
            {
                throw new ArgumentException("FontName must be set to the name of the font.");
            }

            // The font is resolved through the system font families by name, and a font that has
            // no glyph data gives a null glyph typeface.
            Typeface typeface = new Typeface(FontName);

            GlyphTypeface glyphTypeface = null;
            typeface.TryGetGlyphTypeface(out glyphTypeface);
            if (glyphTypeface == null)
            {
                throw new ArgumentException("FontName not found on system.");
            }

            // This is the physical file URI of the font on this machine, so it can differ from one
            // computer to another.
            return glyphTypeface.FontUri;
        }
    }
}
