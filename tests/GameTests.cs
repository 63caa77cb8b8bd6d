using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The scripts share statics, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	StringWriter output = new StringWriter ();

	public GameTests ()
	{
		// A new empty temp file each test, so scores never carry over; Open drops the cached keys
		// so it is read afresh.
		PlayerPrefs.file = Path.GetTempFileName ();
		Application.isWebPlayer = false;
		DemoSlide.submitNewScore = false;
		Highscores.currentGameState = Highscores.GameState.highscore;
	}

	// Starts the game on the example's levels (or others) and returns its first screen.
	string Open (Dictionary<int, Func<MonoBehaviour[]>> levels = null)
	{
		// Open runs the first frame itself, so this returns the menu's first screen.
		output.GetStringBuilder ().Clear ();
		Application.Open (levels ?? Program.levels, output);
		return output.ToString ();
	}

	// Runs a frame a line and returns what the last of them printed.
	string Play (params string[] lines)
	{
		foreach (string line in lines) {
			output.GetStringBuilder ().Clear ();
			Application.Frame (line);
		}
		return output.ToString ();
	}

	[Fact]
	public void MenuButtonsLoadThePuzzleAndTheHighScores ()
	{
		Open ();
		// The sound comes from the click pass, and the level loads within the same frame, so its
		// screen follows.
		Assert.StartsWith ("sound\n-- level 1 --\n", Play ("click 512 300"));
		Assert.Equal (SlidingGame.GameState.PlayGame, SlidingGame.currentGameState);
		Open ();
		Assert.StartsWith ("-- level 2 --\n", Play ("click 1000 10"));
		Open ();
		// Escape on the menu quits, so Frame returns false.
		Assert.False (Application.Frame ("key Escape"));
	}

	[Fact]
	public void MenuShowsLoadingWhileALevelIsMissing ()
	{
		// A copy, so Program.levels stays whole for the other tests.
		var levels = new Dictionary<int, Func<MonoBehaviour[]>> (Program.levels);
		levels.Remove (2);
		Assert.Contains ("label \"Loading: 0%\"", Open (levels));
		Assert.Equal ("-- level 0 --\nlabel \"Loading: 0%\" 0 0 1024 768\n", Play ("click 512 300"));
	}

	[Fact]
	public void PuzzleSlidesOnlyTilesBesideTheGapAndHandsTheSolveOn ()
	{
		// Started before Open, so its time bounds the solve's seconds, which run from Start.
		Stopwatch watch = Stopwatch.StartNew ();
		Open ();
		int[] board = Board (Play ("click 512 300"));
		// The shuffle never leaves the board solved.
		Assert.NotEqual (new[] { 1, 2, 3, 4, 5, 6, 7, 8, 0 }, board);
		int gap = Array.IndexOf (board, 0);
		// A 3x3 board always has a cell two or more steps from the gap; clicking it must change
		// nothing.
		int far = Enumerable.Range (0, 9).First (cell => Distance (cell, gap) > 1);
		string frame = Play (Click (far));
		Assert.DoesNotContain ("sound", frame);
		Assert.Equal (board, Board (frame));

		int near = Enumerable.Range (0, 9).First (cell => Distance (cell, gap) == 1);
		frame = Play (Click (near));
		Assert.StartsWith ("sound\n", frame);
		board = Board (frame);
		// The gap moves to the clicked cell.
		Assert.Equal (0, board[near]);
		List<int> solution = Solution (board);
		foreach (int cell in solution)
			frame = Play (Click (cell));
		Assert.Contains ("animation", frame);
		Assert.True (DemoSlide.submitNewScore);
		// The first slide plus one per cell of the solution.
		Assert.Equal (1 + solution.Count, DemoSlide.submitMoves);
		Assert.InRange (DemoSlide.submitSeconds, 0f, (float)watch.Elapsed.TotalSeconds);
		Assert.Equal (SlidingGame.GameState.Main, SlidingGame.currentGameState);
		// A click anywhere on the solved puzzle loads level 2, which shows the form since a score
		// waits.
		Assert.Contains ("What is your name?", Play ("click 10 10"));
	}

	// Opens the high scores from the menu as after a solve in these moves and seconds: the name form.
	string OpenForm (int moves, float seconds)
	{
		Open ();
		// Set after Open, as a solve in the puzzle would leave them.
		DemoSlide.submitNewScore = true;
		DemoSlide.submitMoves = moves;
		DemoSlide.submitSeconds = seconds;
		return Play ("click 1000 10");
	}

	// Enters a score through the whole form by typed keys and returns the frame it ends on.
	string Submit (string name, int moves, float seconds)
	{
		OpenForm (moves, seconds);
		// Name, company, email and phone, each ended by Return.
		return Play ("type " + name, "key Return", "type co", "key Return", "type " + name + "@co.nl", "key Return", "type 020", "key Return");
	}

	static string Screen (string frame)
	{
		// Drops the lines printed before the level marker, such as sounds.
		return frame.Substring (frame.IndexOf ("-- level"));
	}

	[Fact]
	public void FormTakesTypedAndOnScreenLettersThroughToTheTable ()
	{
		Assert.Contains ("What is your name?", OpenForm (20, 42.5f));
		Assert.Contains ("What is your company?", Play ("type jan", "key Return"));
		Assert.Contains ("What is your name?", Play ("click 140 724"));
		// typed "jan", the on-screen space and a, typed "nnex", Backspace
		Assert.Contains ("label \"Jan Anne\"", Play ("type jan", "click 500 724", "click 83 545", "type nnex", "key Backspace"));
		Play ("key Return");
		// Eighty typed letters show as seventy, the first capitalised.
		Assert.Contains ("label \"A" + new string ('a', 69) + "\"", Play ("type " + new string ('a', 80)));
		Assert.Contains ("What is your email address?", Play ("click 876 724"));
		Assert.Contains ("What is your phone number?", Play ("type jan@co.nl", "key Return"));
		string table = Play ("type 0612345678", "key Return");
		// Name, company, seconds and moves sit at x 134, 420, 783 and 886; the next row at y 250
		// shows dashes.
		Assert.Contains ("label \"Jan Anne\" 134 210 ", table);
		Assert.Contains ("label \"A" + new string ('a', 69) + "\" 420 210 ", table);
		Assert.Contains ("label \"42.5\" 783 210 ", table);
		Assert.Contains ("label \"20\" 886 210 ", table);
		Assert.Contains ("label \"-------\" 134 250 ", table);
	}

	[Fact]
	public void ScoreOfOneMoveIsRefusedAndNotSaved ()
	{
		// One move is refused and the prefs file stays as the empty file the constructor made.
		Assert.Contains ("invalid score", Submit ("jan", 1, 42.5f));
		Assert.Equal ("", File.ReadAllText (PlayerPrefs.file));
	}

	[Fact]
	public void TableStandsByTimeAndIsReadBackByANewStart ()
	{
		Submit ("slow", 30, 50.5f);
		// Submitted second but faster, so it goes above.
		string table = Screen (Submit ("fast", 25, 20.25f));
		Assert.Contains ("label \"Fast\" 134 210 ", table);
		Assert.Contains ("label \"Slow\" 134 250 ", table);
		Open ();
		// A new start reads the table back from the prefs file.
		Assert.Equal (table, Screen (Play ("click 1000 10")));
		Assert.StartsWith ("sound\n-- level 0 --\n", Play ("click 500 400"));
	}

	[Fact]
	public void AdminLoginClearsAWrongWordAndShowsPhoneAndEmail ()
	{
		Submit ("jan", 20, 42.5f);
		Assert.Contains ("Please login", Play ("click 1000 10"));
		string login = Play ("type wrong", "key Return");
		Assert.Contains ("Please login", login);
		// The wrong word is cleared to an empty field.
		Assert.Contains ("label \"\" 0 154 ", login);
		Assert.DoesNotContain ("label \"020\"", Play ("click 140 724"));
		Play ("click 1000 10", "type benefits", "key Return");
		// An empty line runs a frame with no input, just to see the view after the login.
		string table = Play ("");
		Assert.Contains ("label \"020\" 154 226 ", table);
		Assert.Contains ("label \"Jan@co.nl\" 440 226 ", table);
	}

	[Fact]
	public void WebPlayerReadsAndWritesTheScoresOnTheServer ()
	{
		int port = FreePort ();
		string file = Path.GetTempFileName ();
		using Process server = Process.Start (new ProcessStartInfo ("dotnet", "ScoresServer.dll " + port + " " + file) {
			RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory });
		try {
			// Waits for the server's first line so no request comes before it listens.
			server.StandardOutput.ReadLine ();
			OpenWebPlayerAfterASolve (port);
			Assert.Contains ("What is your name?", Play ("click 800 650"));
			string table = Screen (Play ("type jan", "key Return", "type acme", "key Return"));
			Assert.Contains ("label \"Jan\" 134 210 ", table);
			// The posted list: seconds, moves, name and company, joined by #.
			Assert.Equal ("42#20#Jan#Acme\n", File.ReadAllText (file));
			Open ();
			// A new start gets the same table from the server.
			Assert.Equal (table, Screen (Play ("click 800 650")));
		}
		finally {
			server.Kill ();
		}
	}

	[Fact]
	public void WebPlayerSavesNoScoreOverAListItCouldNotRead ()
	{
		// A server whose list can't be read: it answers each request with an error and counts the saves.
		int port = FreePort (), saves = 0;
		HttpListener server = new HttpListener ();
		server.Prefixes.Add ("http://127.0.0.1:" + port + "/");
		server.Start ();
		Task.Run (() => {
			while (true) {
				HttpListenerContext context = server.GetContext ();
				if (context.Request.HttpMethod == "POST")
					saves++;
				context.Response.StatusCode = 503;
				context.Response.Close ();
			}
		});
		try {
			OpenWebPlayerAfterASolve (port);
			Play ("click 800 650", "type jan", "key Return", "type acme", "key Return");
			// The read failed, so the game never posted a list.
			Assert.Equal (0, saves);
		}
		finally {
			server.Close ();
		}
	}

	// Starts the web player on the server at port, with a solve of 20 moves in 42 seconds to submit.
	void OpenWebPlayerAfterASolve (int port)
	{
		Application.isWebPlayer = true;
		// The server's URL, as the host's argument sets it.
		Application.dataPath = "http://127.0.0.1:" + port;
		Open ();
		DemoSlide.submitNewScore = true;
		DemoSlide.submitMoves = 20;
		DemoSlide.submitSeconds = 42f;
	}

	static int FreePort ()
	{
		// Port 0 lets the system pick a free port, released at once for the server to take.
		TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();
		return port;
	}

	static int Distance (int a, int b)
	{
		// The same step count Slide uses: 1 means beside.
		return Math.Abs (a / 3 - b / 3) + Math.Abs (a % 3 - b % 3);
	}

	static string Click (int cell)
	{
		// Centre of a cell on 341x256 tiles: cell 5 is column 2, row 1, giving "click 852 384".
		return "click " + (cell % 3 * 341 + 170) + " " + (cell / 3 * 256 + 128);
	}

	// The 3 x 3 board as the screen shows it, a number by cell, 0 for the gap.
	static int[] Board (string screen)
	{
		int[] board = new int[9];
		foreach (Match tile in Regex.Matches (screen, "button \"(\\d+)\" (\\d+) (\\d+) "))
			board[int.Parse (tile.Groups[3].Value) / 256 * 3 + int.Parse (tile.Groups[2].Value) / 341] = int.Parse (tile.Groups[1].Value);
		return board;
	}

	// The cells to click, in order, to solve the board: a breadth-first search.
	static List<int> Solution (int[] board)
	{
		string goal = "123456780";
		// Each state seen maps to the state before it and the cell clicked; the start has none.
		var from = new Dictionary<string, (string state, int cell)> { [string.Concat (board)] = (null, -1) };
		var queue = new Queue<string> (from.Keys);
		while (!from.ContainsKey (goal)) {
			string state = queue.Dequeue ();
			int gap = state.IndexOf ('0');
			for (int cell = 0; cell < 9; cell++) {
				// Swaps for every cell, but only a cell beside the gap keeps the result.
				char[] next = state.ToCharArray ();
				next[gap] = next[cell];
				next[cell] = '0';
				if (Distance (cell, gap) == 1 && from.TryAdd (new string (next), (state, cell)))
					queue.Enqueue (new string (next));
			}
		}
		var cells = new List<int> ();
		// Walks back from the goal, inserting at the front so cells come in playing order.
		for (string state = goal; from[state].state != null; state = from[state].state)
			cells.Insert (0, from[state].cell);
		return cells;
	}
}
