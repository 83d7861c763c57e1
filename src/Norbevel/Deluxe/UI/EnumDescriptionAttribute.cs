/*
 * Attaches a fixed text to an enum member. EnumHelper.GetDescription reads it, and DeluxeConfig
 * and DeluxeStrings use that text as the default for each setting or string.
 */
using System;

namespace Norbevel.Deluxe.UI
{
	/// <summary>
	/// Attribute to allow user friendly description for enums
	/// Only one description is allowed per member, so GetDescription reads the first and only one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field, AllowMultiple = false)]
	public sealed class EnumDescriptionAttribute : Attribute
	{
		#region Fields
		/// <summary>
		/// Set once by the constructor; there is no setter.
		/// </summary>
		private string description;
		#endregion

		#region Properties
		/// <summary>
		/// Gets the description of the enum
		/// </summary>
		public string Description
		{
			get { return description; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Sets the description using the string value
		/// </summary>
		/// <param name="description"></param>
		public EnumDescriptionAttribute(string description)
		{
			this.description = description;
		}
		#endregion
	}
}
