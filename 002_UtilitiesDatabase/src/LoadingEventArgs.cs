/*
 * Load pass over a list, with the shared progress, outcome and cancel state.
 */
namespace Utilities.Database {
	public class LoadingEventArgs<T> : ListEventArgs<T> {

		public LoadingEventArgs() : base() {
		}

	}
}
