using System;

namespace Norbevel.Deluxe.UI
{
	/// <summary>
	/// Only one description is allowed per member, so GetDescription reads the first and only one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum, AllowMultiple = false)]
	public sealed class EnumDescriptionAttribute:Attribute
	{
		private string description;

		public string Description
		{
			get { return description; }
		}

		public EnumDescriptionAttribute(string description) { this.description = description; }
	}
}
