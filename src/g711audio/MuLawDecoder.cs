namespace g711audio
{
    public static class MuLawDecoder
    {
        private static short[] muLawToPcmMap = new short[256];
        static MuLawDecoder()
        {
            // The counter is a byte, so a bound of 256 would wrap and never end. Entry 255 keeps
            // its default 0, which is also what decode gives for 0xFF.
            for (byte mulawByte = 0; mulawByte < 255; mulawByte++)
                muLawToPcmMap[mulawByte] = decode(mulawByte);
        }

        private static short decode(byte mulaw)
        {
            // Mu-law bytes are stored fully inverted.
            mulaw = (byte)~mulaw;
            int sign = mulaw & 0x80;
            int exponent = (mulaw & 0x70) >> 4;
            int data = mulaw & 0x0f;
            data |= 0x10;
            data <<= 1;
            data += 1;
            // The shifted value carries a bias of 0x84 (132) that the next line removes. Example:
            // inverted 0x00 gives ((0x10 << 1) + 1) << 2 - 132 = 0, and exponent 7 with mantissa
            // 15 gives 32124.
            data <<= exponent + 2;
            data -= 0x84;
            return (short)(sign == 0 ? data : -data);
        }


        /// <summary>
        /// Decodes the mulaw value.
        /// </summary>
        /// <param name="mulaw">The mulaw.</param>
        /// <returns>PCM 16 bit value.</returns>
        public static short MuLawDecode(byte mulaw)
        {
            return muLawToPcmMap[mulaw];
        }


        /// <summary>
        /// Decodes the specified encoded MuLaw data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>Decoded PCM 16 bit values.</returns>
        public static short[] MuLawDecode(byte[] data)
        {
            int len = data.Length;
            short[] decoded = new short[len];

            for (int i = 0; i < len; i++)
                decoded[i] = muLawToPcmMap[data[i]];

            return decoded;
        }

        /// <summary>
        /// Decodes the specified encoded MuLaw data.
        /// </summary>
        /// <param name="data">encoded MuLaw data.</param>
        /// <param name="decoded">Decoded PCM 16 bit values.</param>
        public static void MuLawDecode(byte[] data, out short[] decoded)
        {
            int len = data.Length;
            decoded = new short[len];

            for (int i = 0; i < len; i++)
                decoded[i] = muLawToPcmMap[data[i]];
        }

        /// <summary>
        /// decodes G711 mulaw data to pcm data 
        /// </summary>
        /// <param name="data">encoded  mulaw data.</param>
        /// <param name="decoded">Decoded 8bit pcm values.</param>
        public static void MuLawDecode(byte[] data, out byte[] decoded)
        {
            int len = data.Length;
            decoded = new byte[len * 2];

            for (int i = 0; i < len; i++)
            {
                // Little-endian output, two bytes per sample.
                decoded[2 * i] = (byte)(muLawToPcmMap[data[i]] & 0xff);
                decoded[2 * i + 1] = (byte)(muLawToPcmMap[data[i]] >> 8);
            }
        }
    }
}
