using Xunit;

// The engine stand-in keeps one scene per process, as Unity does: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
