/*
 * Copies the contents of another list into this binding list in place, so anything bound to this
 * instance keeps the same list object. Each Assign overload takes a private lock and sets
 * RaiseListChangedEvents to the caller's choice. It then overwrites or deep-assigns the matching
 * positions and appends or trims the tail to the source length. Finally it restores the earlier
 * event setting. The object overload forwards to the IList overload.
 */
using System;
using System.Collections.Generic;

namespace Utilities.Collections {
   public class AssignableBindingList<T> : System.ComponentModel.BindingList<T>, IAssignable {
      public bool AllowResizingOnAssign { get; set; }
      /// <summary>
      /// When true, an element that implements IAssignable is updated through its own Assign
      /// instead of being replaced, so other references to that element see the new contents.
      /// </summary>
      public bool DeepCopy { get; set; } = true;
      /// <summary>
      /// Only the Assign overloads take this lock; other members of the list do not.
      /// </summary>
      private readonly object assignLock = new object();

      public AssignableBindingList() : base() { }

      public AssignableBindingList(IList<T> items) : base(items) { }

      public void Assign(IList<T> src, bool invokePropertyChanged) {
         if (src is null) {
            throw new ArgumentNullException(nameof(src));
         }

         lock (this.assignLock) {
            // Saved so the earlier setting returns after the copy; with invokePropertyChanged
            // false, the element writes, adds and removals below raise no ListChanged.
            bool raiseListChanged = this.RaiseListChangedEvents;

            this.RaiseListChangedEvents = invokePropertyChanged;

            // Positions are copied only when counts match or resizing is allowed, and the loop
            // stops at the shorter length: with 3 items here and 5 in src, indexes 0 to 2 are
            // handled.
            if (this.Count == src.Count || this.AllowResizingOnAssign) {
               for (int i = 0; i < this.Count && i < src.Count; i++) {
                  if (this.DeepCopy) {
                     var assignSelf = this[i] as IAssignable;
                     var assignOther = src[i];
                     // Both sides must be non-null for the in-place Assign; otherwise the element
                     // is replaced by the plain store below.
                     if (assignSelf is not null && assignOther is not null) {
                        assignSelf.Assign(assignOther, invokePropertyChanged);
                        continue;
                     }
                  }
                  this[i] = src[i];
               }
            }
            // With 2 items here and 4 in src, src[2] and src[3] are appended; with 4 here and 2 in
            // src, items are removed from the end until Count is 2.
            if (this.Count < src.Count) {
               for (int i = this.Count; i < src.Count; i++) {
                  this.Add(src[i]);
               }
            } else if (this.Count > src.Count || this.AllowResizingOnAssign) {
               while (this.Count > src.Count) {
                  this.RemoveAt(this.Count - 1);
               }
            }

            this.RaiseListChangedEvents = raiseListChanged;
         }
      }

      public void Assign(IReadOnlyList<T> src, bool invokePropertyChanged) {
         if (src is null) {
            throw new ArgumentNullException(nameof(src));
         }
         lock (this.assignLock) {
            bool raiseListChanged = this.RaiseListChangedEvents;
            this.RaiseListChangedEvents = invokePropertyChanged;

            if (this.Count == src.Count || this.AllowResizingOnAssign) {
               for (int i = 0; i < this.Count && i < src.Count; i++) {
                  // Same rule as the IList overload, written as a pattern match on the current
                  // element.
                  if (this.DeepCopy && this[i] is IAssignable assignSelf && src[i] is not null) {
                     assignSelf.Assign(src[i]!, invokePropertyChanged);
                     continue;
                  }
                  this[i] = src[i];
               }
            }
            if (this.Count < src.Count) {
               for (int i = this.Count; i < src.Count; i++) {
                  this.Add(src[i]);
               }
            } else if (this.Count > src.Count || this.AllowResizingOnAssign) {
               while (this.Count > src.Count) {
                  this.RemoveAt(this.Count - 1);
               }
            }

            this.RaiseListChangedEvents = raiseListChanged;
         }
      }

      public void Assign(object src, bool invokePropertyChanged) {
         // The cast accepts only an AssignableBindingList<T>, and any other object throws
         // InvalidCastException; null passes both casts and then raises ArgumentNullException in
         // the IList overload.
         this.Assign((IList<T>)(AssignableBindingList<T>)src, invokePropertyChanged);
      }
   }
}
