using Xunit;

// The tests share MainForm.LoadedRoom and drive windows, which want one thread: they run one at
// a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]
