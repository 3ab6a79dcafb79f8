// Stand-in for the insurer's server: start with
// dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
await LorvaVia.Server.InsurerServer.Build(args).RunAsync();
