/*
 * Delete pass over a list, with the shared progress, outcome and cancel state.
 */
namespace Utilities.Database {
	public class DeletingEventArgs<T> : ListEventArgs<T> {

		public DeletingEventArgs() : base() {
		}
	}
}
