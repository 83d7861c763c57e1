/*
 * Reflection helpers for enums: one maps a value to its EnumDescription text, the other lists
 * every member of an enum type. DeluxeStrings uses both to fill missing strings with defaults.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace Norbevel.Deluxe.UI
{
	/// <summary>
	/// Helpers to support user friendly descriptions on Enum's
	/// </summary>
	public static class EnumHelper
	{
		/// <summary>
		/// If the enum object is a user friendly string value, it'll return that value
		/// Returns the EnumDescription text of a member, or the member name when it has none. For a
		/// value with no named member, such as a combined or out-of-range value, GetField returns
		/// null and the next line throws.
		/// </summary>
		/// <param name="value">the enum object</param>
		/// <returns>The user friendly string or original Enum value as string</returns>
		public static string GetDescription(this Enum value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			string description = value.ToString();
			// Finds the field named by the value, then takes the first EnumDescription attached to
			// it; a member without one returns its own name.
			FieldInfo fieldInfo = value.GetType().GetField(description);
			EnumDescriptionAttribute[] attributes = (EnumDescriptionAttribute[])fieldInfo.GetCustomAttributes(
				typeof(EnumDescriptionAttribute), false);
			if (attributes != null && attributes.Length != 0)
			{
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
			Type type = enumeration.GetType();

			// For an enum, the public static fields are exactly its named members; the value
			// passed in only identifies the type.
			// Public static fields of an enum are exactly its named members; the instance field
			// holding the value is excluded.
			FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
			Enum[] array = new Enum[fields.Length];

			for (int i = 0; i < fields.Length; i++)
			{
				array[i] = (Enum)fields[i].GetValue(enumeration);
			}

			return array;
		}
	}
}
