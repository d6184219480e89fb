using System;
using System.Text;

namespace Donuts.Common
{
	public static class ByteConvertExtension
	{
		// Strings as UTF-8, numbers and bools through BitConverter, byte arrays as they are.
		public static byte[] ConvertByte( this object value ) {
			if( value is byte[] ) return (byte[])value;
			if( value is string ) return Encoding.UTF8.GetBytes( (string)value );
			// BitConverter output follows the machine's byte order.
			if( value is int ) return BitConverter.GetBytes( (int)value );
			if( value is long ) return BitConverter.GetBytes( (long)value );
			if( value is float ) return BitConverter.GetBytes( (float)value );
			if( value is double ) return BitConverter.GetBytes( (double)value );
			if( value is bool ) return BitConverter.GetBytes( (bool)value );
			// Null and other types throw instead of giving an empty array.
			throw new NotSupportedException( "ConvertByte: " + ( value == null ? "null" : value.GetType().Name ) );
		}
	}
}
