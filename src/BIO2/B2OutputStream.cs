using System;
using System.Collections;
using System.IO;
using System.Text;

namespace BIO2
{
	/// <summary>
	/// The BIO2 writer: the inverse of B2InputStream. Each value is written with the smallest tag
	/// that B2InputStream.readObject turns back into the same type (a float comes back as a double:
	/// there is no float tag). Big-endian throughout.
	/// </summary>
	public class B2OutputStream
	{
		public static void writeObject(Stream s, object o)
		{
			if (o == null)
				s.WriteByte(0);
			else if (o is bool)
				s.WriteByte((bool)o ? (byte)1 : (byte)2);
			else if (o is byte)
				writeByte(s, (byte)o);
			else if (o is short)
				writeShort(s, (short)o);
			else if (o is int)
				writeInt(s, (int)o);
			else if (o is long)
				writeLong(s, (long)o);
			else if (o is float || o is double)
				writeDouble(s, Convert.ToDouble(o));
			else if (o is string)
				writeString(s, (string)o);
			else if (o is byte[])
				writeBytes(s, (byte[])o);
			else if (o is int[])
				writeIntArray(s, (int[])o);
			else if (o is IDictionary)
				writeMap(s, (IDictionary)o);
			else if (o is IList)
				writeList(s, (IList)o);
			else
				throw new ArgumentException("BIO2 can not write " + o.GetType());
		}

		/// <summary>
		/// An int as readInt reads it: also the form of every length and of the frame header.
		/// </summary>
		public static void writeInt(Stream s, int v)
		{
			if (v == -1)
				s.WriteByte(12);
			else if (v == 0)
				s.WriteByte(8);
			else if (v >= 1 && v <= 32)
				s.WriteByte((byte)(12 + v));
			else if (v >= sbyte.MinValue && v <= sbyte.MaxValue)
			{
				s.WriteByte(9);
				s.WriteByte((byte)v);
			}
			else if (v >= short.MinValue && v <= short.MaxValue)
			{
				s.WriteByte(10);
				writeBigEndian(s, v, 2);
			}
			else
			{
				s.WriteByte(11);
				writeBigEndian(s, v, 4);
			}
		}

		static void writeByte(Stream s, byte v)
		{
			if (v == 0)
				s.WriteByte(3);
			else
			{
				s.WriteByte(4);
				s.WriteByte(v);
			}
		}

		// Tag 6 reads its byte unsigned, so negative shorts take tag 7.
		static void writeShort(Stream s, short v)
		{
			if (v == 0)
				s.WriteByte(5);
			else if (v > 0 && v <= 255)
			{
				s.WriteByte(6);
				s.WriteByte((byte)v);
			}
			else
			{
				s.WriteByte(7);
				writeBigEndian(s, v, 2);
			}
		}

		// Tags 46 and 47 read unsigned and tag 48 sign-extends 32 bits; everything else takes 49.
		static void writeLong(Stream s, long v)
		{
			if (v == 0)
				s.WriteByte(45);
			else if (v > 0 && v <= 255)
			{
				s.WriteByte(46);
				s.WriteByte((byte)v);
			}
			else if (v > 0 && v <= 65535)
			{
				s.WriteByte(47);
				writeBigEndian(s, v, 2);
			}
			else if (v >= int.MinValue && v <= int.MaxValue)
			{
				s.WriteByte(48);
				writeBigEndian(s, v, 4);
			}
			else
			{
				s.WriteByte(49);
				writeBigEndian(s, v, 8);
			}
		}

		static void writeDouble(Stream s, double v)
		{
			long bits = BitConverter.DoubleToInt64Bits(v);
			if (bits == 0)
				s.WriteByte(50);
			else
			{
				s.WriteByte(54);
				writeBigEndian(s, bits, 8);
			}
		}

		// The length counts UTF-8 bytes; tags 57..82 carry lengths 1..26.
		static void writeString(Stream s, string v)
		{
			byte[] b = Encoding.UTF8.GetBytes(v);
			if (b.Length == 0)
				s.WriteByte(55);
			else if (b.Length <= 26)
				s.WriteByte((byte)(56 + b.Length));
			else
			{
				s.WriteByte(56);
				writeInt(s, b.Length);
			}
			s.Write(b, 0, b.Length);
		}

		static void writeBytes(Stream s, byte[] v)
		{
			if (v.Length == 0)
			{
				s.WriteByte(83);
				return;
			}
			s.WriteByte(84);
			writeInt(s, v.Length);
			s.Write(v, 0, v.Length);
		}

		// Tags -10..-26 carry 0..16 elements, -9 a written count.
		static void writeIntArray(Stream s, int[] v)
		{
			if (v.Length <= 16)
				s.WriteByte((byte)(-10 - v.Length));
			else
			{
				s.WriteByte(unchecked((byte)-9));
				writeInt(s, v.Length);
			}
			foreach (int e in v)
				writeInt(s, e);
		}

		// Tags 85..110: empty, a written count, or 1..24 elements.
		static void writeList(Stream s, IList v)
		{
			writeCount(s, v.Count, 86, 24);
			foreach (object e in v)
				writeObject(s, e);
		}

		// Tags 111..127: empty, a written count, or 1..15 entries; each entry is key then value.
		static void writeMap(Stream s, IDictionary v)
		{
			writeCount(s, v.Count, 112, 15);
			foreach (DictionaryEntry e in v)
			{
				writeObject(s, e.Key);
				writeObject(s, e.Value);
			}
		}

		/// <summary>
		/// A collection's size: the tag before lengthTag when empty, lengthTag + count up to most,
		/// otherwise lengthTag and the count.
		/// </summary>
		static void writeCount(Stream s, int count, int lengthTag, int most)
		{
			if (count == 0)
				s.WriteByte((byte)(lengthTag - 1));
			else if (count <= most)
				s.WriteByte((byte)(lengthTag + count));
			else
			{
				s.WriteByte((byte)lengthTag);
				writeInt(s, count);
			}
		}

		static void writeBigEndian(Stream s, long v, int size)
		{
			for (int i = size - 1; i >= 0; i--)
				s.WriteByte((byte)(v >> (8 * i)));
		}
	}
}
