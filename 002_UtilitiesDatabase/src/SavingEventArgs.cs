/*
 * Save pass over a list, with the shared progress, outcome and cancel state.
 */
namespace Utilities.Database {
	public class SavingEventArgs<T> : ListEventArgs<T> {

		public SavingEventArgs() : base() {
		}
	}
}
