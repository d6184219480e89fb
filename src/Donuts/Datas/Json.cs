/*
 * Maps JSON text to typed objects and back through reflection, with MiniJSON handling the text
 * itself. Only public properties marked with JsonField take part in either direction. Parse walks
 * the target type recursively: primitives and strings are converted, arrays are filled element by
 * element, and any other type is created and its marked properties are set from matching
 * dictionary keys. Stringify builds the matching dictionary tree before serializing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Donuts.Datas
{
	public static class Json {
		public static T Parse<T>(string jsonText) { return Parse<T>( Parse( jsonText ) ); }

		public static IDictionary Parse(string jsonText)
		{
			return (IDictionary)MiniJSON.Json.Deserialize( jsonText );
		}

		public static T Parse<T>(IDictionary json) {
			return (T)Parse (typeof(T), json);
		}

		public static object Parse(Type t, object json) {
			if (json == null)
				return null;
			if (t.IsPrimitive || t == typeof(string))
				return Convert.ChangeType (json, t);
			if ( t.IsArray ) {
				var list = (IList)json;
				var elementType = t.GetElementType();
				var arr = Array.CreateInstance(elementType, list.Count);
				for(int i = 0; i < arr.Length; ++i) arr.SetValue(Parse(elementType, list[i]), i);
				return arr;
			}

			var jsonDic = json as IDictionary;
			// The type needs a parameterless constructor. Properties whose keys are absent keep
			// their defaults, and a value that is not a dictionary leaves every property unset.
			var instance = Activator.CreateInstance (t);
			foreach (PropertyInfo prop in getProperties(t)) {
				if ( jsonDic == null || ! jsonDic.Contains(prop.Name) ) continue;
				prop.DeclaringType.GetProperty( prop.Name ).SetValue( instance, Parse( prop.PropertyType, jsonDic[ prop.Name ] ), null );
			}
			return instance;
		}

		public static string Stringify( object obj )
		{
			if( !(obj is IDictionary) ) obj = toDictionary( obj );
			return MiniJSON.Json.Serialize( obj );
		}

		private static object toDictionary( object obj ) {
			if( obj == null )
				return null;
			var t = obj.GetType();
			if( t.IsPrimitive || t == typeof(string) )
				return obj;
			if( t.IsArray ) {
				var arr  = (Array)obj;
				var list = new List< object >();
				// Only arrays become lists; other collections take the property path below.
				for( int i = 0; i < arr.Length; ++ i ) list.Add( toDictionary( arr.GetValue( i ) ) );
				return list;
			}

			var dic = new Dictionary< string, object >();
			foreach( PropertyInfo prop in getProperties( t ) ) {
				dic.Add( prop.Name, toDictionary( prop.GetValue( obj, null ) ) );
			}
			return dic;
		}

		private static IEnumerable<PropertyInfo> getProperties(Type t) {
			return t.GetProperties().Where( prop => Attribute.IsDefined( prop, typeof( JsonField ) ) );
		}
	}

	public class JsonField : Attribute {}
}
