namespace g711audio
{
    public class ALawEncoder
    {
        public const int MAX = 0x7fff; //32767
        /// <summary>
        /// One entry per 16-bit pattern. Negative samples sit at 32768..65535 through the &amp;
        /// 0xffff index.
        /// </summary>
        private static byte[] pcmToALawMap = new byte[65536];

        public ALawEncoder()
        {

        }

        static ALawEncoder()
        {
            for (int i = short.MinValue; i <= short.MaxValue; i++)
                pcmToALawMap[i & 0xffff] = encode(i);
        }

        /// <summary>
        /// Encodes a 16-Bit PCM data value to a G.711 A-Law byte, using A-Law algorithm
        /// </summary>
        /// <param name="pcm">pcm value - a number between -32,767 and 32,767</param>
        /// <returns>the encoded A-Law byte.</returns>
        private static byte encode(int pcm)
        {
            int mask = 0xD5;

            // Negative input selects 0x55, which leaves the sign bit clear after the final XOR.
            if (pcm < 0)
            {
                pcm = -pcm;
                mask = 0x55;
            }

            // Needed for -32768, whose negation is 32768 (0x8000). Without the clamp it matches no
            // segment mask and falls to segment 0.
            if (pcm > 32767)
            {
                pcm = 32767;
            }

            // Finds the highest set bit from 0x4000 down. Segment 0 covers 0..255 and shares
            // segment 1's step of 16.
            int seg = 7;
            for (int segmask = 0x4000; (pcm & segmask) == 0 && seg > 0; seg--, segmask >>= 1)
            {
            }

            // Example: 1000 has top bit 0x200, so seg is 2. The mantissa is (1000 >> 5) & 0x0f =
            // 15, giving aval = 0x2F before the mask.
            int aval = (seg << 4) | ((pcm >> (seg == 0 ? 4 : seg + 3)) & 0x0f);

            return (byte)(aval ^ mask);
        }

        /// <summary>
        /// Encodes a 16-Bit PCM data value to a G.711 A-Law byte, using A-Law algorithm
        /// </summary>
        /// <param name="pcm">pcm value - a number between -32,767 and 32,767</param>
        /// <returns>the encoded A-Law byte.</returns>
        public static byte ALawEncode(int pcm)
        {
            // Ints outside the short range wrap, because the low 16 bits pick the entry. For
            // example, 65541 encodes like 5.
            return pcmToALawMap[pcm & 0xffff];
        }

        public static byte ALawEncode(short pcm)
        {
            return pcmToALawMap[pcm & 0xffff];
        }

        /// <summary>
        /// Encodes a 32bit math PCM data value to a G.711 A-Law byte, using A-Law algorithm
        /// </summary>
        /// <param name="data">pcm values - an int array containing numbers between -32,767 and 32,767</param>
        /// <returns>the encoded data.</returns>
        public static byte[] ALawEncode(int[] data)
        {
            int len = data.Length;
            byte[] encoded = new byte[len];

            for (int i = 0; i < len; i++)
                encoded[i] = ALawEncode(data[i]);

            return encoded;
        }

        /// <summary>
        /// Encodes a 16bit math PCM data value to a G.711 A-Law byte, using A-Law algorithm
        /// </summary>
        /// <param name="data">pcm values - a number between -32,767 and 32,767</param>
        /// <returns>the encoded data.</returns>
        public static byte[] ALawEncode(short[] data)
        {
            int len = data.Length;
            byte[] encoded = new byte[len];

            for (int i = 0; i < len; i++)
                encoded[i] = ALawEncode(data[i]);

            return encoded;
        }

        /// <summary>
        /// Encodes a 16-Bit PCM data value to a G.711 A-Law byte, using A-Law algorithm
        /// </summary>
        /// <param name="data">pcm values - a number between -32,767 and 32,767 stored in an 8 bit array</param>
        /// <returns>the encoded data.</returns>
        public static byte[] ALawEncode(byte[] data)
        {
            int len = data.Length / 2;
            byte[] encoded = new byte[len];

            for (int i = 0; i < len; i++)
                encoded[i] = ALawEncode((data[2 * i + 1] << 8) | data[2 * i]);

            return encoded;
        }

        /// <summary>
        /// Encodes a 16-Bit PCM data value to a G.711 A-Law byte, using A-Law algorithm
        /// </summary>
        /// <param name="data">pcm values - a number between -32,767 and 32,767 stored in an 8 bit array</param>
        /// <param name="target">encoded byte array.</param>
        public static void ALawEncode(byte[] data, byte[] target)
        {
            // target must hold at least data.Length / 2 bytes. Bytes past that are left untouched.
            int len = data.Length / 2;

            for (int i = 0; i < len; i++)
                target[i] = ALawEncode((data[2 * i + 1] << 8) | data[2 * i]);
        }
    }
}
