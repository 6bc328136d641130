using Xunit;

// The program keeps its player, settings and playlists in static fields, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
