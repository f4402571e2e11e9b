// Stand-in for the MsgPack library's writer.
// Writes the MessagePack format: big-endian, the smallest encoding for each integer, strings as raw
// bytes in UTF-8 (FixRaw, Raw16 or Raw32).
using System;
using System.IO;
using System.Text;
using System.Buffers.Binary;

namespace MsgPack
{
	public class MsgPackWriter
	{
		Stream _strm;
		byte[] _tmp = new byte[9];

		static Encoding _encoding = new UTF8Encoding (false);

		public MsgPackWriter (Stream strm)
		{
			if (strm == null)
				throw new ArgumentNullException ("strm");
			_strm = strm;
		}

		public void WriteNil ()
		{
			_strm.WriteByte ((byte)TypePrefixes.Nil);
		}

		public void Write (bool x)
		{
			_strm.WriteByte ((byte)(x ? TypePrefixes.True : TypePrefixes.False));
		}

		public void Write (byte x)
		{
			Write ((ulong)x);
		}

		public void Write (ushort x)
		{
			Write ((ulong)x);
		}

		public void Write (uint x)
		{
			Write ((ulong)x);
		}

		/// <summary>Unsigned values: positive fixnum, then UInt8, UInt16, UInt32, UInt64.</summary>
		public void Write (ulong x)
		{
			if (x <= 0x7f) {
				_strm.WriteByte ((byte)x);
			} else if (x <= byte.MaxValue) {
				_tmp [0] = (byte)TypePrefixes.UInt8;
				_tmp [1] = (byte)x;
				_strm.Write (_tmp, 0, 2);
			} else if (x <= ushort.MaxValue) {
				_tmp [0] = (byte)TypePrefixes.UInt16;
				BinaryPrimitives.WriteUInt16BigEndian (new Span<byte> (_tmp, 1, 2), (ushort)x);
				_strm.Write (_tmp, 0, 3);
			} else if (x <= uint.MaxValue) {
				_tmp [0] = (byte)TypePrefixes.UInt32;
				BinaryPrimitives.WriteUInt32BigEndian (new Span<byte> (_tmp, 1, 4), (uint)x);
				_strm.Write (_tmp, 0, 5);
			} else {
				_tmp [0] = (byte)TypePrefixes.UInt64;
				BinaryPrimitives.WriteUInt64BigEndian (new Span<byte> (_tmp, 1, 8), x);
				_strm.Write (_tmp, 0, 9);
			}
		}

		public void Write (sbyte x)
		{
			Write ((long)x);
		}

		public void Write (short x)
		{
			Write ((long)x);
		}

		public void Write (int x)
		{
			Write ((long)x);
		}

		/// <summary>
		/// Zero and up take the unsigned encodings; negatives take negative fixnum, then Int8,
		/// Int16, Int32, Int64.
		/// </summary>
		public void Write (long x)
		{
			if (x >= 0) {
				Write ((ulong)x);
			} else if (x >= -32) {
				_strm.WriteByte ((byte)(sbyte)x);
			} else if (x >= sbyte.MinValue) {
				_tmp [0] = (byte)TypePrefixes.Int8;
				_tmp [1] = (byte)(sbyte)x;
				_strm.Write (_tmp, 0, 2);
			} else if (x >= short.MinValue) {
				_tmp [0] = (byte)TypePrefixes.Int16;
				BinaryPrimitives.WriteInt16BigEndian (new Span<byte> (_tmp, 1, 2), (short)x);
				_strm.Write (_tmp, 0, 3);
			} else if (x >= int.MinValue) {
				_tmp [0] = (byte)TypePrefixes.Int32;
				BinaryPrimitives.WriteInt32BigEndian (new Span<byte> (_tmp, 1, 4), (int)x);
				_strm.Write (_tmp, 0, 5);
			} else {
				_tmp [0] = (byte)TypePrefixes.Int64;
				BinaryPrimitives.WriteInt64BigEndian (new Span<byte> (_tmp, 1, 8), x);
				_strm.Write (_tmp, 0, 9);
			}
		}

		public void Write (float x)
		{
			_tmp [0] = (byte)TypePrefixes.Float;
			BinaryPrimitives.WriteSingleBigEndian (new Span<byte> (_tmp, 1, 4), x);
			_strm.Write (_tmp, 0, 5);
		}

		public void Write (double x)
		{
			_tmp [0] = (byte)TypePrefixes.Double;
			BinaryPrimitives.WriteDoubleBigEndian (new Span<byte> (_tmp, 1, 8), x);
			_strm.Write (_tmp, 0, 9);
		}

		/// <summary>A string as raw UTF-8 bytes; null is written as nil.</summary>
		public void Write (string x)
		{
			if (x == null) {
				WriteNil ();
				return;
			}
			Write (_encoding.GetBytes (x));
		}

		/// <summary>Raw bytes with their header; null is written as nil.</summary>
		public void Write (byte[] x)
		{
			if (x == null) {
				WriteNil ();
				return;
			}
			WriteRawHeader (x.Length);
			_strm.Write (x, 0, x.Length);
		}

		public void WriteRawHeader (int len)
		{
			WriteHeader (len, TypePrefixes.FixRaw, 31, TypePrefixes.Raw16, TypePrefixes.Raw32);
		}

		public void WriteArrayHeader (int len)
		{
			WriteHeader (len, TypePrefixes.FixArray, 15, TypePrefixes.Array16, TypePrefixes.Array32);
		}

		public void WriteMapHeader (int len)
		{
			WriteHeader (len, TypePrefixes.FixMap, 15, TypePrefixes.Map16, TypePrefixes.Map32);
		}

		// The fix form holds the length in the prefix's low bits, then 16 and 32 bit lengths.
		void WriteHeader (int len, TypePrefixes fix, int fixMax, TypePrefixes t16, TypePrefixes t32)
		{
			if (len < 0)
				throw new ArgumentOutOfRangeException ("len");
			if (len <= fixMax) {
				_strm.WriteByte ((byte)((byte)fix | len));
			} else if (len <= ushort.MaxValue) {
				_tmp [0] = (byte)t16;
				BinaryPrimitives.WriteUInt16BigEndian (new Span<byte> (_tmp, 1, 2), (ushort)len);
				_strm.Write (_tmp, 0, 3);
			} else {
				_tmp [0] = (byte)t32;
				BinaryPrimitives.WriteUInt32BigEndian (new Span<byte> (_tmp, 1, 4), (uint)len);
				_strm.Write (_tmp, 0, 5);
			}
		}
	}
}
