/*
 * Tests versioned values. VersionedStringArray and VersionedArray store each write under the
 * revision active at that moment, and RevisionFactory lets only one revision be active at a time.
 * The nested Owner acts as the owner the arrays need: its factory supplies the active revision,
 * its write mode can forbid writes, and it records the names of changed properties. Revisions are
 * opened in using blocks, so each one ends before the next begins.
 */
using System;
using System.Collections.Generic;
using Utilities.RevisionControl;
using Xunit;

namespace Utilities.Tests
{
    public class RevisionControlTests
    {
        // An owner as the data classes are: it hands out revisions, may be read-only and hears of changes.
        private sealed class Owner : IHasActiveRevision, IHasPropertyWriteMode, IOnPropertyChanged
        {
            /// <summary>
            /// Created with this owner in the constructor, so the arrays reach the same factory
            /// through ActiveRevision.
            /// </summary>
            public readonly RevisionFactory Revisions;
            public readonly List<string> Changed = new List<string>();
            public Owner() => Revisions = new RevisionFactory(this);
            public IRevision ActiveRevision => Revisions.ActiveRevision;
            public PropertyWriteMode PropertiesWriteMode { get; set; }
            public void OnPropertyChanged(string propertyName) => Changed.Add(propertyName);
        }

        [Fact]
        public void ValuesWrittenUnderRevisionsReadBackAsOfEachRevision()
        {
            var owner = new Owner();
            // Two slots that start as null; with allowNull false, the reads below return null as
            // an empty string.
            var names = new VersionedStringArray(owner, 2, (string)null, "Names", allowNull: false);

            // The flag is true here and false on the next revision, and as the Changed check at
            // the end shows, only the true one notifies the owner.
            using (owner.Revisions.GetNextRevision(true))
                names[0] = "Anna";
            using (owner.Revisions.GetNextRevision(false))
                names.Assign(new[] { "Berta", null }, false);

            Assert.Equal("Berta", names[0]);
            Assert.Equal("", names[1]);
            // At revision 0 the slot still holds its initial value, which reads as "".
            Assert.Equal("", names.GetValue(0, 0));
            // Reopening revision 1 makes it active, so the indexer returns what was written then.
            using (owner.Revisions.GetRevision(1, false))
                Assert.Equal("Anna", names[0]);
            // Only the revision that asked for it told the owner.
            Assert.Equal(new[] { "Names[0]" }, owner.Changed);
        }

        [Fact]
        public void OneRevisionIsActiveAtATimeAndOnlyItsInitiatorNestsInIt()
        {
            var revisions = new RevisionFactory(new object());
            var initiator = new object();

            // The first call for an initiator opens a new revision and tells the caller to dispose
            // it.
            using (var outer = revisions.GetNextOrActiveRevision(initiator, true, out bool disposeOuter))
            {
                Assert.True(disposeOuter);
                // The same initiator gets the active revision back without having to dispose it.
                Assert.Same(outer, revisions.GetNextOrActiveRevision(initiator, true, out bool disposeInner));
                Assert.False(disposeInner);
                // While a revision is active, another initiator or a plain GetNextRevision throws.
                Assert.Throws<InvalidOperationException>(() => revisions.GetNextOrActiveRevision(new object(), true, out _));
                Assert.Throws<InvalidOperationException>(() => revisions.GetNextRevision(true));
            }

            // After the block only version 1 exists, so asking for 2 throws until GetNextRevision
            // creates it.
            Assert.Throws<InvalidOperationException>(() => revisions.GetRevision(2, false));
            using (var current = revisions.GetCurrentRevision(false))
                Assert.Equal(1, current.Version);
            using (var next = revisions.GetNextRevision(false))
                Assert.Equal(2, next.Version);
        }

        [Fact]
        public void AnUnchangedValueIsNoChangeAndAReadOnlyOwnerRefusesWrites()
        {
            var owner = new Owner();
            var counts = new VersionedArray<int>(owner, 1, 5, "Counts");

            // Writing the value already held records no change.
            counts[0] = 5;
            Assert.Empty(owner.Changed);

            owner.PropertiesWriteMode = PropertyWriteMode.Nobody;
            // With the write mode set to Nobody, the write throws and leaves the value unchanged.
            Assert.Throws<InvalidOperationException>(() => counts[0] = 6);
            Assert.Equal(5, counts[0]);
        }
    }
}
