namespace g711audio
{
    public static class ALawDecoder
    {
        private static short[] aLawToPcmMap = new short[256];
        /// <summary>
        /// Builds all 256 outputs once, so each later decode is a single array lookup.
        /// </summary>
        static ALawDecoder()
        {
            for (int aLawByte = 0; aLawByte < 256; aLawByte++)
                aLawToPcmMap[aLawByte] = decode((byte)aLawByte);
        }

        private static short decode(byte alaw)
        {
            // Even bits are stored inverted and the sign bit is set for positive values. XOR with
            // 0xD5 undoes both, so a clear sign bit now means positive.
            alaw ^= 0xD5;
            int sign = alaw & 0x80;
            int exponent = (alaw & 0x70) >> 4;
            int data = alaw & 0x0f;
            data <<= 4;
            // Adding 8 puts the result in the middle of its step. Example: exponent 3, mantissa 5
            // gives ((5 << 4) + 8 + 0x100) << 2 = 1376.
            data += 8;
            // Exponent 0 has no implied leading bit. Higher exponents add 0x100 before shifting.
            if (exponent != 0)
                data += 0x100;
            if (exponent > 1)
                data <<= exponent - 1;
            return (short)(sign == 0 ? data : -data);
        }

        /// <summary>
        /// Decodes the alaw value.
        /// </summary>
        /// <param name="alaw">The alaw.</param>
        /// <returns>PCM 16 bit value.</returns>
        public static short ALawDecode(byte alaw)
        {
            return aLawToPcmMap[alaw];
        }

        /// <summary>
        /// Decodes the specified encoded data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>pcm 16 bit signed values array</returns>
        public static short[] ALawDecode(byte[] data)
        {
            int len = data.Length;
            short[] decoded = new short[len];

            for (int i = 0; i < len; i++)
                decoded[i] = aLawToPcmMap[data[i]];

            return decoded;
        }

        /// <summary>
        /// Decodes the specified encoded data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="decoded">The decoded data.</param>
        public static void ALawDecode(byte[] data, out short[] decoded)
        {
            int len = data.Length;
            decoded = new short[len];

            for (int i = 0; i < len; i++)
                decoded[i] = aLawToPcmMap[data[i]];
        }

        /// <summary>
        /// decodes G711 alaw data to pcm data
        /// </summary>
        /// <param name="data">encoded data.</param>
        /// <param name="decoded">decoded data.</param>
        public static void ALawDecode(byte[] data, out byte[] decoded)
        {
            int len = data.Length;
            decoded = new byte[len * 2];

            for (int i = 0; i < len; i++)
            {
                // Output is little-endian, low byte first, two bytes per encoded byte.
                decoded[2 * i] = (byte)(aLawToPcmMap[data[i]] & 0xff);
                decoded[2 * i + 1] = (byte)(aLawToPcmMap[data[i]] >> 8);
            }
        }
    }
}
