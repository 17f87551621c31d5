using Xunit;

// Test classes run one after another: under Mono, windows made on several threads at once, loading assemblies from
// several threads at once and the process-wide Metadata.mdb have each ended a run (crash, hang or a wrong database).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
