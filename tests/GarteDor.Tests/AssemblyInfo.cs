using Xunit;

// Core, the Android stand-in and the caches keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
