using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace DevexpressGenericDialogs.Helper
{
    public static class Extensions
    {
        /// <summary>
        /// Null or empty input is returned unchanged. "..." is appended after the cut, so a
        /// truncated result is maxLength + 3 characters long. A negative maxLength makes Substring
        /// throw.
        /// </summary>
        public static string Truncate(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            if (value.Length > maxLength)
                return value.Substring(0, maxLength) + "...";
            return value;
        }

        /// <summary>
        /// Wordwraps the given text to fit within the specified width.
        /// </summary>
        /// <param name="message">The text to wrap with "\n" characters.</param>
        /// <param name="width">Maximum line width.</param>
        public static string WordWrap(this string message, int width)
        {
            // A width below 1 returns the message untouched, null included, before message.Length
            // is read.
            if (width < 1)
                return message;

            int pos;
            int next;
            var sb = new System.Text.StringBuilder();

            // Parse each line of text 
            for (pos = 0; pos < message.Length; pos = next)
            {

                // Find end of line 
                var eol = message.IndexOf(Environment.NewLine, pos, StringComparison.Ordinal);

                // The last line has no line break, so next is set to message.Length and the outer
                // loop ends after it.
                if (eol == -1) // No end of line
                    next = eol = message.Length;
                else // Yes end of line
                    next = (eol + Environment.NewLine.Length);


                // When eol equals pos the line is blank and only a line break is written for it.
                if (eol > pos)
                {
                    do
                    {

                        var len = eol - pos;
                        // Example with width 10: "hello wonderful world" becomes "hello",
                        // "wonderful" and "world", because each break falls before the last
                        // whitespace inside the limit.
                        if (len > width) // Line is too long
                            len = BreakLine(message, pos, width);

                        sb.Append(message, pos, len);
                        // Every emitted line ends with Environment.NewLine, so non-empty input
                        // always gets a trailing line break.
                        sb.Append(Environment.NewLine);

                        // Trim whitespace following break
                        pos += len;
                        // Whitespace at the break is dropped so a continuation line does not begin
                        // with a space.
                        while (pos < eol && char.IsWhiteSpace(message[pos]))
                            pos++;

                    } while (eol > pos);
                }
                else // Empty line
                    sb.Append(Environment.NewLine);
            }
            return sb.ToString();
        }

        /// <summary>
        ///     Locates position to break the given line so as to avoid
        ///     breaking words.
        /// </summary>
        /// <param name="text">String that contains line of text.</param>
        /// <param name="pos">Index where line of text starts.</param>
        /// <param name="max">Maximum line length.</param>
        /// <returns>The modified line length.</returns>
        private static int BreakLine(string text, int pos, int max)
        {
            // Find last whitespace in line 
            var i = max - 1;
            // Only called when the remaining line is longer than max, so pos + max - 1 stays
            // within the line.
            while (i >= 0 && !char.IsWhiteSpace(text[pos + i]))
                i--;
            // A single word longer than max has no whitespace to break at and is split at max
            // characters.
            if (i < 0)
                return max; // No whitespace found; break at maximum length
            // Find start of whitespace 
            while (i >= 0 && char.IsWhiteSpace(text[pos + i]))
                i--;
            // Return length of text before whitespace
            return i + 1;
        }

        /// <summary>
        ///     Uses binary serialization for deep clone
        /// </summary>
        public static T DeepClone<T>(this T input)
        {
            // The runtime type of input, and everything it references, must be serializable or
            // Serialize throws.
            using (var memoryStream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(memoryStream, input);
                // The stream is rewound so Deserialize reads from the start of what was just
                // written.
                memoryStream.Position = 0;
                return (T) formatter.Deserialize(memoryStream);
            }
        }

        /// <summary>
        /// Each line gets the tag in front of it and the lines stay apart, joined by "\n", so "a\nb"
        /// becomes "&lt;TextColourRed&gt;a\n&lt;TextColourRed&gt;b". An empty string gives "".
        /// </summary>
        public static string SetTextcolorRed(this string log)
        {
            string formatedMessage = "";
            using (var reader = new StringReader(log)) {
                string line;
                while ((line = reader.ReadLine()) != null) {
                    formatedMessage = formatedMessage + (formatedMessage == "" ? "" : "\n") + "<TextColourRed>" + line;
                }
            }
            return formatedMessage;
        }

        public static string SetTextcolorGreen(this string log)
        {
            string formatedMessage = "";
            using (var reader = new StringReader(log))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    formatedMessage = formatedMessage + (formatedMessage == "" ? "" : "\n") + "<TextColourGreen>" + line;
                }
            }
            return formatedMessage;
        }

        public static string SetTextcolorGray(this string log)
        {
            string formatedMessage = "";
            using (var reader = new StringReader(log))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    formatedMessage = formatedMessage + (formatedMessage == "" ? "" : "\n") + "<TextColourGray>" + line;
                }
            }
            return formatedMessage;
        }
    }
}
