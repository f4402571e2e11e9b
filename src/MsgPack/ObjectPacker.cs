// The MsgPack library's object packer.
// An object is written as a map from its field names (as ReflectionCache names them) to their
// values, and read back into a new instance; keys that name no field are skipped, fields that the
// data does not name keep the value the constructor gave them. The values go through BoxingPacker.
// MessagePack has no decimal: a decimal is written as raw bytes holding its invariant-culture
// string ("999999999999999999999999999", "-12.50"), which keeps every digit and the scale.
// Malformed or truncated input throws FormatException.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace MsgPack
{
	public class ObjectPacker
	{
		BoxingPacker _boxing = new BoxingPacker ();

		/// <summary>バイト配列に対して書き込む</summary>
		public byte[] Pack (object o)
		{
			using (var ms = new MemoryStream ()) {
				var writer = new MsgPackWriter (ms);
				var fields = ReflectionCache.Lookup (o.GetType ()).FieldMap;
				writer.WriteMapHeader (fields.Count);
				foreach (var pair in fields) {
					writer.Write (pair.Key);
					object v = pair.Value.GetValue (o);
					if (v is decimal)
						writer.Write (((decimal)v).ToString (CultureInfo.InvariantCulture));
					else
						_boxing.Pack (ms, v);
				}
				return ms.ToArray ();
			}
		}

		/// <summary>バイト配列から読み込む</summary>
		public T Unpack<T> (byte[] buf)
		{
			var map = _boxing.Unpack (buf) as IDictionary<object, object>;
			if (map == null)
				throw new FormatException ("the data is not a map of fields");
			object o = Activator.CreateInstance (typeof (T), true);
			var fields = ReflectionCache.Lookup (typeof (T)).FieldMap;
			foreach (var pair in map) {
				FieldInfo fi;
				var key = pair.Key as byte[];
				if (key != null && fields.TryGetValue (Encoding.UTF8.GetString (key), out fi))
					fi.SetValue (o, Value (pair.Value, fi.FieldType));
			}
			return (T)o;
		}

		// A boxed value as the field's type; one that does not fit is malformed.
		static object Value (object v, Type type)
		{
			try {
				if (type == typeof (decimal) && v is byte[])
					return decimal.Parse (Encoding.UTF8.GetString ((byte[])v), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
				return Convert.ChangeType (v, type, CultureInfo.InvariantCulture);
			} catch (Exception e) when (e is InvalidCastException || e is OverflowException) {
				throw new FormatException ("a value cannot be read as " + type, e);
			}
		}
	}
}
