/*
 * Keeps a stack of T values in the logical call context, stored as an ImmutableStack under a key
 * that is unique to each instance. Push and TryPop build a new stack and write it back with
 * LogicalSetData rather than changing the stored one. So a stack object that has already flowed
 * elsewhere is not altered. TryPeek and TryPop report a miss with false and a value from a default
 * factory.
 */
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Runtime.Remoting.Messaging;
using System.Security.Permissions;

namespace Utilities.Threading {
	public class CallContextStack<T> {
		private static readonly object idLock = new object();
		private static int id = 0;
		/// <summary>
		/// Built once in the constructor from the type name and a shared counter, so two instances
		/// with the same T never share a stack.
		/// </summary>
		private readonly string ccKey;

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.Infrastructure)]
		public bool TryPeek(out T value, T defaultValue) {
			return TryPeek(out value, () => defaultValue);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.Infrastructure)]
		public bool TryPeek(out T value, Func<T> getDefaultValue) {
			if (getDefaultValue == null)
				throw new ArgumentNullException(nameof(getDefaultValue));

			// A missing key, a value of another type or an empty stack all count as a miss.
			if (CallContext.LogicalGetData(ccKey) is ImmutableStack<T> stack && !stack.IsEmpty) {
				value = stack.Peek();
				return true;
			}

			// The factory runs only on a miss, so a costly default costs nothing when a value
			// exists.
			value = getDefaultValue();
			return false;
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.Infrastructure)]
		public bool TryPop(out T value, T defaultValue) {
			return TryPop(out value, () => defaultValue);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.Infrastructure)]
		public bool TryPop(out T value, Func<T> getDefaultValue) {
			if (getDefaultValue == null)
				throw new ArgumentNullException(nameof(getDefaultValue));

			if (CallContext.LogicalGetData(ccKey) is ImmutableStack<T> stack && !stack.IsEmpty) {
				value = stack.Peek();
				stack = stack.Pop();
				// Pop returns a new stack, so without this write-back the popped value would stay
				// on top.
				CallContext.LogicalSetData(ccKey, stack);
				return true;
			}

			value = getDefaultValue();
			return false;
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.Infrastructure)]
		public void Push(T value) {
			// With no stack stored yet, the push starts from an empty stack.
			ImmutableStack<T> stack = CallContext.LogicalGetData(ccKey) as ImmutableStack<T> ?? ImmutableStack<T>.Empty;
			stack = stack.Push(value);
			CallContext.LogicalSetData(ccKey, stack);
		}

		public CallContextStack() {
			// The lock makes reading and incrementing the shared counter atomic: the first
			// instance gets suffix 0, the next 1, and so on.
			lock (idLock) {
				ccKey = string.Format(CultureInfo.InvariantCulture, "{0}, {1}", GetType().FullName, id);
				id++;
			}
		}
	}
}
