/*
 * Draws the title menu with immediate-mode GUI. It shows a loading percentage until levels 0 to 2
 * can be loaded, then buttons that load level 1 to play or level 2. Awake stores this instance in
 * the static SP and resets the static difficulty and score path for other scripts. Escape quits
 * the application.
 */
using UnityEngine;

public class SlidingGame : MonoBehaviour
{
	public Texture2D mainImage;
	public static SlidingGame SP = null;
	public GUIStyle nullstyle;
	public AudioClip clickSound;
	public int Grootte;
	public enum GameState
	{
		Main,	
		PlayGame
	}
	
	public static GameState currentGameState;
	
	public enum Difficulty
	{
		Easy,
		Medium,
		Hard
	}
	
	public static Difficulty currentDifficulty;
	public static string submitURL;

	void Awake ()
	{
		SP = this;
		submitURL = Application.dataPath + "/scores.php";
		Grootte = 1;
		currentDifficulty = Difficulty.Easy;
	}

	void OnGUI ()
	{
		if (!Application.CanStreamedLevelBeLoaded(0) || !Application.CanStreamedLevelBeLoaded(1) || !Application.CanStreamedLevelBeLoaded(2))
		{
			GUILayout.BeginArea (new Rect (0, 0, Screen.width, Screen.height));
			GUILayout.FlexibleSpace ();
			
			GUILayout.BeginHorizontal ();
			GUILayout.FlexibleSpace ();
			// Only level 2's progress is shown; 0.456 truncates to 45%.
			GUILayout.Label ("Loading: " + (int)(Application.GetStreamProgressForLevel(2) * 100) + "%", nullstyle);
			GUILayout.FlexibleSpace ();
			GUILayout.EndHorizontal ();
			
			GUILayout.FlexibleSpace ();
			GUILayout.EndArea ();
			return;
		}
		
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), mainImage, ScaleMode.StretchToFill);
		if (!Application.isWebPlayer) {
			// Outside the web player, an unlabeled button fills the top-right fifth of the screen.
			if (GUI.Button (new Rect (Screen.width - 0.2f * Screen.width, 0, 0.2f * Screen.width, 0.2f * Screen.height), string.Empty, nullstyle))
			{
				Application.LoadLevel(2);
			}
		}
		else {
			if (GUI.Button (new Rect (Screen.width - 0.35f * Screen.width, Screen.height * 0.75f, 0.35f * Screen.width, 0.2f * Screen.height), "Highscores", nullstyle))
			{
				Application.LoadLevel(2);
			}
		}
		// This invisible center button spans 40–60% of the width and 22–52% of the height.
		if (GUI.Button (new Rect (0.4f * Screen.width, 0.22f * Screen.height, 0.2f * Screen.width, 0.3f * Screen.height), string.Empty, nullstyle))
		{
			audio.PlayOneShot(clickSound);
			// The static state is set before loading, so code in level 1 can read PlayGame.
			currentGameState = GameState.PlayGame;
			Application.LoadLevel (1);
		}
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
			Application.Quit ();
	}
}
