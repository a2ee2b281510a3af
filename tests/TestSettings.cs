// WinForms under Mono is not thread-safe: the windows the tests open must not run in parallel.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
