// Stand-in for the MsgPack library's object packer, which the first commit lacks.
// An object is written as a map from its field names (as ReflectionCache names them) to their
// values, and read back into a new instance; keys that name no field are skipped, fields that the
// data does not name keep the value the constructor gave them.
// MessagePack has no decimal: a decimal is written as raw bytes holding its invariant-culture
// string ("999999999999999999999999999", "-12.50"), which keeps every digit and the scale.
// Malformed or truncated input throws FormatException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace MsgPack
{
	public class ObjectPacker
	{
		/// <summary>ストリームに対して書き込む</summary>
		public void Pack (Stream strm, object o)
		{
			Pack (new MsgPackWriter (strm), o);
		}

		/// <summary>バイト配列に対して書き込む</summary>
		public byte[] Pack (object o)
		{
			using (var ms = new MemoryStream ()) {
				Pack (ms, o);
				return ms.ToArray ();
			}
		}

		/// <summary>バイト配列から読み込む</summary>
		public T Unpack<T> (byte[] buf)
		{
			return (T)Unpack (typeof (T), buf);
		}

		/// <summary>バイト配列から読み込む (the whole buffer must be one value)</summary>
		public object Unpack (Type type, byte[] buf)
		{
			using (var ms = new MemoryStream (buf, false)) {
				var reader = new MsgPackReader (ms);
				object o = Unpack (reader, type);
				if (ms.Position != ms.Length)
					throw new FormatException ("bytes left after the packed value");
				return o;
			}
		}

		private void Pack (MsgPackWriter writer, object o)
		{
			if (o == null) {
				writer.WriteNil ();
				return;
			}

			var type = o.GetType ();
			if (type.IsPrimitive) {
				if (type == typeof (int)) writer.Write ((int)o);
				else if (type == typeof (uint)) writer.Write ((uint)o);
				else if (type == typeof (float)) writer.Write ((float)o);
				else if (type == typeof (double)) writer.Write ((double)o);
				else if (type == typeof (long)) writer.Write ((long)o);
				else if (type == typeof (ulong)) writer.Write ((ulong)o);
				else if (type == typeof (bool)) writer.Write ((bool)o);
				else if (type == typeof (byte)) writer.Write ((byte)o);
				else if (type == typeof (sbyte)) writer.Write ((sbyte)o);
				else if (type == typeof (short)) writer.Write ((short)o);
				else if (type == typeof (ushort)) writer.Write ((ushort)o);
				else throw new NotSupportedException ("cannot pack " + type);	// char, IntPtr
				return;
			}
			if (type == typeof (string)) {
				writer.Write ((string)o);
				return;
			}
			if (type == typeof (decimal)) {
				writer.Write (((decimal)o).ToString (CultureInfo.InvariantCulture));
				return;
			}
			if (type.IsEnum) {
				// as its underlying integer
				Pack (writer, Convert.ChangeType (o, Enum.GetUnderlyingType (type), CultureInfo.InvariantCulture));
				return;
			}
			if (type == typeof (byte[])) {
				writer.Write ((byte[])o);
				return;
			}
			if (o is IDictionary)
				throw new NotSupportedException ("cannot pack " + type);
			if (type.IsArray || o is IList) {
				// arrays and lists as an array
				var list = (IList)o;
				writer.WriteArrayHeader (list.Count);
				foreach (object x in list)
					Pack (writer, x);
				return;
			}

			// any other class or struct as a map of its fields
			var fields = ReflectionCache.Lookup (type).FieldMap;
			writer.WriteMapHeader (fields.Count);
			foreach (var pair in fields) {
				writer.Write (pair.Key);
				Pack (writer, pair.Value.GetValue (o));
			}
		}

		private object Unpack (MsgPackReader reader, Type type)
		{
			if (!reader.Read ())
				throw new FormatException ("the data ended before a value");

			var nullable = Nullable.GetUnderlyingType (type);
			if (nullable != null) {
				if (reader.Type == TypePrefixes.Nil)
					return null;
				type = nullable;
			}
			if (reader.Type == TypePrefixes.Nil) {
				if (type.IsValueType)
					throw new FormatException ("nil for a " + type);
				return null;
			}

			if (type == typeof (bool)) {
				if (!reader.IsBoolean ())
					throw Mismatch (reader, type);
				return reader.Type == TypePrefixes.True;
			}
			if (type.IsEnum) {
				if (!reader.IsInteger ())
					throw Mismatch (reader, type);
				return Enum.ToObject (type, ConvertInteger (reader, Enum.GetUnderlyingType (type)));
			}
			if (type.IsPrimitive) {
				if (type == typeof (float) || type == typeof (double)) {
					double d;
					if (reader.Type == TypePrefixes.Float) d = reader.ValueFloat;
					else if (reader.Type == TypePrefixes.Double) d = reader.ValueDouble;
					else if (reader.IsInteger ()) d = reader.Type == TypePrefixes.UInt64 ? (double)reader.ValueUnsigned64 : (double)reader.ValueSigned64;
					else throw Mismatch (reader, type);
					// a float read as a float keeps its exact value
					if (type == typeof (float))
						return reader.Type == TypePrefixes.Float ? reader.ValueFloat : (float)d;
					return d;
				}
				if (type == typeof (char) || type == typeof (IntPtr) || type == typeof (UIntPtr))
					throw new NotSupportedException ("cannot unpack " + type);
				if (!reader.IsInteger ())
					throw Mismatch (reader, type);
				return ConvertInteger (reader, type);
			}
			if (type == typeof (string)) {
				if (!reader.IsRaw ())
					throw Mismatch (reader, type);
				return reader.ReadRawString ();
			}
			if (type == typeof (decimal)) {
				if (reader.IsInteger ())
					return reader.Type == TypePrefixes.UInt64 ? (decimal)reader.ValueUnsigned64 : (decimal)reader.ValueSigned64;
				if (!reader.IsRaw ())
					throw Mismatch (reader, type);
				string s = reader.ReadRawString ();
				try {
					return decimal.Parse (s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
				} catch (OverflowException e) {
					throw new FormatException ("decimal out of range: " + s, e);
				}
			}
			if (type == typeof (byte[])) {
				if (!reader.IsRaw ())
					throw Mismatch (reader, type);
				byte[] raw = new byte[reader.Length];
				reader.ReadValueRaw (raw, 0, raw.Length);
				return raw;
			}
			if (type.IsArray) {
				if (!reader.IsArray ())
					throw Mismatch (reader, type);
				var elType = type.GetElementType ();
				var arr = Array.CreateInstance (elType, (int)reader.Length);
				for (int i = 0; i < arr.Length; i++)
					arr.SetValue (Unpack (reader, elType), i);
				return arr;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>)) {
				if (!reader.IsArray ())
					throw Mismatch (reader, type);
				var elType = type.GetGenericArguments () [0];
				var list = (IList)Activator.CreateInstance (type);
				for (uint i = reader.Length; i > 0; i--)
					list.Add (Unpack (reader, elType));
				return list;
			}
			if (typeof (IDictionary).IsAssignableFrom (type) || typeof (IList).IsAssignableFrom (type))
				throw new NotSupportedException ("cannot unpack " + type);

			// any other class or struct from a map of its fields
			if (!reader.IsMap ())
				throw Mismatch (reader, type);
			object o = Activator.CreateInstance (type, true);
			var fields = ReflectionCache.Lookup (type).FieldMap;
			for (uint i = reader.Length; i > 0; i--) {
				if (!reader.Read ())
					throw new FormatException ("the data ended before a key");
				if (!reader.IsRaw ())
					throw new FormatException ("a field name is not raw bytes");
				string key = reader.ReadRawString ();
				FieldInfo fi;
				if (fields.TryGetValue (key, out fi)) {
					fi.SetValue (o, Unpack (reader, fi.FieldType));
				} else {
					Skip (reader);
				}
			}
			return o;
		}

		// The integer just read, as the integral type asked for; out of range is malformed.
		private static object ConvertInteger (MsgPackReader reader, Type type)
		{
			try {
				if (reader.Type == TypePrefixes.UInt64)
					return Convert.ChangeType (reader.ValueUnsigned64, type, CultureInfo.InvariantCulture);
				return Convert.ChangeType (reader.ValueSigned64, type, CultureInfo.InvariantCulture);
			} catch (OverflowException e) {
				throw new FormatException ("integer out of range for " + type, e);
			}
		}

		// Reads past one whole value of any type (without recursion, so deep nesting is safe).
		private static void Skip (MsgPackReader reader)
		{
			long left = 1;
			byte[] buf = null;
			while (left > 0) {
				if (!reader.Read ())
					throw new FormatException ("the data ended inside a value");
				left--;
				if (reader.IsArray ()) {
					left += reader.Length;
				} else if (reader.IsMap ()) {
					left += 2L * reader.Length;
				} else if (reader.IsRaw ()) {
					if (buf == null)
						buf = new byte[256];
					for (long n = reader.Length; n > 0; n -= buf.Length)
						reader.ReadValueRaw (buf, 0, (int)Math.Min (n, buf.Length));
				}
			}
		}

		private static FormatException Mismatch (MsgPackReader reader, Type type)
		{
			return new FormatException ("a " + reader.Type + " value cannot be read as " + type);
		}
	}
}
