using Xunit;

// The jobs share process-wide state (the registry, the stores' singletons, the console host):
// the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
