using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Utilities.IO
{
    public static class StreamUtils
    {
        /// <summary>
        /// Copy from one stream to another.
        /// This method is inspired by Stream.CopyTo in .NET 4.x.
        /// Usage e.g. StreamUtils.CopyTo(memoryStream, consoleOutStream).
        /// </summary>
        /// <param name="input">input stream</param>
        /// <param name="output">output stream</param>
        /// <param name="resetInputPos">saves the current input stream position and resets it to this position after copying</param>
        /// <param name="resetOutputPos">saves the current output stream position and resets it to this position after copying</param>
        public static void CopyTo(this Stream input, Stream output, bool resetInputPos = false, bool resetOutputPos = false)
        {
            // Both positions are read before copying, so the streams must support Position even
            // when no reset is asked for.
            if (input == null) throw new ArgumentNullException(nameof(input));
            if (output == null) throw new ArgumentNullException(nameof(output));

            var inputPos = input.Position;
            var outputPos = output.Position;

            // Copies in 16 KB chunks from the current input position until Read returns 0; the
            // output is written at its current position.
            var buffer = new byte[16 * 1024];
            int bytesRead;
            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }

            // Resetting uses Seek, so a non-seekable stream fails here only after all the data has
            // already been copied.
            if (resetInputPos)
                input.Seek(inputPos, SeekOrigin.Begin);
            if (resetOutputPos)
                output.Seek(outputPos, SeekOrigin.Begin);
        }

        /// <summary>
        /// Writes bytes to the output stream
        /// </summary>
        /// <param name="output">output stream</param>
        /// <param name="input">the data to write</param>
        public static Stream WriteAllBytes(this Stream output, byte[] input)
        {
            // Returns the same stream so calls can be chained.
            if (input == null) throw new ArgumentNullException(nameof(input));
            if (output == null) throw new ArgumentNullException(nameof(output));

            output.Write(input, 0, input.Length);

            return output;
        }

        /// <summary>
        /// Read all bytes from the stream.
        /// </summary>
        /// <param name="input">the input stream</param>
        public static IEnumerable<byte> ReadAllBytes(this Stream input)
        {
            // Iterator method: the null check and all reading are deferred until enumeration
            // starts, and every enumeration reads onward from the current position.
            if (input == null) throw new ArgumentNullException(nameof(input));

            var buffer = new byte[1024];
            int readBytes;
            do
            {
                // The loop ends after the first Read that returns 0 bytes.
                readBytes = input.Read(buffer, 0, buffer.Length);
                for (int i = 0; i < readBytes; i++)
                    yield return buffer[i];
            } while (readBytes > 0);
        }

        /// <summary>
        /// Writes lines to a stream using the specified encoding.
        /// </summary>
        /// <param name="stream">output stream to be used</param>
        /// <param name="lines">the lines to write out</param>
        /// <param name="encoding">the encoding to use</param>
        public static Stream WriteAllLines(this Stream stream, IEnumerable<string> lines, Encoding encoding = null)
        {
            // The default is Encoding.UTF8, whose GetBytes emits no byte order mark.
            if (encoding == null)
                encoding = Encoding.UTF8;

            // Lines are joined with Environment.NewLine, so no line break follows the last line;
            // an empty sequence writes nothing.
            byte[] data = encoding.GetBytes(string.Join(Environment.NewLine, lines));

            stream.Write(data, 0, data.Length);

            return stream;
        }

        /// <summary>
        /// Writes lines to a MemoryStream using the specified encoding and rewinds it to the beginning.
        /// </summary>
        /// <param name="lines">lines to write to stream</param>
        /// <param name="encoding">the encoding to use</param>
        public static MemoryStream WriteAllLinesToMemoryStream(IEnumerable<string> lines, Encoding encoding = null)
        {
            if (encoding == null)
                encoding = Encoding.UTF8;

            var ms = new MemoryStream();

            WriteAllLines(ms, lines, encoding);
            // Rewound so the caller can read the written lines at once.
            ms.Seek(0, SeekOrigin.Begin);

            return ms;
        }

        /// <summary>
        /// Reads all lines out of the stream, making them available for enumeration using a line enumerator
        /// </summary>
        /// <param name="stream">the stream to read from</param>
        /// <param name="encoding">the file's encoding of the file to read from</param>
        public static IEnumerable<string> ReadAllLines(this Stream stream, Encoding encoding)
        {
            // The StreamReader is never disposed, so the caller keeps ownership of the stream.
            return ReadAllLines(new StreamReader(stream, encoding));
        }

        /// <summary>
        /// Read all lines. Enumerate over lines by using a for-each.
        /// </summary>
        /// <param name="reader">the reader to read from</param>
        public static IEnumerable<string> ReadAllLines(this TextReader reader)
        {
            // All lines are read eagerly into a list, unlike ReadAllBytes, so the reader may be
            // closed once this returns.
            string line;
            List<string> lines = new List<string>();
            while ((line = reader.ReadLine()) != null)
            {
                lines.Add(line);
            }

            return lines;
        }
    }
}
