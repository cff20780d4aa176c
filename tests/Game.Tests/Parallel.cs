using Xunit;

// The scripts and the stand-in engine keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
