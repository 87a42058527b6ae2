/*
 * Fills a TextBlock through an attached string property whose default is empty. On each change the
 * block's inlines are cleared and rebuilt. Text starting with an RTF header is parsed by a
 * temporary RichTextBox, and each paragraph's inlines are copied across, followed by a newline
 * run. Any other text is assigned as plain Text. Changes on elements that are not TextBlocks are
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Behaviour to display the FormattedText property of the control.
    /// </summary>
    public static class FormattedTextBehaviour
    {
        /// <summary>
        /// Identifies the attached <see cref="FormattedTextProperty"/>.
        /// </summary>
        public static readonly DependencyProperty FormattedTextProperty = DependencyProperty.RegisterAttached(
            "FormattedText", typeof(string), typeof(FormattedTextBehaviour), new FrameworkPropertyMetadata(
                "", FormattedTextChanged));

        /// <summary>
        /// Sets the target of the FormattedText binding.
        /// </summary>
        /// <param name="dependencyObject">The dependency object under test.</param>
        /// <param name="formattedText">The string to bind to.</param>
        public static void SetFormattedText(DependencyObject dependencyObject, string formattedText)
        {
            dependencyObject.SetValue(FormattedTextProperty, formattedText);
        }

        /// <summary>
        /// Returns the bound string.
        /// </summary>
        /// <param name="dependencyObject">The dependency object under test.</param>
        /// <returns>The bound string.</returns>
        public static string GetFormattedText(DependencyObject dependencyObject)
        {
            return (string)dependencyObject.GetValue(FormattedTextProperty);
        }

        /// <summary>
        /// Change callback from the property metadata; it runs for values set through
        /// SetFormattedText, bindings or styles alike.
        /// </summary>
        private static void FormattedTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBlock = d as TextBlock;

            if (textBlock == null)
            {
                return;
            }

            // Clearing first means earlier content never remains next to the new value.
            textBlock.Inlines.Clear();

            // Only text beginning with "{\rtf" is parsed; for example "Hello" takes the plain-text
            // branch.
            if (e.NewValue.ToString().StartsWith(@"{\rtf"))
            {
                using (MemoryStream stream = new MemoryStream(Encoding.Default.GetBytes(e.NewValue.ToString())))
                {
                    RichTextBox rtb = new RichTextBox();
                    // Loading into the selection of a new, empty box fills its document with the
                    // parsed blocks.
                    rtb.Selection.Load(stream, DataFormats.Rtf);

                    // The blocks and inlines are copied into lists, so the loops do not walk the
                    // live document collections while inlines are added to the TextBlock.
                    var paragraphs = new List<Block>(rtb.Document.Blocks);
                    foreach (var block in paragraphs)
                    {
                        // Blocks that are not paragraphs, such as tables or lists, are skipped.
                        var paragraph = block as Paragraph;
                        if (paragraph != null)
                        {
                            List<Inline> inlines = new List<Inline>(paragraph.Inlines);
                            foreach (Inline inline in inlines)
                            {
                                textBlock.Inlines.Add(inline);
                            }

                            // This run keeps paragraphs on separate lines, so the result also ends
                            // with one newline.
                            textBlock.Inlines.Add(new Run("\n"));
                        }
                    }
                }
            }
            else
            {
                textBlock.Text = e.NewValue.ToString();
            }
        }
    }
}
