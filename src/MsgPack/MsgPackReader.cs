// Stand-in for the MsgPack library's reader.
// Reads the MessagePack format one value at a time. Read() takes a prefix and, for scalars, the
// value; for raw, array and map types it takes only the header and sets Length, and the caller
// then reads the raw bytes (ReadValueRaw) or the Length elements (Length key/value pairs for a map).
// A stream that ends inside a value, or an unknown prefix, throws FormatException.
using System;
using System.IO;
using System.Buffers.Binary;

namespace MsgPack
{
	public class MsgPackReader
	{
		Stream _strm;
		byte[] _tmp = new byte[8];

		public MsgPackReader (Stream strm)
		{
			if (strm == null)
				throw new ArgumentNullException ("strm");
			_strm = strm;
		}

		/// <summary>Fix types are reported by their base: PositiveFixNum, NegativeFixNum, FixRaw, FixArray, FixMap.</summary>
		public TypePrefixes Type { get; private set; }

		// Every integer sets all four: the one that matches Type holds the exact value, the
		// others are plain unchecked casts of it.
		public int ValueSigned { get; private set; }
		public long ValueSigned64 { get; private set; }
		public uint ValueUnsigned { get; private set; }
		public ulong ValueUnsigned64 { get; private set; }

		public float ValueFloat { get; private set; }
		public double ValueDouble { get; private set; }

		/// <summary>Byte count of a raw, element count of an array, pair count of a map.</summary>
		public uint Length { get; private set; }

		/// <summary>Reads the next value's prefix (and a scalar's value); false at the end of the stream.</summary>
		public bool Read ()
		{
			int x = _strm.ReadByte ();
			if (x < 0)
				return false;
			byte b = (byte)x;

			if (b <= 0x7f) {
				Type = TypePrefixes.PositiveFixNum;
				SetSigned (b);
				return true;
			}
			if (b >= 0xe0) {
				Type = TypePrefixes.NegativeFixNum;
				SetSigned ((sbyte)b);
				return true;
			}
			if (b <= 0x8f) {
				Type = TypePrefixes.FixMap;
				SetLength ((uint)(b & 0x0f), 2);
				return true;
			}
			if (b <= 0x9f) {
				Type = TypePrefixes.FixArray;
				SetLength ((uint)(b & 0x0f), 1);
				return true;
			}
			if (b <= 0xbf) {
				Type = TypePrefixes.FixRaw;
				SetLength ((uint)(b & 0x1f), 1);
				return true;
			}

			Type = (TypePrefixes)b;
			switch (Type) {
			case TypePrefixes.Nil:
			case TypePrefixes.False:
			case TypePrefixes.True:
				break;
			case TypePrefixes.Float:
				ReadExact (4);
				ValueFloat = BinaryPrimitives.ReadSingleBigEndian (new ReadOnlySpan<byte> (_tmp, 0, 4));
				break;
			case TypePrefixes.Double:
				ReadExact (8);
				ValueDouble = BinaryPrimitives.ReadDoubleBigEndian (new ReadOnlySpan<byte> (_tmp, 0, 8));
				break;
			case TypePrefixes.UInt8:
				ReadExact (1);
				SetSigned (_tmp [0]);
				break;
			case TypePrefixes.UInt16:
				ReadExact (2);
				SetSigned (BinaryPrimitives.ReadUInt16BigEndian (new ReadOnlySpan<byte> (_tmp, 0, 2)));
				break;
			case TypePrefixes.UInt32:
				ReadExact (4);
				SetSigned (BinaryPrimitives.ReadUInt32BigEndian (new ReadOnlySpan<byte> (_tmp, 0, 4)));
				break;
			case TypePrefixes.UInt64:
				ReadExact (8);
				SetUnsigned (BinaryPrimitives.ReadUInt64BigEndian (new ReadOnlySpan<byte> (_tmp, 0, 8)));
				break;
			case TypePrefixes.Int8:
				ReadExact (1);
				SetSigned ((sbyte)_tmp [0]);
				break;
			case TypePrefixes.Int16:
				ReadExact (2);
				SetSigned (BinaryPrimitives.ReadInt16BigEndian (new ReadOnlySpan<byte> (_tmp, 0, 2)));
				break;
			case TypePrefixes.Int32:
				ReadExact (4);
				SetSigned (BinaryPrimitives.ReadInt32BigEndian (new ReadOnlySpan<byte> (_tmp, 0, 4)));
				break;
			case TypePrefixes.Int64:
				ReadExact (8);
				SetSigned (BinaryPrimitives.ReadInt64BigEndian (new ReadOnlySpan<byte> (_tmp, 0, 8)));
				break;
			case TypePrefixes.Raw16:
				ReadExact (2);
				SetLength (BinaryPrimitives.ReadUInt16BigEndian (new ReadOnlySpan<byte> (_tmp, 0, 2)), 1);
				break;
			case TypePrefixes.Raw32:
				ReadExact (4);
				SetLength (BinaryPrimitives.ReadUInt32BigEndian (new ReadOnlySpan<byte> (_tmp, 0, 4)), 1);
				break;
			case TypePrefixes.Array16:
				ReadExact (2);
				SetLength (BinaryPrimitives.ReadUInt16BigEndian (new ReadOnlySpan<byte> (_tmp, 0, 2)), 1);
				break;
			case TypePrefixes.Array32:
				ReadExact (4);
				SetLength (BinaryPrimitives.ReadUInt32BigEndian (new ReadOnlySpan<byte> (_tmp, 0, 4)), 1);
				break;
			case TypePrefixes.Map16:
				ReadExact (2);
				SetLength (BinaryPrimitives.ReadUInt16BigEndian (new ReadOnlySpan<byte> (_tmp, 0, 2)), 2);
				break;
			case TypePrefixes.Map32:
				ReadExact (4);
				SetLength (BinaryPrimitives.ReadUInt32BigEndian (new ReadOnlySpan<byte> (_tmp, 0, 4)), 2);
				break;
			default:
				// 0xc1, and the str8/bin/ext prefixes of later editions of the format.
				throw new FormatException ("unknown MessagePack prefix 0x" + b.ToString ("x2"));
			}
			return true;
		}

		/// <summary>Reads count bytes of the current raw value into buf; a short stream throws.</summary>
		public int ReadValueRaw (byte[] buf, int offset, int count)
		{
			int done = 0;
			while (done < count) {
				int n = _strm.Read (buf, offset + done, count - done);
				if (n <= 0)
					throw new FormatException ("the stream ended inside a raw value");
				done += n;
			}
			return done;
		}

		void SetSigned (long x)
		{
			ValueSigned64 = x;
			ValueSigned = unchecked ((int)x);
			ValueUnsigned64 = unchecked ((ulong)x);
			ValueUnsigned = unchecked ((uint)x);
		}

		void SetUnsigned (ulong x)
		{
			ValueUnsigned64 = x;
			ValueUnsigned = unchecked ((uint)x);
			ValueSigned64 = unchecked ((long)x);
			ValueSigned = unchecked ((int)x);
		}

		// Each element takes at least minBytes bytes, so on a stream that knows its length a
		// header that promises more than is left is malformed (and is caught before anyone
		// allocates Length elements).
		void SetLength (uint len, int minBytes)
		{
			Length = len;
			if (_strm.CanSeek && (ulong)len * (ulong)minBytes > (ulong)(_strm.Length - _strm.Position))
				throw new FormatException ("a length runs past the end of the stream");
		}

		void ReadExact (int count)
		{
			ReadValueRaw (_tmp, 0, count);
		}
	}
}
