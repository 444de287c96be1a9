// Stand-in for the campaign REST server: runs it on http://localhost:5080 until stopped.
Welritec.Stubs.Server.ServerApp.Create().Run();
