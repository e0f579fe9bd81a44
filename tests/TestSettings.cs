using Xunit;

// The forms of the tests share one X display and libgdiplus, which are not made for several
// threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
