using Xunit;

// The engine stand-in and the server stand-in are process-wide: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
