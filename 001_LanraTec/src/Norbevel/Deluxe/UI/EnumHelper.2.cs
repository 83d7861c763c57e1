using System;
using System.Reflection;
using System.ComponentModel;


namespace Norbevel.Deluxe.UI 
{
	public static class EnumHelper
	{
		/// <summary>
		/// Returns the EnumDescription text of a member, or the member name when it has none. For a
		/// value with no named member, such as a combined or out-of-range value, GetField returns
		/// null and the next line throws.
		/// </summary>
		public static string GetDescription(this Enum value)
		{
			if (value == null) {
				throw new ArgumentNullException("value");
			}

			string description = value.ToString();
			var fieldInfo = value.GetType().GetField(description);
			var attributes = fieldInfo.GetCustomAttributes(typeof(EnumDescriptionAttribute), false) as EnumDescriptionAttribute[];
			if (attributes != null && attributes.Length > 0) {
				description = attributes[0].Description;
			}
			return description;
		}

        /// <summary>
        /// Returns every named member in declaration order. The argument only supplies the enum
        /// type.
        /// </summary>
        public static Enum[] ToArray(this Enum enumeration)
		{
			var enumerationType = enumeration.GetType();
			// Public static fields of an enum are exactly its named members; the instance field
			// holding the value is excluded.
			var fieldInfos = enumerationType.GetFields(BindingFlags.Public | BindingFlags.Static);
			Enum[] retVal = new Enum[fieldInfos.Length];

			for (int i = 0; i < fieldInfos.Length; i++)
				retVal[i] = (Enum)fieldInfos[i].GetValue(enumeration);

			return retVal;
		}
	}
}
