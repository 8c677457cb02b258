using Xunit;

// The game's singletons are static, so the tests that reach them run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
