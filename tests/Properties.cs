using Xunit;

// The tests share one display and one registry key, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
