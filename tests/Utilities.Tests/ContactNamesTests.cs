using System.Collections.Generic;
using Utilities.ContactDetails;
using Xunit;

namespace Utilities.Tests
{
    public class ContactNamesTests
    {
        // SetValue finds the property from the backing field (the ActiveSharp PropertyMap stand-in).
        [Fact]
        public void MutableContactNames_RaisesPropertyChangedWithThePropertyOfTheChangedField()
        {
            var names = new MutableContactNames();
            var changed = new List<string>();
            names.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            names.Name1 = "Huber";
            names.FirstName = "Anna";
            names.Name1 = "Huber";

            Assert.Equal(new[] { "Name1", "FirstName" }, changed);
        }
    }
}
