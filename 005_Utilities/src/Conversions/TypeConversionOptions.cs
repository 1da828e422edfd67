using System;

namespace Utilities.Conversions
{
	/// <summary>What <see cref="ConversionUtils.ChangeType(object, Type, TypeConversionOptions, Type)"/> may try after Convert.ChangeType fails.</summary>
	[Flags]
	public enum TypeConversionOptions
	{
		None = 0,
		UseImplicitConverters = 1,
		UseExplicitConverters = 2,
		UseConstructors = 4
	}
}
