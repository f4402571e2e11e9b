/*
 * Caches, per type, a map from field names to FieldInfo, so each type's fields are reflected once
 * until the entry is removed or cleared. A lookup miss builds the entry outside the lock. Two
 * threads may therefore both build one, and the later write wins.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MsgPack
{
	public static class ReflectionCache
	{
		private static Dictionary<Type, ReflectionCacheEntry> _cache;

		static ReflectionCache ()
		{
			_cache = new Dictionary<Type, ReflectionCacheEntry> ();
		}

		public static ReflectionCacheEntry Lookup (Type type)
		{
			ReflectionCacheEntry entry;

			lock (_cache) {
				if (_cache.TryGetValue (type, out entry)) {
					return entry;
				}
			}

			entry = new ReflectionCacheEntry (type);
			lock (_cache) {
				_cache [type] = entry;
			}

			return entry;
		}

		public static void RemoveCache (Type type)
		{
			lock (_cache) {
				_cache.Remove (type);
			}
		}

		public static void Clear ()
		{
			lock (_cache) {
				_cache.Clear ();
			}
		}
	}

	public class ReflectionCacheEntry
	{
		/// <summary>
		/// Covers public and non-public instance fields; static fields are not included.
		/// </summary>
		private const BindingFlags FieldBindingFlags = 
			BindingFlags.Instance
			| BindingFlags.Public
			| BindingFlags.NonPublic
			| BindingFlags.GetField
			| BindingFlags.SetField;

		public ReflectionCacheEntry (Type t)
		{
			FieldInfo[] fieldInfos = t.GetFields (FieldBindingFlags);

			IDictionary<string, FieldInfo> fieldMap = new Dictionary<string, FieldInfo> (fieldInfos.Length);
			for (int i = 0; i < fieldInfos.Length; i++) {
				FieldInfo fi = fieldInfos [i];
				string name = fi.Name;
				if (name [0] == '<') {
					// Auto property backing fields are named <Name>k__BackingField.
					int ix;
					if ((ix = name.IndexOf ('>')) > 1) {
						// Keeps the text between '<' and the first '>', so "<Id>k__BackingField"
						// maps to "Id". A '>' at index 1 leaves the raw name.
						name = name.Substring (1, ix - 1);
					}
				}

				// Indexer assignment lets a later field with the same mapped name replace an
				// earlier one instead of throwing.
				fieldMap [name] = fi;
			}

			this.FieldMap = fieldMap;
		}

		public IDictionary<string, FieldInfo> FieldMap { get; private set; }
	}
}
