/*
 * Event data carrying a value's previous and new state. The non-generic Create lets type inference
 * choose T from its arguments.
 */
using System;

namespace Utilities.Data
{
	public class ValueChangedEventArgs<T> : EventArgs
	{
		public T OldValue { get; }
		public T NewValue { get; }

		public ValueChangedEventArgs(T oldValue, T newValue)
		{
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}
	}
	public static class ValueChangedEventArgs
	{
		public static ValueChangedEventArgs<T> Create<T>(T oldValue, T newValue)
		{
			return new ValueChangedEventArgs<T>(oldValue, newValue);
		}
	}
}
