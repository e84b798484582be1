/*
 * Collects output as a list of byte chunks, with a MIME type, an output name and a display flag
 * alongside. Text added through Add(string) is stored as UTF-8 bytes, and the chunks are joined
 * only when read, through GetAsBytes or GetAsString, with a separator between each pair.
 */
using System.Collections.Generic;
using System.Text;

namespace WELLAVIO.Utils
{
    public class OutputContainer
    {
        /// <summary>
        /// Chunks in insertion order; arrays are stored as given, not copied.
        /// </summary>
        private List<byte[]> m_Contents;

        public OutputContainer()
        {
            m_Contents = new List<byte[]>();
        }

        /// <summary>
        /// Shares the other container's chunk arrays rather than copying their bytes, and copies
        /// MimeType only; OutputName and CanBeDisplayed keep their own values.
        /// </summary>
        public void CopyFrom(OutputContainer other)
        {
            m_Contents.Clear();
            m_Contents.AddRange(other.m_Contents);
            MimeType = other.MimeType;
        }

        public byte[] GetAsBytes()
        {
            return GetAsBytes("<br/>");
        }

        public byte[] GetAsBytes(string separator)
        {
            List<byte> result = new List<byte>();

            foreach (byte[] content in m_Contents)
            {
                // A separator goes in only once something has been written, so none leads the
                // result, and an empty first chunk gets none after it. For chunks "a" and "b" with
                // the default separator the bytes are a<br/>b.
                if (result.Count > 0)
                {
                    // The separator is encoded as ASCII, so any non-ASCII character in it becomes
                    // '?'.
                    result.AddRange(Encoding.ASCII.GetBytes(separator));
                }

                result.AddRange(content);
            }

            return result.ToArray();
        }

        public string GetAsString()
        {
            return GetAsString("\n\n");
        }

        public string GetAsString(string separator)
        {
            // Decoded as UTF-8, the encoding that Add(string) stores.
            return Encoding.UTF8.GetString(GetAsBytes(separator));
        }

        public void Add(string content)
        {
            // Stored as UTF-8, so accented text is kept.
            Add(Encoding.UTF8.GetBytes(content));
        }

        public void Add(byte[] content)
        {
            m_Contents.Add(content);
        }

        public void Clear()
        {
            m_Contents.Clear();
        }

        public string MimeType { get; set; }
        public string OutputName { get; set; }
        public bool CanBeDisplayed { get; set; }
    }
}
