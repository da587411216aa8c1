stubs/SqlServer.exe: stubs/SqlServer.cs
	mcs -r:Mono.Data.Sqlite -r:System.Data -out:$@ $<

test: stubs/SqlServer.exe
	mono $< src/Phone.sql & pid=$$!; xvfb-run -a dotnet test tests; s=$$?; kill $$pid; exit $$s

start: stubs/SqlServer.exe
	dotnet build src
	mono $< src/Phone.sql & pid=$$!; sleep 1; mono "src/bin/Debug/net48/Phone Book.exe" "Data Source=127.0.0.1;Initial Catalog=Phone"; kill $$pid
