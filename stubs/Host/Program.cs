// Stand-in for the Windows App SDK runtime: does what WinUI's generated Main does, creates the program's
// WinUI App and launches it with the command line, then waits until its server stops.
var app = new FenviLix.WinUI.App();
app.Launch(args);
app.WaitForShutdown();
