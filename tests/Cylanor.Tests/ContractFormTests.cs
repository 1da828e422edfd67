using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using TestSupport;
using Xunit;

// WinForms under Mono is not thread safe: the forms tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cylanor.Tests
{
    public class ContractFormTests
    {
        public static IEnumerable<object[]> ContractForms()
        {
            yield return new object[] { (Func<Form>)(() => new FormRichtwert()) };
            yield return new object[] { (Func<Form>)(() => new FormAngemessen(Anwendungsbereich.Vollanwendungsbereich)) };
            yield return new object[] { (Func<Form>)(() => new FormAngemessen(Anwendungsbereich.Teilanwendungsbereich)) };
            yield return new object[] { (Func<Form>)(() => new FormAngemessen(Anwendungsbereich.Vollausnahmebereich)) };
            yield return new object[] { (Func<Form>)(() => new FormKategorieD()) };
            yield return new object[] { (Func<Form>)(() => new FormGeschaeftsraum()) };
        }

        [UiTheory]
        [MemberData(nameof(ContractForms))]
        public void ContractFormOpensWithMainFormAsOwnerAndCloses(Func<Form> createForm)
        {
            // The forms write and parse dates and amounts in the Austrian culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            using (var mainForm = new MainForm())
            {
                mainForm.Show();
                var form = createForm();
                form.Show(mainForm);
                Application.DoEvents();
                Assert.True(form.Visible);
                Assert.Same(mainForm, form.Owner);
                // Mono validates every field on closing, and the contract date then asks whether
                // the Beiblatt date follows it: the question is answered No.
                using (var answerNo = new Timer { Interval = 100 })
                {
                    answerNo.Tick += (sender, e) =>
                    {
                        foreach (var question in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                            question.DialogResult = DialogResult.No;
                    };
                    answerNo.Start();
                    form.Close();
                }
                Application.DoEvents();
                Assert.True(form.IsDisposed);
            }
        }
            [UiFact]
        public void SavedContractLoadsBackIntoTheControls()
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            using (var saved = new FormRichtwert())
            using (var loaded = new FormRichtwert())
            {
                var top = Find<CtrlTopBeschreibung>(saved);
                top.Nutzflaeche = "75,50";
                top.Schluesselanzahl = 3;
                Find<CtrlMietzinsanteile>(saved).BetriebskostenanteilProzent = 25m;
                Find<CtrlWeitereVereinbarungen>(saved).Vereinbarungen = "Haustiere erlaubt";
                Find<CtrlPrintButtons>(saved).PrintCovid19 = true;

                loaded.LoadFromXml(saved.SaveToXml());

                Assert.Equal("75,50", Find<CtrlTopBeschreibung>(loaded).Nutzflaeche);
                Assert.Equal(3, Find<CtrlTopBeschreibung>(loaded).Schluesselanzahl);
                Assert.Equal(25m, Find<CtrlMietzinsanteile>(loaded).BetriebskostenanteilProzent);
                Assert.Equal("Haustiere erlaubt", Find<CtrlWeitereVereinbarungen>(loaded).Vereinbarungen);
                Assert.True(Find<CtrlPrintButtons>(loaded).PrintCovid19);
            }
        }

        private static T Find<T>(Form form) where T : Control => form.Controls.Find("c" + typeof(T).Name.Substring(1), true).OfType<T>().Single();
    }
}
