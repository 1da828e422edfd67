// WinForms under Mono draws text through libgdiplus/pango, which is not thread-safe: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
