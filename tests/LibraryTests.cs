using System;
using System.Collections;
using System.IO;
using System.Linq;
using BIO2;
using g711audio;
using Xunit;

/// <summary>
/// The library-like jobs of the first commit: the G.711 voice codecs and the BIO2 reader, fed the
/// bytes the game server sends.
/// </summary>
public class LibraryTests
{
	// A voice frame (8 kHz) comes back from A-law within half a quantisation step: 8 below 512,
	// 1/32 of the sample above.
	[Fact]
	public void voiceFrameSurvivesALaw()
	{
		short[] pcm = Enumerable.Range(0, 160).Select(i => (short)(Math.Sin(i * 0.35) * 32767 * i / 159)).Append(short.MinValue).ToArray();
		short[] back = ALawDecoder.ALawDecode(ALawEncoder.ALawEncode(pcm));
		for (int i = 0; i < pcm.Length; i++)
			Assert.InRange(back[i] - pcm[i], -Math.Max(8, Math.Abs(pcm[i] / 32)), Math.Max(8, Math.Abs(pcm[i] / 32)));
	}

	// Code points of the G.711 tables; -32768 clamps to the largest negative code.
	[Theory]
	[InlineData(0, 0xD5, 8)]
	[InlineData(-1, 0x55, -8)]
	[InlineData(1000, 0xFA, 1008)]
	[InlineData(-1000, 0x7A, -1008)]
	[InlineData(32767, 0xAA, 32256)]
	[InlineData(-32768, 0x2A, -32256)]
	public void aLawCodePoints(int pcm, int code, int decoded)
	{
		Assert.Equal(code, ALawEncoder.ALawEncode((short)pcm));
		Assert.Equal(decoded, ALawDecoder.ALawDecode((byte)code));
	}

	// 0xFF is the table entry the decoder's byte loop never fills: it must still read 0.
	[Theory]
	[InlineData(0xFF, 0)]
	[InlineData(0x7F, 0)]
	[InlineData(0xFE, 8)]
	[InlineData(0x00, -32124)]
	[InlineData(0x80, 32124)]
	public void muLawCodePoints(int code, int pcm)
	{
		Assert.Equal(pcm, MuLawDecoder.MuLawDecode((byte)code));
		Assert.Equal(new[] { (short)pcm }, MuLawDecoder.MuLawDecode(new[] { (byte)code }));
	}

	// Raw audio buffers are 16-bit little-endian: the byte forms agree with the sample forms.
	[Fact]
	public void byteBuffersAreLittleEndianSamples()
	{
		short[] pcm = { 0, 1000, -1000, 32767, -32768 };
		byte[] code = ALawEncoder.ALawEncode(pcm);
		Assert.Equal(code, ALawEncoder.ALawEncode(littleEndian(pcm)));
		byte[] target = new byte[pcm.Length];
		ALawEncoder.ALawEncode(littleEndian(pcm), target);
		Assert.Equal(code, target);
		ALawDecoder.ALawDecode(code, out byte[] aLawPcm);
		Assert.Equal(littleEndian(ALawDecoder.ALawDecode(code)), aLawPcm);
		MuLawDecoder.MuLawDecode(code, out byte[] muLawPcm);
		Assert.Equal(littleEndian(MuLawDecoder.MuLawDecode(code)), muLawPcm);
	}

	static byte[] littleEndian(short[] samples)
	{
		return samples.SelectMany(v => new[] { (byte)v, (byte)(v >> 8) }).ToArray();
	}

	static object read(string hex)
	{
		return B2InputStream.readObject(new MemoryStream(Convert.FromHexString(hex)));
	}

	// Each scalar tag, as the server writes it (big-endian), decodes to its value and CLR type.
	[Theory]
	[InlineData("00", null)]
	[InlineData("01", true)]
	[InlineData("02", false)]
	[InlineData("03", (byte)0)]
	[InlineData("04C8", (byte)200)]
	[InlineData("05", (short)0)]
	[InlineData("06C8", (short)200)]
	[InlineData("07FF38", (short)-200)]
	[InlineData("08", 0)]
	[InlineData("0C", -1)]
	[InlineData("2C", 32)]
	[InlineData("0980", -128)]
	[InlineData("0A8000", -32768)]
	[InlineData("0B80000000", int.MinValue)]
	[InlineData("2D", 0L)]
	[InlineData("2EC8", 200L)]
	[InlineData("2FEA60", 60000L)]
	[InlineData("307FFFFFFF", 2147483647L)]
	[InlineData("310000000180000000", 6442450944L)]
	[InlineData("31FFFFFFFFFFFFFFFB", -5L)]
	[InlineData("32", 0.0)]
	[InlineData("363FF8000000000000", 1.5)]
	[InlineData("37", "")]
	[InlineData("3AC3A9", "é")]
	[InlineData("524142434445464748494A4B4C4D4E4F505152535455565758595A", "ABCDEFGHIJKLMNOPQRSTUVWXYZ")]
	public void scalarTags(string hex, object value)
	{
		object got = read(hex);
		Assert.Equal(value, got);
		Assert.Equal(value?.GetType(), got?.GetType());
	}

	// A reply frame: a map with int keys holding the handler's name, a list, bytes and an int[];
	// then the length-prefixed forms of strings, lists, maps and int[], and the empty ones.
	[Fact]
	public void containerTags()
	{
		NewMap frame = Assert.IsType<NewMap>(read("73" + "0C3F6F6E4865617274" + "08581354" + "0F010203" + "0DF40D0A0400"));
		Assert.Equal("onHeart", frame[-1]);
		NewList args = Assert.IsType<NewList>(frame[0]);
		Assert.Equal(7, args[0]);
		Assert.Equal(new byte[] { 1, 2, 3 }, args[1]);
		Assert.Equal(new[] { 1, 1024 }, frame[1]);

		Assert.Equal(new string('a', 40), read("380928" + string.Concat(Enumerable.Repeat("61", 40))));
		Assert.Equal(25, Assert.IsType<NewList>(read("5625" + string.Concat(Enumerable.Repeat("08", 25)))).Count);
		NewMap big = Assert.IsType<NewMap>(read("701C" + string.Concat(Enumerable.Range(1, 16).Select(i => (12 + i).ToString("X2") + "08"))));
		Assert.Equal(Enumerable.Range(1, 16).Cast<object>().OrderBy(k => k), big.Keys.Cast<object>().OrderBy(k => k));
		Assert.Equal(new int[17], read("F71D" + string.Concat(Enumerable.Repeat("08", 17))));
		Assert.Empty((ICollection)read("55"));
		Assert.Empty((ICollection)read("6F"));
		Assert.Empty((int[])read("F6"));
		Assert.Empty((byte[])read("53"));
	}

	// A length below zero or past the end of the data is refused rather than read.
	[Theory]
	[InlineData("380980")]
	[InlineData("542C01")]
	[InlineData("5609290808")]
	public void badLengthIsRefused(string hex)
	{
		Assert.Throws<IOException>(() => read(hex));
	}
}
