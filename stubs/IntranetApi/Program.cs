// Stand-in for the Intranet API and its OAuth token endpoint, for trying and testing the client
// library here; it is not the real API and serves no real data.
IntranetApi.IntranetApiStub.Build(args).Run();
