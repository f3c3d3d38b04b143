// Starts the scene and replays the Android activity's events: dotnet run --project example -- FILE [DATA_FOLDER]
var session = new Session(args.Length > 1 ? args[1] : null);
foreach (var line in File.ReadLines(args[0]))
	if (!session.Step(line))
	{
		Console.WriteLine("the program quit");
		return;
	}
