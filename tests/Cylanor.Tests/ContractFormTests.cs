/*
 * Lists the six contract forms as factories for theories in other test classes, which take them
 * through MemberData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

// WinForms under Mono is not thread safe: the forms tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cylanor.Tests
{
    public class ContractFormTests
    {
        /// <summary>
        /// Each case hands over a delegate rather than a form, so no form is built while the data
        /// is enumerated and each test creates and disposes its own instance.
        /// </summary>
        public static IEnumerable<object[]> ContractForms()
        {
            yield return new object[] { (Func<Form>)(() => new FormRichtwert()) };
            yield return new object[] { (Func<Form>)(() => new FormAngemessen(Anwendungsbereich.Vollanwendungsbereich)) };
            yield return new object[] { (Func<Form>)(() => new FormAngemessen(Anwendungsbereich.Teilanwendungsbereich)) };
            yield return new object[] { (Func<Form>)(() => new FormAngemessen(Anwendungsbereich.Vollausnahmebereich)) };
            yield return new object[] { (Func<Form>)(() => new FormKategorieD()) };
            yield return new object[] { (Func<Form>)(() => new FormGeschaeftsraum()) };
        }
    }
}
