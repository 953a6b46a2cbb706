using System.Runtime.CompilerServices;

// The tests drive FormPlayer (internal) through its own handlers.
[assembly: InternalsVisibleTo("Player.Tests")]
