using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// Builds the scene, then runs frames while it reads one command a line from standard input; a frame runs before each command.
/// </summary>
public static class Program {
	public static void Main() {
		GameScene.build();
		Console.WriteLine(Commands.usage);
		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) {
				lines.Add(line);
			}
			lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();

		while (!Application.quitRequested && !lines.IsCompleted) {
			string line;
			Commands.wait(0);
			if (!lines.TryTake(out line)) {
				continue;
			} else if (line.Trim() == "quit") {
				break;
			} else {
				string output = Commands.run(line);
				if (output.Length > 0) {
					Console.WriteLine(output);
				}
			}
		}
	}
}
