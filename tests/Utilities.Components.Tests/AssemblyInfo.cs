// WinForms under Mono draws text through libgdiplus/pango, which is not thread-safe: one test at a time, and
// every test that touches WinForms or System.Drawing is a [UiFact]/[UiTheory], run on the one UiThread.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
