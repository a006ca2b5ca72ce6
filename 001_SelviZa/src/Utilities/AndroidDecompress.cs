/*
 * Rebuilds XML text from Android's binary XML by walking its chunks in order from the end of the
 * file header. A string pool chunk fills the strings list. Start and end tag chunks are written
 * out with their names and string values looked up by index in that list, so the pool has to come
 * before any tag that uses it. Chunks of any other type are stepped over by their size, and
 * ReadString decodes one pool entry as UTF-8 or UTF-16 as the pool's flag says.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;

namespace SelviZa.Utilities
{
    /// <summary>
    /// Turns Android's binary XML (the AndroidManifest.xml inside an APK) back into XML text.
    /// Attributes are written without their namespace prefix, so they are found by local name.
    /// </summary>
    public class AndroidDecompress
    {
        public string decompressXML(byte[] xml)
        {
            StringBuilder text = new StringBuilder();
            List<string> strings = new List<string>();
            int offset = BitConverter.ToUInt16(xml, 2);   // past the file header
            // Each chunk starts with an 8-byte header (type, header size, total size), so the loop
            // stops once fewer than 8 bytes remain.
            while (offset + 8 <= xml.Length)
            {
                int type = BitConverter.ToUInt16(xml, offset);
                int size = BitConverter.ToInt32(xml, offset + 4);
                if (type == 0x0001)             // string pool
                {
                    int count = BitConverter.ToInt32(xml, offset + 8);
                    // Bit 0x100 of the pool flags selects UTF-8; without it every entry is read as
                    // UTF-16.
                    bool utf8 = (BitConverter.ToInt32(xml, offset + 16) & 0x100) != 0;
                    int start = offset + BitConverter.ToInt32(xml, offset + 20);
                    int headerSize = BitConverter.ToUInt16(xml, offset + 2);
                    // The offset table follows the pool header, and each entry counts from the
                    // start of the string data, so offset 0 is the first string.
                    for (int i = 0; i < count; i++)
                        strings.Add(ReadString(xml, start + BitConverter.ToInt32(xml, offset + headerSize + i * 4), utf8));
                }
                else if (type == 0x0102)        // start tag
                {
                    text.Append('<').Append(strings[BitConverter.ToInt32(xml, offset + 20)]);
                    // The attribute-start value counts from offset+16, where the element's own
                    // fields begin, and each attribute then takes attributeSize bytes.
                    int attributeStart = offset + 16 + BitConverter.ToUInt16(xml, offset + 24);
                    int attributeSize = BitConverter.ToUInt16(xml, offset + 26);
                    int attributeCount = BitConverter.ToUInt16(xml, offset + 28);
                    for (int i = 0; i < attributeCount; i++)
                    {
                        int a = attributeStart + i * attributeSize;
                        int raw = BitConverter.ToInt32(xml, a + 8);
                        int dataType = xml[a + 15];
                        int data = BitConverter.ToInt32(xml, a + 16);
                        // A raw string index is used when present. Otherwise the typed data is
                        // formatted by its type: type 0x12 with data 5 gives true, 0x11 with 255
                        // gives 0xff, 0x01 with 16 gives @0x00000010, and any other type gives
                        // signed decimal.
                        string value = raw != -1 ? strings[raw]
                            : dataType == 0x03 ? strings[data]
                            : dataType == 0x12 ? (data != 0 ? "true" : "false")
                            : dataType == 0x11 ? "0x" + data.ToString("x")
                            : dataType == 0x01 ? "@0x" + data.ToString("x8")
                            : data.ToString();
                        text.Append(' ').Append(strings[BitConverter.ToInt32(xml, a + 4)]).Append("=\"").Append(SecurityElement.Escape(value)).Append('"');
                    }
                    text.Append('>');
                }
                else if (type == 0x0103)        // end tag
                    text.Append("</").Append(strings[BitConverter.ToInt32(xml, offset + 20)]).Append('>');
                offset += size;
            }
            return text.ToString();
        }

        private static string ReadString(byte[] xml, int position, bool utf8)
        {
            if (utf8)
            {
                // Length in characters, then in bytes, each one byte or two with the high bit set.
                position += (xml[position] & 0x80) != 0 ? 2 : 1;
                // When the high bit is set the byte length takes two bytes, so 0x81 0x05 gives (1
                // << 8) | 5 = 261.
                int length = xml[position] & 0x7F;
                if ((xml[position] & 0x80) != 0)
                    length = (length << 8) | xml[++position];
                return Encoding.UTF8.GetString(xml, position + 1, length);
            }
            int chars = BitConverter.ToUInt16(xml, position);
            if ((chars & 0x8000) != 0)
            {
                // A count of 0x8000 or more takes two 16-bit words, so 0x8001 then 0x0002 gives
                // 65538 characters, and the text starts 2 bytes later.
                chars = ((chars & 0x7FFF) << 16) | BitConverter.ToUInt16(xml, position + 2);
                position += 2;
            }
            return Encoding.Unicode.GetString(xml, position + 2, chars * 2);
        }
    }
}
