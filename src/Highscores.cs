/*
 * Runs a highscore scene that collects a player's details on an on-screen keyboard, saves the new
 * score and shows a top-ten table. The static currentGameState drives OnGUI: the entry steps share
 * one text buffer, and confirming the last step starts SubmitScore. SubmitScore reloads the
 * current list through LoadScores, inserts the new entry by time with GetPosition, and writes the
 * list back with SaveScores. Storage is split on Application.isWebPlayer: a web player reads and
 * writes a text list at SlidingGame.submitURL, while other builds use numbered PlayerPrefs keys.
 * The Get* helpers turn list rows into table text, with placeholders for missing rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Highscores : MonoBehaviour 
{
	/// <summary>
	/// Static, so the value outlives Application.LoadLevel. The scene opens in whatever state it
	/// was left in unless Awake switches it to the name step.
	/// </summary>
	public static GameState currentGameState = GameState.highscore;
	
	public Texture2D highscoreImage, keyboardImage;
	public GUIStyle nullstyle, centerStyle, centerStyle2;
	public AudioClip clickSound;
	
	/// <summary>
	/// Kept in ascending seconds order by GetPosition, and refilled by each LoadScores call before
	/// it is read or written.
	/// </summary>
	private List<ScoreObject> scores = new List<ScoreObject>();
	/// <summary>
	/// Set only by the web player branch of LoadScores. SubmitScore checks it after reloading and
	/// stops before a new score is inserted or saved.
	/// </summary>
	private bool scoresLoadFailed;
	
	/// <summary>
	/// Set by the on-screen space bar so that AddLetter capitalises the next letter. AddLetter
	/// clears it again.
	/// </summary>
	public bool afterSpace = false;
	public string[,] highscoreList;
	/// <summary>
	/// Turned on only by a correct admin login. While it is on, the table shows a phone and email
	/// line under each row.
	/// </summary>
	private bool adminView;
	
	//input stuff
	public string letterInput;
	/// <summary>
	/// Each answer is copied here from letterInput when its step is confirmed. The buffer is then
	/// emptied for the next question.
	/// </summary>
	public string name;
	public string email;
	public string telefoonnummer;
	public string company;
	
	/// <summary>
	/// The first four values are entry steps, in the order the forward buttons move through them.
	/// highscore shows the table, and adminLogin asks for the admin word.
	/// </summary>
	public enum GameState
	{
		name,company,email,telefoomnummer, highscore	,	adminLogin
	}
	
	/// <summary>
	/// One table row. The web player format stores only seconds, moves, name and company, so
	/// phonenumber and email stay unset for rows loaded that way.
	/// </summary>
	private class ScoreObject {
		public string name;
		public string company;
		public string phonenumber;
		public string email;
		public int moves;
		public float seconds;
	}
	
	/// <summary>
	/// DemoSlide.submitNewScore is cleared here, so a later reload of this scene shows the table
	/// instead of asking for details again. The scores are loaded now only when no new score is
	/// pending, because SubmitScore loads them itself.
	/// </summary>
	void Awake()
	{
		scores = new List<ScoreObject>();
		highscoreList = new string[4,10];
		if (DemoSlide.submitNewScore) {
			DemoSlide.submitNewScore = false;
			currentGameState = GameState.name;	
		}
		else {
			StartCoroutine(LoadScores());	
		}
	}
	
	/// <summary>
	/// Escape quits the application from any state.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();	
		}	
	}
	
	/// <summary>
	/// OnGUI can run several times per frame, one call per GUI event. Key input is read only from
	/// KeyDown events, so each key press is handled once, while buttons and labels are drawn on
	/// every call.
	/// </summary>
	void OnGUI()
	{	
		bool enter = false;
		// All five text-entry states share the physical key handling, the keyboard image, the
		// input label and the on-screen keys below. Only the prompt and the forward and back
		// buttons differ further down.
		if (currentGameState == GameState.adminLogin || currentGameState == GameState.name || currentGameState == GameState.email || currentGameState == GameState.company || currentGameState == GameState.telefoomnummer) {
			// Return only sets the local enter flag, which the state blocks below treat like a
			// press on the forward button during this same call.
			if (Event.current.type == EventType.KeyDown) {
	            KeyCode editKey = Event.current.keyCode;
	            if(editKey == KeyCode.Return) {
	                enter = true;
	            }
	            else if(editKey == KeyCode.Backspace || editKey == KeyCode.Delete) {
	                RemoveLetter();
	            }
	            else {
	                string nChar = Event.current.character.ToString();
	                // KeyDown events for keys such as Shift carry the '\0' character. Those events
	                // are filtered out here, so only printable characters reach AddLetter.
	                if((nChar.Length == 1) && (nChar != string.Empty) && (nChar[0] != '\0')) {
	                    AddLetter(nChar);
	                }
	            }
	        }
			// Draw keyboard in all menu's
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), keyboardImage, ScaleMode.StretchToFill);
			// Echoes the shared buffer near the top of the screen, below the prompt label.
			GUI.Label(new Rect(0, Screen.height*.2f, Screen.width, Screen.height), letterInput, centerStyle2);
			
			// Each key is an invisible button (nullstyle, empty text) placed over the matching key
			// in keyboardImage. Positions and sizes are fractions of the screen size, so they stay
			// aligned when the image is stretched. For example, on a 1000x600 screen the "0" key
			// covers x 50 to 127 and y about 262 to 322.
			if (GUI.Button(
				new Rect((0.05f)*Screen.width, (0.437f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("0");
			}
			if (GUI.Button(
				new Rect((0.14f)*Screen.width, (0.437f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("1");
			}
			if (GUI.Button(
				new Rect((0.23f)*Screen.width, (0.437f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("2");
			}
			if (GUI.Button(
				new Rect((0.32f)*Screen.width, (0.437f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("3");
			}
			if (GUI.Button(
				new Rect((0.41f)*Screen.width, (0.437f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("4");
			}
			if (GUI.Button(
				new Rect((0.50f)*Screen.width, (0.437f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("5");
			}
			if (GUI.Button(
				new Rect((0.59f)*Screen.width, (0.437f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("6");
			}
			if (GUI.Button(
				new Rect((0.685f)*Screen.width, (0.437f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("7");
			}
			if (GUI.Button(
				new Rect((0.78f)*Screen.width, (0.437f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("8");
			}
			if (GUI.Button(
				new Rect((0.87f)*Screen.width, (0.437f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("9");
			}
			if (GUI.Button(
				new Rect((0.01f)*Screen.width, (0.55f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("q");
			}
			if (GUI.Button(
				new Rect((0.1f)*Screen.width, (0.55f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("w");
			}
			if (GUI.Button(
				new Rect((0.19f)*Screen.width, (0.55f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("e");
			}
			if (GUI.Button(
				new Rect((0.28f)*Screen.width, (0.55f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("r");
			}
			if (GUI.Button(
				new Rect((0.37f)*Screen.width, (0.55f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("t");
			}
			if (GUI.Button(
				new Rect((0.46f)*Screen.width, (0.55f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("y");
			}
			if (GUI.Button(
				new Rect((0.55f)*Screen.width, (0.55f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("u");
			}
			if (GUI.Button(
				new Rect((0.64f)*Screen.width, (0.55f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("i");
			}
			if (GUI.Button(
				new Rect((0.73f)*Screen.width, (0.55f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("o");
			}
			if (GUI.Button(
				new Rect((0.82f)*Screen.width, (0.55f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("p");
			}
			if (GUI.Button(
				new Rect((0.914f)*Screen.width, (0.55f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("_");
			}
			if (GUI.Button(
				new Rect((0.042f)*Screen.width, (0.66f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("a");
			}
			if (GUI.Button(
				new Rect((0.13f)*Screen.width, (0.66f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("s");
			}
			if (GUI.Button(
				new Rect((0.22f)*Screen.width, (0.66f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("d");
			}
			if (GUI.Button(
				new Rect((0.313f)*Screen.width, (0.66f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("f");
			}
			if (GUI.Button(
				new Rect((0.4f)*Screen.width, (0.66f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("g");
			}
			if (GUI.Button(
				new Rect((0.49f)*Screen.width, (0.66f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("h");
			}
			if (GUI.Button(
				new Rect((0.58f)*Screen.width, (0.66f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("j");
			}
			if (GUI.Button(
				new Rect((0.676f)*Screen.width, (0.66f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("k");
			}
			if (GUI.Button(
				new Rect((0.76f)*Screen.width, (0.66f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("l");
			}
			// This key is about twice as wide as a letter key, and it deletes a character instead
			// of adding one.
			if (GUI.Button(
				new Rect((0.85f)*Screen.width, (0.66f)*Screen.height, (0.15f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				RemoveLetter();
			}
			if (GUI.Button(
				new Rect((0.092f)*Screen.width, (0.775f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("z");
			}
			if (GUI.Button(
				new Rect((0.18f)*Screen.width, (0.775f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("x");
			}
			if (GUI.Button(
				new Rect((0.27f)*Screen.width, (0.775f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("c");
			}
			if (GUI.Button(
				new Rect((0.363f)*Screen.width, (0.775f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("v");
			}
			if (GUI.Button(
				new Rect((0.453f)*Screen.width, (0.775f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("b");
			}
			if (GUI.Button(
				new Rect((0.54f)*Screen.width, (0.775f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("n");
			}
			if (GUI.Button(
				new Rect((0.63f)*Screen.width, (0.775f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("m");
			}
			if (GUI.Button(
				new Rect((0.712f)*Screen.width, (0.775f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter(".");
			}
			if (GUI.Button(
				new Rect((0.802f)*Screen.width, (0.775f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("@");
			}
			if (GUI.Button(
				new Rect((0.892f)*Screen.width, (0.775f)*Screen.height, (0.077f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter("-");
			}
			// The wide space bar. afterSpace is set after AddLetter(" ") returns, because
			// AddLetter clears that flag. This way the following letter is capitalised. A space
			// typed on a physical keyboard does not set the flag.
			if (GUI.Button(
				new Rect((0.276f)*Screen.width, (0.893f)*Screen.height, (0.420f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				AddLetter(" ");
				afterSpace = true;
			}
		}
		
		
		// The first entry step. The forward area in the lower-right corner stores the buffer as
		// the name and moves on to company. This step has no back button.
		if (currentGameState == GameState.name) {
			GUI.Label(new Rect(0, Screen.height*.05f, Screen.width, Screen.height), "What is your name?", centerStyle);
			
			if (enter || GUI.Button(new Rect(0.714f*Screen.width, (0.893f)*Screen.height, (0.283f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				
				audio.PlayOneShot(clickSound);
				name = letterInput;
				letterInput = string.Empty;
				currentGameState = GameState.company;
			}
			
		}
		
		else if (currentGameState == GameState.company) {
			GUI.Label(new Rect(0, Screen.height*.05f, Screen.width, Screen.height), "What is your company?", centerStyle);
			
			if (enter || GUI.Button(new Rect(0.714f*Screen.width, (0.893f)*Screen.height, (0.283f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				
				audio.PlayOneShot(clickSound);
				company = letterInput;
				letterInput = string.Empty;
				// In a web player build, confirming the company submits straight away and skips
				// the email and phone steps. The email and telefoonnummer fields are passed to
				// SubmitScore as they stand.
				if (IsWebplayer()) {
					currentGameState = GameState.highscore;
					StartCoroutine(SubmitScore(name,company,telefoonnummer,email,DemoSlide.submitMoves,DemoSlide.submitSeconds));
				}
				else {
					currentGameState = GameState.email;
				}
			}
			
			// The back area in the lower-left corner returns to the previous step. The buffer is
			// not cleared or restored, so any text typed so far stays in it.
			if (GUI.Button(new Rect(0.01f*Screen.width, 0.893f*Screen.height, 0.26f*Screen.width, 0.1f*Screen.height), "", nullstyle)) {
				
				audio.PlayOneShot(clickSound);
				currentGameState = GameState.name;
			}
			
		}
		
		else if (currentGameState == GameState.email) {
			GUI.Label(new Rect(0, Screen.height*.05f, Screen.width, Screen.height), "What is your email address?", centerStyle);
			
			if (enter || GUI.Button(new Rect(0.714f*Screen.width, (0.893f)*Screen.height, (0.283f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				
				audio.PlayOneShot(clickSound);
				email = letterInput;
				letterInput = string.Empty;
				currentGameState = GameState.telefoomnummer;
			}
			
			if (GUI.Button(new Rect(0.01f*Screen.width, 0.893f*Screen.height, 0.26f*Screen.width, 0.1f*Screen.height), "", nullstyle)) {
				
				audio.PlayOneShot(clickSound);
				currentGameState = GameState.company;
			}
		}
		
		else if (currentGameState == GameState.telefoomnummer) {
			GUI.Label(new Rect(0, Screen.height*.05f, Screen.width, Screen.height), "What is your phone number?", centerStyle);
			
			// The final step. Confirming stores the phone number, switches to the table and starts
			// SubmitScore. The table draws from the list that is there until the reload and save
			// finish.
			if (enter || GUI.Button(new Rect(0.714f*Screen.width, (0.893f)*Screen.height, (0.283f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				
				telefoonnummer = letterInput;
				letterInput = string.Empty;
				currentGameState = GameState.highscore;
				StartCoroutine(SubmitScore(name,company,telefoonnummer,email,DemoSlide.submitMoves,DemoSlide.submitSeconds));
			}
			
			if (GUI.Button(new Rect(0.01f*Screen.width, 0.893f*Screen.height, 0.26f*Screen.width, 0.1f*Screen.height), "", nullstyle)) {
				
				audio.PlayOneShot(clickSound);
				currentGameState = GameState.email;
			}	
		}
		
		else if (currentGameState == GameState.adminLogin) {
			GUI.Label(new Rect(0, Screen.height*.05f, Screen.width, Screen.height), "Please login or press back to cancel.", centerStyle);
			
			if (enter || GUI.Button(new Rect(0.714f*Screen.width, (0.893f)*Screen.height, (0.283f)*Screen.width, (0.1f)*Screen.height), "", nullstyle)) {
				// The input is lowercased before the comparison, so the admin word is accepted in
				// any letter case. A wrong entry only clears the buffer and stays on the login
				// screen.
				if (letterInput.ToLower() == "benefits") {
					adminView = true;
					letterInput = string.Empty;
					currentGameState = GameState.highscore;
				}
				else {
					letterInput = string.Empty;	
				}
			}
			
			if (GUI.Button(new Rect(0.01f*Screen.width, 0.893f*Screen.height, 0.26f*Screen.width, 0.1f*Screen.height), "", nullstyle)) {
				
				audio.PlayOneShot(clickSound);
				currentGameState = GameState.highscore;
			}	
		}
		
		
		// This block is a separate if, not part of the else chain above. A state change made
		// earlier in this same call is therefore drawn right away.
		if (currentGameState == GameState.highscore) {
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), highscoreImage, ScaleMode.StretchToFill);
			// Everything below the top fifth of the screen acts as one invisible button that
			// reloads scene 0.
			if (GUI.Button(new Rect(0, Screen.height*.2f, Screen.width, Screen.height*.8f), "", nullstyle)) {
				//restart game
				audio.PlayOneShot(clickSound);
				Application.LoadLevel(0);
			}
			
			
			// The top-right corner opens the admin login, but only outside a web player. The web
			// player list carries no phone or email to reveal.
			if (!Application.isWebPlayer && GUI.Button(new Rect(Screen.width - Screen.width*.2f, 0, Screen.width*.2f, Screen.height*.2f), "", nullstyle)) {
				//We're not webplayer so you're admin
				currentGameState = GameState.adminLogin;
			}
			
			// Draws ten rows at a fixed vertical step. Row j starts at 0.274 + j*0.0515 of the
			// screen height, so row 9 sits at about 0.738. Rows beyond the list length show
			// placeholders from the Get* helpers.
			for (int j = 0; j < 10; j++) {
				GUI.Label(new Rect(Screen.width * 0.131f, Screen.height * (0.274f + (j * 0.0515f)), Screen.width * 0.25f, Screen.height * 0.04f), GetName(j), nullstyle);
				GUI.Label(new Rect(Screen.width * 0.41f, Screen.height * (0.274f + (j * 0.0515f)), Screen.width * 0.25f, Screen.height * 0.04f), GetCompany(j), nullstyle);
				GUI.Label(new Rect(Screen.width * 0.765f, Screen.height * (0.274f + (j * 0.0515f)), Screen.width * 0.25f, Screen.height * 0.04f), GetTime(j), nullstyle);
				GUI.Label(new Rect(Screen.width * 0.865f, Screen.height * (0.274f + (j * 0.0515f)), Screen.width * 0.25f, Screen.height * 0.04f), GetMoves(j), nullstyle);
				// The admin line sits 0.02 of the screen height below its row, under the name and
				// company columns.
				if (adminView) {
					GUI.Label(new Rect(Screen.width * 0.15f, Screen.height * (0.294f + (j * 0.0515f)), Screen.width * 0.25f, Screen.height * 0.04f), GetPhone(j), nullstyle);
					GUI.Label(new Rect(Screen.width * 0.43f, Screen.height * (0.294f + (j * 0.0515f)), Screen.width * 0.25f, Screen.height * 0.04f), GetEmail(j), nullstyle);
				}
			}
		}
		

	}
	
	/// <summary>
	/// Runs as a coroutine because LoadScores may wait on a web request. The list is reloaded
	/// first, so the new entry is inserted into the latest stored scores, not into a copy left over
	/// from when the scene opened.
	/// </summary>
	private IEnumerator SubmitScore(string name, string company, string phonenumber, string email, int moves, float seconds) {
		
		// Rejects any result with one move or less, or one second or less, before anything is
		// loaded or written.
		if (moves <= 1 || seconds <= 1.0f) {
			Debug.LogError("ERROR: invalid score submit moves-"+moves+" sec="+seconds);	
			yield break;
		}
		Debug.Log("SUBMIT");
		//get latest scores
		yield return StartCoroutine(LoadScores());
		//a list that could not be read is not saved over
		if (scoresLoadFailed) {
			Debug.LogError("ERROR: scores not loaded, score not submitted");
			yield break;
		}
		
		//create score object
		ScoreObject score = new ScoreObject();
		score.name = name;
		score.company = company;
		score.phonenumber = phonenumber;
		score.email = email;
		score.moves = moves;
		score.seconds = seconds;
		
		//get position
		int pos = GetPosition(seconds);
		
		// GetPosition returns -1 when no stored time is greater, and that always happens on an
		// empty list. In both cases the entry is appended at the end.
		if (pos == -1 || scores.Count < 1) {
			scores.Add(score);	
		}
		else {
			scores.Insert(pos, score);	
		}
		
		Debug.Log("SUBMIT: "+scores.Count);
		
		// Writes back the whole list, new entry included. The web player branch writes only its
		// first ten rows.
		SaveScores();	
	}	
	
	/// <summary>
	/// Refills scores from the store that matches the build type. The list is cleared before it is
	/// filled, so repeated calls never duplicate rows.
	/// </summary>
	private IEnumerator LoadScores() {
		if (IsWebplayer()) {
			//webplayer
			
			WWW www = new WWW(SlidingGame.submitURL);
			yield return www;
			// The flag is set before the body is parsed. On a failed request the list is still
			// cleared and filled from whatever text came back, but SubmitScore will not save over
			// it.
			scoresLoadFailed = www.error != null;
			scores.Clear();
			//30#8#test#test
			string[] lines = www.text.Split('\n');
			foreach(string line in lines) {
				string[] data = line.Split('#');
				// Lines without exactly four fields are skipped, which includes the empty piece
				// after the final newline.
				if (data.Length == 4) {
					ScoreObject score = new ScoreObject();
					score.name = data[2];
					score.company = data[3];
					// The "0" prefix lets an empty field parse as 0 instead of throwing. For
					// example "" becomes "0" and "12" becomes "012", which is 12. Seconds are
					// parsed as an integer, so the web list keeps whole seconds only.
					score.moves = int.Parse("0"+data[1]);
					score.seconds = int.Parse("0"+data[0]);
					scores.Add(score);
				}
			}
			Debug.Log("Loaded: "+www.text+ " loaded="+scores.Count);
		}
		else {
			//normal
			scores.Clear();
			//load in un-sorted order , if not found break
			int j = 1;
			// Keys are numbered from 1, and loading stops at the first number that has no scoreE_
			// key. The moves key therefore marks whether a slot exists. Missing text keys read as
			// "-" and missing numbers as -1.
			while(true) {
				if (PlayerPrefs.HasKey("scoreE_"+j)) {
					Debug.Log("loadpos:"+j);
					ScoreObject score = new ScoreObject();
					score.name = PlayerPrefs.GetString("scoreA_"+j, "-");
					score.company = PlayerPrefs.GetString("scoreB_"+j, "-");
					score.phonenumber = PlayerPrefs.GetString("scoreC_"+j, "-");
					score.email = PlayerPrefs.GetString("scoreD_"+j, "-");
					score.moves = PlayerPrefs.GetInt("scoreE_"+j, -1);
					score.seconds = PlayerPrefs.GetFloat("scoreF_"+j, -1);
					
					scores.Add(score);
				}
				else {
					break;	
				}	
				j++;
			}
		}
		
		
		yield break;
		
	}
	
	//=============================================================================
	
	//webplayer or not
	bool IsWebplayer() {
		return Application.isWebPlayer;	
	}
	
	
	/// <summary>
	/// Posts the new list as writeNew together with an MD5 hex digest of the same text as check.
	/// The server reply and any error are only logged.
	/// </summary>
	IEnumerator WebplayerSaveOutput(string output) {
		
		string check = Md5Sum(output);
		WWWForm form = new WWWForm();
        form.AddField("writeNew",output);
	    form.AddField("check", check);
        WWW www = new WWW(SlidingGame.submitURL, form);
	    yield return www;
        Debug.Log("saved scores:"+www.error+" "+www.text);
	}
	
	/// <summary>
	/// Hashes the UTF-8 bytes of the text with MD5 and returns the digest as lowercase hexadecimal.
	/// </summary>
	public string Md5Sum(string strToEncrypt)
	{
	    System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
	    byte[] bytes = ue.GetBytes(strToEncrypt);
	 
	    // hash bytes
	    System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
	    byte[] hashBytes = md5.ComputeHash(bytes);
	
	    // Convert the hashed bytes to a string (base 16)
	    string hashString = string.Empty;
	
	    for (int i = 0; i < hashBytes.Length; i++)
	    {
	        // Convert.ToString with base 16 drops a leading zero, so each byte is padded to two
	        // digits. For example 10 becomes "a" and then "0a". The 16 digest bytes give 32
	        // characters.
	        hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
	    }
	
	    // MD5 output is always 16 bytes, so the string is already 32 characters long at this
	    // point.
	    return hashString.PadLeft(32, '0');
	}
	
	
	
	//=============================================================================
	
	private void SaveScores() {
		// Writes scores in their current list order, which is the sorted order, so the next
		// LoadScores reads them back already sorted.
		if (IsWebplayer()) {
			//webplayer	
			string output = string.Empty;
			int count = 0;
			foreach( ScoreObject score in scores) {
				// Only the first ten rows are written, matching the ten table rows.
				if (count == 10)
					break;
				output += (int)score.seconds + "#";
				output += score.moves + "#";
				// '#' and newlines are removed from name and company because they are the field
				// and line separators. If they were left in, the line would not split into four
				// fields and LoadScores would skip it.
				output += score.name.Replace("#",string.Empty).Replace("\n", string.Empty) + "#";
				output += score.company.Replace("#", string.Empty).Replace("\n", string.Empty)  + "\n";
				count++;
			}
			StartCoroutine(WebplayerSaveOutput(output));
		}
		else {
			//normal
			int j = 1;
			// Writes slots 1 to scores.Count in list order. Slots above the new count are left as
			// they were.
			foreach(ScoreObject score in scores) {
				PlayerPrefs.SetString("scoreA_"+j, score.name);
				PlayerPrefs.SetString("scoreB_"+j, score.company);
				PlayerPrefs.SetString("scoreC_"+j, score.phonenumber);
				PlayerPrefs.SetString("scoreD_"+j, score.email);
				PlayerPrefs.SetInt("scoreE_"+j, score.moves);
				PlayerPrefs.SetFloat("scoreF_"+j, score.seconds);
		
				Debug.Log("saved "+j);
				j++;	
			}
		}
		
	}
	
	/// <summary>
	/// Returns the index of the first stored time strictly greater than seconds, or -1 if there is
	/// none. For example, with times 10, 20, 30 a new 25 gets index 2 and a new 35 gets -1. A new
	/// 20 also gets 2, so an equal time is placed after the entries that already have it.
	/// </summary>
	private int GetPosition(float seconds) {
		int pos = -1;
		for(int j = 0; j < scores.Count; j++) {
			if (scores[j].seconds > seconds) {
				pos = j;
				break;
			}			
		}
		Debug.Log(seconds+" is position:"+pos);
		return pos;
	}
	
	
	/// <summary>
	/// Appends one character to the shared buffer and plays the click.
	/// </summary>
	private void AddLetter(string letter)
	{
		// The buffer is capped at 70 characters. Key presses beyond the cap are ignored silently,
		// with no sound.
		if (letterInput.Length >= 70) {
			return;	
		}
        // The first character and the first one after the space bar are uppercased. For example,
        // typing a, n, space bar, b gives "An B".
        if ((letterInput == string.Empty) || (afterSpace)) {
            string capsLetter = letter.ToUpper();
            letterInput += capsLetter;
            afterSpace = false;
        }
        else {
            letterInput += letter;
        }
        audio.PlayOneShot(clickSound);
		
    }
	
    /// <summary>
    /// Deletes the last character. An empty buffer is left unchanged, and no sound plays in that
    /// case.
    /// </summary>
    private void RemoveLetter()
	{
		if (letterInput != string.Empty) {
			letterInput = letterInput.Remove(letterInput.Length - 1);
			audio.PlayOneShot(clickSound);
		}
    }
	
	/// <summary>
	/// Returns a dash placeholder for rows past the end of the list and for empty names. The
	/// company, time and moves helpers below work the same way.
	/// </summary>
	private string GetName(int i) {
		if (i >= scores.Count || scores[i].name == string.Empty) {
			return "-------";
		}
		return scores[i].name;
	}
	
	private string GetCompany(int i) {
		if (i >= scores.Count || scores[i].company == string.Empty) {
			return "-------";
		}
		return scores[i].company;
	}
	
	/// <summary>
	/// Unlike the table columns, the admin-only phone and email fields return an empty string
	/// instead of a placeholder.
	/// </summary>
	private string GetPhone(int i) {
		if (i >= scores.Count || scores[i].phonenumber == string.Empty) {
			return string.Empty;
		}
		return scores[i].phonenumber;
	}
	
	private string GetEmail(int i) {
		if (i >= scores.Count || scores[i].email == string.Empty) {
			return string.Empty;
		}
		return scores[i].email;
	}
	
	/// <summary>
	/// A time of exactly 0 counts as missing. That covers a web row whose seconds field was empty.
	/// </summary>
	private string GetTime(int i) {
		if (i >= scores.Count || scores[i].seconds == 0.0f) {
			return "-------";	
		}
		// Rounds to two decimals. For example, 12.346 becomes 1234.6, then 1235, then 12.35.
		return (Mathf.Round(scores[i].seconds*100)/100f).ToString();
	}
	
	/// <summary>
	/// A stored move count of 0 shows the placeholder. A missing PlayerPrefs value of -1 is shown
	/// as is.
	/// </summary>
	private string GetMoves(int i) {
		if (i >= scores.Count  || scores[i].moves == 0) {
			return "-------";	
		}
		return scores[i].moves.ToString();
	}
	
	
}
