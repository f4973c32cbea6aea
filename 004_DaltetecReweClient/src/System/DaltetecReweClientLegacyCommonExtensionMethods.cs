using System;
using System.Linq;
using System.Xml;

namespace System
{
	/// <summary>
	/// Extension methods for 'System'
	/// </summary>
	public static class DaltetecReweClientLegacyCommonExtensionMethods
	{
		/// <summary>
		/// Removes invalid characters from the XML
		/// </summary>
		/// <param name="xml">The XML</param>
		/// <returns>Fixed XML</returns>
		public static string RemoveInvalidCharactersFromXml(this string xml)
		{
			// Drops every char that XmlConvert.IsXmlChar rejects. Surrogate halves are tested one
			// at a time, so characters outside the BMP are removed as well. A null xml throws
			// ArgumentNullException.
			var validXml = xml.Where(XmlConvert.IsXmlChar).ToArray();
			var validXmlString = new string(validXml);

			var firstTagIndex = validXmlString.IndexOf("<");
			// Only leading text is cut. With no '<' at all the string is kept whole: "ab<r/>"
			// becomes "<r/>", and "abc" stays "abc".
			if (!validXmlString.StartsWith("<") && firstTagIndex >= 0)
			{
				// Remove everything before the first tag
				validXmlString = validXmlString.Substring(firstTagIndex);
			}

			// Trim runs after the cut, so only trailing whitespace is still affected when a tag
			// was found.
			return validXmlString.Trim();
		}

		/// <summary>
		///	Boolean to Legacy Short
		/// </summary>
		/// <param name="boolean"></param>
		/// <returns></returns>
		public static short ToLegacyShort(this bool boolean)
		{
			// The legacy format stores true as -1 (all bits set) and false as 0.
			if (boolean)
			{
				return -1;
			}

			return 0;
		}

		/// <summary>
		///	Legacy Short to Boolean
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public static bool ToLegacyBoolean(this short val)
		{
			// Any non-zero value reads as true, so 1 also gives true and round-trips to -1.
			return val != 0;
		}

		/// <summary>
		/// Retrieves the Integer value of a given array element.
		/// </summary>
		/// <param name="array">The Array</param>
		/// <param name="indices">The indices to retrieve the value for.</param>
		/// <returns></returns>
		public static int GetIntValue(this Array array, params int[] indices)
		{
			// Convert.ToInt32 returns 0 for null and rounds doubles to even (2.5 gives 2).
			// Out-of-range values throw OverflowException.
			return Convert.ToInt32(array.GetValue(indices));
		}

		/// <summary>
		/// Retrieves the Boolean value of a given array element.
		/// </summary>
		/// <param name="array">The Array</param>
		/// <param name="indices">The indices to retrieve the value for.</param>
		/// <returns></returns>
		public static bool GetBooleanValue(this Array array, params int[] indices)
		{
			// Null gives false and numbers give true when non-zero, so the legacy -1 reads as
			// true.
			return Convert.ToBoolean(array.GetValue(indices));
		}

		/// <summary>
		/// Retrieves the String value of a given array element.
		/// </summary>
		/// <param name="array">The Array</param>
		/// <param name="indices">The indices to retrieve the value for.</param>
		/// <returns></returns>
		public static string GetStringValue(this Array array, params int[] indices)
		{
			// A null element gives an empty string, not null.
			return Convert.ToString(array.GetValue(indices));
		}

		/// <summary>
		/// Retrieves the Handle (pointer) value of a given array element.
		/// </summary>
		/// <param name="array">The Array</param>
		/// <param name="indices">The indices to retrieve the value for.</param>
		/// <returns></returns>
		public static System.IntPtr GetIntPtrValue(this Array array, params int[] indices)
		{
			// The value passes through Int32, so handles wider than 32 bits cannot come back
			// intact.
			return new System.IntPtr(GetIntValue(array, indices));
		}
	}
}
