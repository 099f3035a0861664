// The game keeps its state in statics (engine objects, storage, network), as Unity does: tests run one at a time.
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
