// The start program: loads the scene as Unity would, then runs 60 frames a second while it takes typed commands from standard input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

static class Program
{
	static volatile bool inputEnded;

	static void Main()
	{
		MainScene.Load();
		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		// Reading runs on a background thread so the frame loop never blocks on ReadLine, and the
		// volatile inputEnded tells the loop that no more lines will come.
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) lines.Enqueue(line);
			inputEnded = true;
		}) { IsBackground = true }.Start();

		Stopwatch clock = Stopwatch.StartNew();
		double due = 0, frameEnd = 0;
		Commands commands = new Commands(Console.Out);
		// Pass moves due that many seconds past now, and until then frames keep running but no
		// command is taken.
		commands.Pass = seconds => due = clock.Elapsed.TotalSeconds + seconds;
		while (true)
		{
			if (clock.Elapsed.TotalSeconds >= due)
			{
				if (lines.TryDequeue(out string line))
				{
					if (!commands.Execute(line)) break;
				}
				else if (inputEnded && lines.IsEmpty) break;
			}
			Engine.Step(1 / 60f);
			if (Engine.QuitRequested) break;
			frameEnd += 1 / 60.0;
			// Frames follow a fixed 1/60 s schedule, and a loop more than 0.25 s behind restarts
			// the schedule from now rather than rushing frames until it catches up.
			double ahead = frameEnd - clock.Elapsed.TotalSeconds;
			if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
			else if (ahead < -0.25) frameEnd = clock.Elapsed.TotalSeconds;
		}
		Console.Out.Flush();
	}
}
