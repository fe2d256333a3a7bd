/*
 * Decodes a tagged binary format from a Stream into boxed .NET values: each value starts with one
 * tag byte, read as signed, that picks the type and often the size, followed by big-endian payload
 * bytes. readObject is the entry point; it recurses through readList and readMap for containers,
 * uses readIntArray (whose elements go through the narrower readInt) for int arrays, and checks
 * explicit length prefixes with readLength before allocating. readStringImpl and readFully pull
 * exact byte counts. The byte-array readInt and byte2Int split integer decoding into tag and
 * payload steps linked by a Ref.
 */
using System;
using System.Text;
using System.IO;

namespace BIO2
{
    /// <summary>
    /// Mutable holder for one int, passed so readInt(byte[], Ref) can report a payload width that
    /// byte2Int then consumes.
    /// </summary>
    public class Ref
    {
        /// <summary>
        /// Payload width in bytes (1, 2 or 4) set by readInt(byte[], Ref); byte2Int returns 0 for
        /// any other value.
        /// </summary>
        public int val;
    }

    /// <summary>
    /// Stateless static decoder; the only state carried between calls is the stream's position, so
    /// values must be read in the order they were written.
    /// </summary>
    public class B2InputStream
    {
        /// <summary>
        /// The longest length a stream that can't tell its own size, such as a socket, may declare.
        /// </summary>
        public const int maxLength = 1 << 24;

        /// <summary>
        /// Returns 0..255, or -1 at end of stream; payload reads below do not check for -1, so a
        /// cut-off stream yields bytes of 255 rather than an exception, except where readFully is
        /// used.
        /// </summary>
        static public int ReadByte(Stream s)
        {
            return s.ReadByte();
        }

