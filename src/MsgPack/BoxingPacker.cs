/*
 * Converts between plain .NET objects and MessagePack bytes by walking the value recursively
 * through MsgPackWriter and MsgPackReader. Packing accepts null, the listed primitive numbers and
 * bool, any IDictionary, arrays (arrays of KeyValuePair become maps) and strings, and throws
 * NotSupportedException for anything else. Unpacking reads one value and returns boxed numbers,
 * bool, null, byte[] for raw data, object[] for arrays and Dictionary<object, object> for maps, so
 * a packed string comes back as bytes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.IO;

namespace MsgPack
{

	public class BoxingPacker
	{

		/// <summary>
		/// The open KeyValuePair&lt;,&gt; definition, compared with an array's element type so
		/// KeyValuePair arrays of any key and value types are packed as maps.
		/// </summary>
		static Type KeyValuePairDefinitionType = typeof( KeyValuePair<object,object> ).GetGenericTypeDefinition();

		/// <summary>ストリームに対して書き込む</summary>
		/// <param name="strm">書き込み先のストリーム</param>
		public void Pack (Stream strm, object o)
		{
			var writer = new MsgPackWriter (strm);
			// One writer is shared by the whole recursive walk of o.
			Pack (writer, o);
		}

		/// <summary>バイト配列に対して書き込む</summary>
		public byte[] Pack (object o)
		{
			using (var ms = new MemoryStream()) {
				Pack (ms, o);
				// ToArray copies out everything written before the stream is disposed.
				return ms.ToArray();
			}
		}

		private void Pack (MsgPackWriter writer, object o)
		{
			if (null == o) {
				writer.WriteNil ();
				return;
			}
			
			var type = o.GetType();
			// Types are matched exactly, so char, IntPtr and any other primitive not listed throw.
			if (type.IsPrimitive) {
				// primitive
				if (type.Equals (typeof( int ))) {
					writer.Write ((int)o);
				} else if (type.Equals (typeof( uint ))) {
					writer.Write ((uint)o);
				} else if (type.Equals (typeof( float ))) {
					writer.Write ((float)o);
				} else if (type.Equals (typeof( double ))) {
					writer.Write ((double)o);
				} else if (type.Equals (typeof( long ))) {
					writer.Write ((long)o);
				} else if (type.Equals (typeof( ulong ))) {
					writer.Write ((ulong)o);
				} else if (type.Equals (typeof( bool ))) {
					writer.Write ((bool)o);
				} else if (type.Equals (typeof( byte ))) {
					writer.Write ((byte)o);
				} else if (type.Equals (typeof( sbyte ))) {
					writer.Write ((sbyte)o);
				} else if (type.Equals (typeof( short ))) {
					writer.Write ((short)o);
				} else if (type.Equals (typeof( ushort ))) {
					writer.Write ((ushort)o);
				} else {
					throw new NotSupportedException ();
				}
				return;
			}
			
			// Tested before arrays: a map header with Count entries, then each key followed by its
			// value in enumeration order.
			var dic = o as IDictionary;
			if (null != dic) {
				writer.WriteMapHeader (dic.Count);
				foreach (DictionaryEntry entry in dic) {
					Pack (writer, entry.Key);
					Pack (writer, entry.Value);
				}
				return;
			}

			if (type.IsArray) {
				// array
				var arr = (Array)o;
				var elClosed = type.GetElementType();

				// For example KeyValuePair<string,int>[] has an element type whose definition
				// matches, so arr.Length pairs are written as a map, read through reflection.
				if (elClosed.IsGenericType && elClosed.GetGenericTypeDefinition().Equals( KeyValuePairDefinitionType )) {
					// as dictionary
					var keyProp = elClosed.GetProperty ("Key");
					var valProp = elClosed.GetProperty ("Value");

					writer.WriteMapHeader (arr.Length);
					
					for (int i = 0; i < arr.Length; i++) {
						var pair = arr.GetValue (i);
						Pack (writer, keyProp.GetValue (pair, null));
						Pack (writer, valProp.GetValue (pair, null));
					}
				} else {
					// as array
					writer.WriteArrayHeader (arr.Length);
					
					// GetValue boxes each element, so nested arrays and dictionaries recurse
					// through the same dispatch.
					for (int i = 0; i < arr.Length; i++) {
						Pack (writer, arr.GetValue (i));
					}
				}

				return;
			}

			// Strings are written as raw bytes; any other type throws.
			if (type.Equals (typeof( string ))) {
				writer.Write ((string)o);
				return;
			}
			throw new NotSupportedException ();
		}

		/// <summary>ストリームから読み込む</summary>
		/// <param name="strm">読み込み元のストリーム</param>
		public object Unpack (Stream strm)
		{
			MsgPackReader reader = new MsgPackReader (strm);
			return Unpack (reader);
		}

		/// <summary>バイト配列から読み込む</summary>
		public object Unpack (byte[] buf, int offset, int size)
		{
			using (var ms = new MemoryStream(buf, offset, size)) {
				return Unpack (ms);
			}
		}

		/// <summary>バイト配列から読み込む</summary>
		public object Unpack (byte[] buf)
		{
			return Unpack (buf, 0, buf.Length);
		}

		private object Unpack (MsgPackReader reader)
		{		
			// Read consumes the next type prefix; a false result becomes a FormatException.
			if (!reader.Read ()) {
				// 読み込みに失敗
				throw new FormatException ();
			}
		
			switch (reader.Type) {
			case TypePrefixes.Int8:
			case TypePrefixes.Int16:
			case TypePrefixes.Int32:
			case TypePrefixes.NegativeFixNum:
			case TypePrefixes.PositiveFixNum:
				// Integers narrower than 64 bits share ValueSigned or ValueUnsigned, so the boxed
				// type returned follows the wire prefix, not the type that was packed.
				return reader.ValueSigned;
			case TypePrefixes.Int64:
				return reader.ValueSigned64;
			case TypePrefixes.UInt8:
			case TypePrefixes.UInt16:
			case TypePrefixes.UInt32:
				return reader.ValueUnsigned;
			case TypePrefixes.UInt64:
				return reader.ValueUnsigned64;
			case TypePrefixes.True:
				return true;
			case TypePrefixes.False:
				return false;
			case TypePrefixes.Float:
				return reader.ValueFloat;
			case TypePrefixes.Double:
				return reader.ValueDouble;
			case TypePrefixes.Nil:
				// in fact, returns nothing value 
				return null;
			case TypePrefixes.Raw16:
			case TypePrefixes.Raw32:
			case TypePrefixes.FixRaw:
				// in fact, returns byte string
				byte[] raw = new byte[reader.Length];
				// The buffer holds exactly reader.Length bytes, which is how far the reader moves
				// past the payload.
				reader.ReadValueRaw (raw, 0, raw.Length);
				return raw;
			case TypePrefixes.Array16:
			case TypePrefixes.Array32:
			case TypePrefixes.FixArray: {
				object[] dict = new object[reader.Length];
				for (int i = 0; i < dict.Length; i++) {
					// Each element is a complete nested value, read recursively in order.
					dict [i] = Unpack (reader);
				}
				return dict;
			}
			case TypePrefixes.Map16:
			case TypePrefixes.Map32:
			case TypePrefixes.FixMap: {
				// Capacity comes from the header; pairs are read key first, and a repeated key or
				// a nil key makes Add throw.
				IDictionary<object, object> dict = new Dictionary<object, object> ((int)reader.Length);
				for (int i = (int)reader.Length; i > 0; i--) {
					var key = Unpack (reader);
					var value = Unpack (reader);
					dict.Add (key, value);
				}
				return dict;
			}
			default:
				// Prefixes with no case here throw rather than being skipped.
				throw new FormatException ();
			}
		}
	}
}