        /// <summary>
        /// Decodes only the tag in b[0]: small integers come back directly, while tags 9, 10 and 11
        /// return 0 and store a width in rf so byte2Int can decode the following bytes; for any
        /// other tag rf keeps whatever it held before.
        /// </summary>
        public static int readInt(byte[] b, Ref rf)
        {
            // The sbyte cast makes bytes 0x80 to 0xFF negative, matching the signed tag values
            // used in readObject.
            int objType = (sbyte)b[0];

            switch (objType)
            {

                // Tag 12 encodes -1; tag 8 encodes 0 and tags 13 to 44 encode 1 to 32, that is tag
                // minus 12, so tag 20 gives 8.
                case 12:
                    return -1;

                case 8:
                    return 0;
                case 13:
                    return 1;
                case 14:
                    return 2;
                case 15:
                    return 3;
                case 16:
                    return 4;
                case 17:
                    return 5;
                case 18:
                    return 6;
                case 19:
                    return 7;
                case 20:
                    return 8;
                case 21:
                    return 9;
                case 22:
                    return 10;
                case 23:
                    return 11;
                case 24:
                    return 12;
                case 25:
                    return 13;
                case 26:
                    return 14;
                case 27:
                    return 15;
                case 28:
                    return 16;
                case 29:
                    return 17;
                case 30:
                    return 18;
                case 31:
                    return 19;
                case 32:
                    return 20;
                case 33:
                    return 21;
                case 34:
                    return 22;
                case 35:
                    return 23;
                case 36:
                    return 24;
                case 37:
                    return 25;
                case 38:
                    return 26;
                case 39:
                    return 27;
                case 40:
                    return 28;
                case 41:
                    return 29;
                case 42:
                    return 30;
                case 43:
                    return 31;
                case 44:
                    return 32;
                // Wide integers: 9 means one signed byte, 10 a big-endian short, 11 a big-endian
                // int; the returned 0 is not the value.
                case 9:
                    rf.val = 1;
                    return 0;
                case 10:
                    rf.val = 2;
                    return 0;
                case 11:
                    rf.val = 4;
                    return 0;

                // Unknown tags give 0, which cannot be told apart from tag 8.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Reads the payload whose width was set in rf by readInt(byte[], Ref); b must start at the
        /// payload, not at the tag, and hold at least rf.val bytes.
        /// </summary>
        public static int byte2Int(byte[] b, Ref rf)
        {
            if (rf.val == 1)
            {
                // One byte sign-extended, so 0xFF gives -1.
                sbyte objValue = (sbyte)b[0];
                return objValue;
            }
            else if (rf.val == 2)
            {
                // Big-endian, then narrowed to short so the top bit sets the sign: 0xFF 0xFE gives
                // 0xFFFE, which is -2.
                short objValue =
                    (short)(((b[0] & 0xff) << 8)
                           + (b[1] & 0xff));
                return objValue;
            }
            else if (rf.val == 4)
            {
                // Big-endian int; shifting the first byte by 24 puts its top bit in the sign bit,
                // so 0x00 0x00 0x01 0x00 gives 256 and 0xFF 0xFF 0xFF 0xFF gives -1.
                int objValue =
                    (((b[0] & 0xff) << 24)
                    + ((b[1] & 0xff) << 16)
                    + ((b[2] & 0xff) << 8)
                    + ((b[3] & 0xff)));
                return objValue;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Stream form of the same integer decoding; unlike the array form it reads the payload
        /// bytes right after the tag, so it consumes one, two, three or five bytes.
        /// </summary>
        public static int readInt(Stream s)
        {
            // End of stream gives -1, which matches no case here, so it returns 0.
            int objType = (sbyte)ReadByte(s);

            switch (objType)
            {

                case 12:
                    return -1;

                case 8:
                    return 0;
                case 13:
                    return 1;
                case 14:
                    return 2;
                case 15:
                    return 3;
                case 16:
                    return 4;
                case 17:
                    return 5;
                case 18:
                    return 6;
                case 19:
                    return 7;
                case 20:
                    return 8;
                case 21:
                    return 9;
                case 22:
                    return 10;
                case 23:
                    return 11;
                case 24:
                    return 12;
                case 25:
                    return 13;
                case 26:
                    return 14;
                case 27:
                    return 15;
                case 28:
                    return 16;
                case 29:
                    return 17;
                case 30:
                    return 18;
                case 31:
                    return 19;
                case 32:
                    return 20;
                case 33:
                    return 21;
                case 34:
                    return 22;
                case 35:
                    return 23;
                case 36:
                    return 24;
                case 37:
                    return 25;
                case 38:
                    return 26;
                case 39:
                    return 27;
                case 40:
                    return 28;
                case 41:
                    return 29;
                case 42:
                    return 30;
                case 43:
                    return 31;
                case 44:
                    return 32;

                // One payload byte, sign-extended.
                case 9:
                    sbyte objValue = (sbyte)ReadByte(s);
                    return objValue;
                case 10:
                    // C# evaluates operands left to right, so the first ReadByte call supplies the
                    // high byte, as the big-endian order needs.
                    short objShortValue =
                        (short)(((ReadByte(s) & 0xff) << 8)
                               + (ReadByte(s) & 0xff));
                    return objShortValue;

                case 11:
                    int objIntValue1 = ReadByte(s);
                    int objIntValue2 = ReadByte(s);
                    int objIntValue3 = ReadByte(s);
                    int objIntValue4 = ReadByte(s);

                    // Same arithmetic as byte2Int's four-byte branch: bytes 0x80 0x00 0x00 0x00
                    // give int.MinValue.
                    int objIntValue =
                        (((objIntValue1 & 0xff) << 24)
                        + ((objIntValue2 & 0xff) << 16)
                        + ((objIntValue3 & 0xff) << 8)
                        + ((objIntValue4 & 0xff)));
                    return objIntValue;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Each element is read with readInt, so elements must carry integer tags; any other tag
        /// consumes just that tag byte and stores 0.
        /// </summary>
        private static int[] readIntArray(Stream s, int len)
        {
            int[] array = new int[len];
            for (int i = 0; i < len; i++)
            {
                int obj = readInt(s);
                array[i] = obj;
            }

            return array;
        }

        /// <summary>
        /// Elements are read with readObject, so lists can hold any tagged value, including nested
        /// lists and maps.
        /// </summary>
        private static NewList readList(Stream s, int len)
        {
            NewList lst = new NewList();
            for (int i = 0; i < len; i++)
            {
                Object obj = readObject(s);
                lst.Add(obj);
            }

            return lst;
        }

        /// <summary>
        /// Each entry is a key then a value, both read with readObject.
        /// </summary>
        private static NewMap readMap(Stream s, int len)
        {
            NewMap map = new NewMap();
            for (int i = 0; i < len; i++)
            {
                Object key = readObject(s);
                Object val = readObject(s);

                // Indexer assignment means a key seen twice keeps the later value, so the map can
                // end up smaller than len.
                map[key] = val;
            }

            return map;
        }

        /// <summary>
        /// Reads one complete value and leaves the stream right after it; the result is boxed in
        /// its own type (int, byte, short, long, double and so on), so callers must unbox with that
        /// exact type, since unboxing a boxed short as int throws InvalidCastException.
        /// </summary>
        public static Object readObject(Stream s)
        {
            // ReadByte's -1 at end of stream casts to sbyte -1, which has no case and falls to the
            // default of 0.
            int objType = (sbyte)ReadByte(s);
            switch (objType)
            {
                //null
                case 0:
                    return null;

                //空データ
                case 111:
                    return new NewMap();

                // Tags 113 to 127 are maps with tag minus 112 entries, so tag 115 reads 3 key and
                // value pairs.
                case 113:
                    return readMap(s, 1);
                case 114:
                    return readMap(s, 2);
                case 115:
                    return readMap(s, 3);
                case 116:
                    return readMap(s, 4);
                case 117:
                    return readMap(s, 5);
                case 118:
                    return readMap(s, 6);
                case 119:
                    return readMap(s, 7);
                case 120:
                    return readMap(s, 8);
                case 121:
                    return readMap(s, 9);
                case 122:
                    return readMap(s, 10);
                case 123:
                    return readMap(s, 11);
                case 124:
                    return readMap(s, 12);
                case 125:
                    return readMap(s, 13);
                case 126:
                    return readMap(s, 14);
                case 127:
                    return readMap(s, 15);
                // Larger maps carry an entry count after the tag, checked by readLength.
                case 112:
                    int lenMap1 = readLength(s);
                    return readMap(s, lenMap1);

                //integer number
                case 12:
                    return -1;
                case 8:
                    return 0;
                case 13:
                    return 1;
                case 14:
                    return 2;
                case 15:
                    return 3;
                case 16:
                    return 4;
                case 17:
                    return 5;
                case 18:
                    return 6;
                case 19:
                    return 7;
                case 20:
                    return 8;
                case 21:
                    return 9;
                case 22:
                    return 10;
                case 23:
                    return 11;
                case 24:
                    return 12;
                case 25:
                    return 13;
                case 26:
                    return 14;
                case 27:
                    return 15;
                case 28:
                    return 16;
                case 29:
                    return 17;
                case 30:
                    return 18;
                case 31:
                    return 19;
                case 32:
                    return 20;
                case 33:
                    return 21;
                case 34:
                    return 22;
                case 35:
                    return 23;
                case 36:
                    return 24;
                case 37:
                    return 25;
                case 38:
                    return 26;
                case 39:
                    return 27;
                case 40:
                    return 28;
                case 41:
                    return 29;
                case 42:
                    return 30;
                case 43:
                    return 31;
                case 44:
                    return 32;

                // Wide integer tags return a boxed int, the same as the small integer tags above.
                case 9:
                    sbyte objValue = (sbyte)ReadByte(s);
                    return (int)objValue;

                case 10:
                    short objShortValue =
                        (short)(((ReadByte(s) & 0xff) << 8)
                               + (ReadByte(s) & 0xff));
                    return (int)objShortValue;
                case 11:
                    int objIntValue1 = ReadByte(s);
                    int objIntValue2 = ReadByte(s);
                    int objIntValue3 = ReadByte(s);
                    int objIntValue4 = ReadByte(s);
                    int objIntValue =
                        (((objIntValue1 & 0xff) << 24)
                        + ((objIntValue2 & 0xff) << 16)
                        + ((objIntValue3 & 0xff) << 8)
                        + ((objIntValue4 & 0xff)));
                    return objIntValue;

                //string
                case 55:
                    return System.String.Empty;

                // Tags 57 to 82 are strings of tag minus 56 bytes; this counts UTF-8 bytes, not
                // characters, so a 2-byte character uses two of them.
                case 57:
                    return readStringImpl(s, 1);
                case 58:
                    return readStringImpl(s, 2);
                case 59:
                    return readStringImpl(s, 3);
                case 60:
                    return readStringImpl(s, 4);
                case 61:
                    return readStringImpl(s, 5);
                case 62:
                    return readStringImpl(s, 6);
                case 63:
                    return readStringImpl(s, 7);
                case 64:
                    return readStringImpl(s, 8);
                case 65:
                    return readStringImpl(s, 9);
                case 66:
                    return readStringImpl(s, 10);
                case 67:
                    return readStringImpl(s, 11);
                case 68:
                    return readStringImpl(s, 12);
                case 69:
                    return readStringImpl(s, 13);
                case 70:
                    return readStringImpl(s, 14);
                case 71:
                    return readStringImpl(s, 15);
                case 72:
                    return readStringImpl(s, 16);
                case 73:
                    return readStringImpl(s, 17);
                case 74:
                    return readStringImpl(s, 18);
                case 75:
                    return readStringImpl(s, 19);
                case 76:
                    return readStringImpl(s, 20);
                case 77:
                    return readStringImpl(s, 21);
                case 78:
                    return readStringImpl(s, 22);
                case 79:
                    return readStringImpl(s, 23);
                case 80:
                    return readStringImpl(s, 24);
                case 81:
                    return readStringImpl(s, 25);
                case 82:
                    return readStringImpl(s, 26);

                // Longer strings carry a byte count, checked by readLength before allocating.
                case 56:
                    int len = readLength(s);
                    return readStringImpl(s, len);

                //Bool
                case 1:
                    // Booleans need only the tag byte.
                    return true;
                case 2:
                    return false;

                //byte
                case 3:
                    // Tag 3 is a zero byte with no payload; tag 4 carries one payload byte.
                    byte byteValue0 = 0;
                    return byteValue0;
                case 4:
                    byte byteValue = (byte)ReadByte(s);
                    return byteValue;

                //byte[]
                case 83:
                    return new byte[0];
                case 84:
                    // A length of 0 here still works and yields an empty array, because readFully
                    // makes no reads when len is 0.
                    int bytearraylen = readLength(s);
                    byte[] bytearray1 = new byte[bytearraylen];
                    readFully(s, bytearray1, bytearraylen);
                    return bytearray1;

                //list
                case 85:
                    return new NewList();
                // Tags 87 to 110 are lists of tag minus 86 elements, so tag 90 reads 4 elements.
                case 87:
                    return readList(s, 1);
                case 88:
                    return readList(s, 2);
                case 89:
                    return readList(s, 3);
                case 90:
                    return readList(s, 4);
                case 91:
                    return readList(s, 5);
                case 92:
                    return readList(s, 6);
                case 93:
                    return readList(s, 7);
                case 94:
                    return readList(s, 8);
                case 95:
                    return readList(s, 9);
                case 96:
                    return readList(s, 10);
                case 97:
                    return readList(s, 11);
                case 98:
                    return readList(s, 12);
                case 99:
                    return readList(s, 13);
                case 100:
                    return readList(s, 14);
                case 101:
                    return readList(s, 15);
                case 102:
                    return readList(s, 16);
                case 103:
                    return readList(s, 17);
                case 104:
                    return readList(s, 18);
                case 105:
                    return readList(s, 19);
                case 106:
                    return readList(s, 20);
                case 107:
                    return readList(s, 21);
                case 108:
                    return readList(s, 22);
                case 109:
                    return readList(s, 23);
                case 110:
                    return readList(s, 24);
                // Longer lists carry an element count; readLength compares it with the bytes left,
                // which works because each element takes at least one byte.
                case 86:
                    int leng = readLength(s);
                    return readList(s, leng);

                //short
                case 5:
                    // Short tags: 5 is zero with no payload, 6 one byte, 7 two bytes.
                    short shortValue0 = 0;
                    return shortValue0;
                case 6:
                    // Not sign-extended, unlike tag 9: the byte 0xFF gives 255.
                    short shortValue1 = (short)ReadByte(s);
                    return shortValue1;
                case 7:
                    // Narrowed to short, so the top bit sets the sign: 0x80 0x00 gives -32768.
                    short shortValue2 =
                        (short)(((ReadByte(s) & 0xff) << 8)
                               + (ReadByte(s) & 0xff));
                    return shortValue2;

                //long
                case 45:
                    // Long tags: 45 is zero, then 1, 2, 4 or 8 payload bytes for tags 46 to 49.
                    long longValue0 = 0;
                    return longValue0;
                case 46:
                    long longValue1 = (long)ReadByte(s);
                    return longValue1;
                case 47:
                    // The sum is an int before widening, so two bytes give 0 to 65535 with no
                    // sign: 0xFF 0xFF gives 65535.
                    long longValue2 =
                        (long)(((ReadByte(s) & 0xff) << 8)
                              + (ReadByte(s) & 0xff));
                    return longValue2;
                case 48:
                    int longIntValue1 = ReadByte(s);
                    int longIntValue2 = ReadByte(s);
                    int longIntValue3 = ReadByte(s);
                    int longIntValue4 = ReadByte(s);

                    // Computed in int arithmetic before widening, so a first byte of 0x80 or more
                    // gives a negative long.
                    long longValue3 =
                        (((longIntValue1 & 0xff) << 24)
                        + ((longIntValue2 & 0xff) << 16)
                        + ((longIntValue3 & 0xff) << 8)
                        + ((longIntValue4 & 0xff)));
                    return longValue3;
                case 49:
                    byte[] longByte = new byte[8];
                    longByte[0] = (byte)ReadByte(s);
                    longByte[1] = (byte)ReadByte(s);
                    longByte[2] = (byte)ReadByte(s);
                    longByte[3] = (byte)ReadByte(s);
                    longByte[4] = (byte)ReadByte(s);
                    longByte[5] = (byte)ReadByte(s);
                    longByte[6] = (byte)ReadByte(s);
                    longByte[7] = (byte)ReadByte(s);
                    // Each half is built as an int and widened to long with sign extension.
                    long high =
                        (((longByte[0] & 0xff) << 24)
                        + ((longByte[1] & 0xff) << 16)
                        + ((longByte[2] & 0xff) << 8)
                        + ((longByte[3] & 0xff)));
                    long low =
                        (((longByte[4] & 0xff) << 24)
                        + ((longByte[5] & 0xff) << 16)
                        + ((longByte[6] & 0xff) << 8)
                        + ((longByte[7] & 0xff)));
                    // Masking with 0xFFFFFFFF strips the sign extension from low: bytes 00 00 00
                    // 01 FF FF FF FF give high 1 and low -1, masked to 0xFFFFFFFF, so the result
                    // is 0x1FFFFFFFF, 8589934591.
                    long longValue = (high << 32) + (0xFFFFFFFF & low);
                    return longValue;
                //double
                case 50:
                    double doubleValue0 = 0;
                    return doubleValue0;
                case 54:
                    // Tag 54 builds the 64-bit pattern exactly as tag 49 does, then reinterprets
                    // it as an IEEE 754 double.
                    byte[] doubleByte = new byte[8];
                    doubleByte[0] = (byte)ReadByte(s);
                    doubleByte[1] = (byte)ReadByte(s);
                    doubleByte[2] = (byte)ReadByte(s);
                    doubleByte[3] = (byte)ReadByte(s);
                    doubleByte[4] = (byte)ReadByte(s);
                    doubleByte[5] = (byte)ReadByte(s);
                    doubleByte[6] = (byte)ReadByte(s);
                    doubleByte[7] = (byte)ReadByte(s);
                    long doublehigh =
                        (((doubleByte[0] & 0xff) << 24)
                        + ((doubleByte[1] & 0xff) << 16)
                        + ((doubleByte[2] & 0xff) << 8)
                        + ((doubleByte[3] & 0xff)));
                    long doublelow =
                        (((doubleByte[4] & 0xff) << 24)
                        + ((doubleByte[5] & 0xff) << 16)
                        + ((doubleByte[6] & 0xff) << 8)
                        + ((doubleByte[7] & 0xff)));
                    long doubleLongValue = (doublehigh << 32) + (0xFFFFFFFF & doublelow);
                    // Reinterprets the bits rather than converting the number, so
                    // 0x3FF0000000000000 gives 1.0.
                    double doubleValue = BitConverter.Int64BitsToDouble(doubleLongValue);
                    return doubleValue;

                //int array
                case -10:
                    // Int array tags are negative, reached through the sbyte cast: -10 is empty,
                    // -11 to -26 hold 1 to 16 elements (minus the tag, minus 10), so -13 reads 3
                    // ints.
                    return new int[0];
                case -11:
                    return readIntArray(s, 1);
                case -12:
                    return readIntArray(s, 2);
                case -13:
                    return readIntArray(s, 3);
                case -14:
                    return readIntArray(s, 4);
                case -15:
                    return readIntArray(s, 5);
                case -16:
                    return readIntArray(s, 6);
                case -17:
                    return readIntArray(s, 7);
                case -18:
                    return readIntArray(s, 8);
                case -19:
                    return readIntArray(s, 9);
                case -20:
                    return readIntArray(s, 10);
                case -21:
                    return readIntArray(s, 11);
                case -22:
                    return readIntArray(s, 12);
                case -23:
                    return readIntArray(s, 13);
                case -24:
                    return readIntArray(s, 14);
                case -25:
                    return readIntArray(s, 15);
                case -26:
                    return readIntArray(s, 16);
                // Longer int arrays carry an element count after the tag.
                case -9:
                    int intarrayLeng = readLength(s);
                    return readIntArray(s, intarrayLeng);
                // Unknown tags return boxed int 0 after consuming only the tag byte, so any
                // payload that followed is then read as the next tag.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Reads exactly length bytes, throwing EndOfStreamException if the stream ends first, then
        /// decodes them as UTF-8.
        /// </summary>
        private static string readStringImpl(Stream s, int length)
        {
            byte[] bytes = new byte[length];
            readFully(s, bytes, length);
            // Invalid UTF-8 sequences are replaced with U+FFFD by the default decoder rather than
            // raising an error.
            string result = Encoding.UTF8.GetString(bytes);
            return result;
        }

        /// <summary>
        /// Fills buf[0..len) completely, because a single Stream.Read may return fewer bytes than
        /// asked, as network streams often do.
        /// </summary>
        private static void readFully(Stream s, byte[] buf, int len)
        {
            int off = 0;
            while (off < len)
            {
                // Read returns 0 only at end of stream, so the check stops the loop from spinning
                // forever on a short stream.
                int n = s.Read(buf, off, len - off);
                if (n <= 0)
                {
                    throw new EndOfStreamException();
                }
                off += n;
            }
        }

        /// <summary>
        /// Reads a length prefix with readInt, so it uses the same integer tags, and rejects it
        /// before any buffer is sized from it.
        /// </summary>
        private static int readLength(Stream s)
        {
            int len = readInt(s);
            // For a seekable stream of Length 100 at Position 40 the limit is 60; a stream that
            // can't seek is limited to maxLength, 16,777,216, and a negative value such as tag
            // 12's -1 is always rejected.
            if (len < 0 || len > (s.CanSeek ? s.Length - s.Position : maxLength))
            {
                throw new IOException("Invalid length in stream: " + len);
            }
            return len;
        }
    }
}
