/*
 * Runs the sliding puzzle: Start builds a solved board 3 + difficulty cells a side and shuffles it
 * by random slides, then OnGUI draws tiles as buttons and slides a clicked one. A solve leaves
 * moves and seconds in the statics, sets the menu state and shows a full-screen button to level 2.
 */
using UnityEngine;

public class DemoSlide : MonoBehaviour
{
	// Read by Highscores in level 2.
	public static bool submitNewScore;
	public static int submitMoves;
	public static float submitSeconds;
	
	public GUIStyle nullstyle;
	public AudioClip clickSound;
	
	private int size;
	private int[] tiles;
	private int moves;
	private float startTime;
	private bool solved;
	
	void Start ()
	{
		size = 3 + (int)SlidingGame.currentDifficulty;
		// Tiles 1 .. n*n-1 in order, 0 is the gap, last.
		tiles = new int[size * size];
		for (int i = 0; i < tiles.Length; i++) {
			tiles[i] = (i + 1) % tiles.Length;
		}
		// Random legal slides keep it solvable.
		for (int i = 0; i < 1000 || IsSolved (); i++) {
			Slide (Random.Range (0, tiles.Length));
		}
		moves = 0;
		startTime = Time.time;
	}
	
	void OnGUI ()
	{
		if (solved && GUI.Button (new Rect (0, 0, Screen.width, Screen.height), "", nullstyle))
		{
			Application.LoadLevel (2);
		}
		float width = Screen.width / (float)size;
		float height = Screen.height / (float)size;
		for (int i = 0; i < tiles.Length; i++) {
			if (tiles[i] == 0) {
				continue;
			}
			// Button comes first so the tile is drawn each repaint; the slide is tried only on its
			// click while playing.
			if (GUI.Button (new Rect ((i % size) * width, (i / size) * height, width, height), tiles[i].ToString ())
				&& SlidingGame.currentGameState == SlidingGame.GameState.PlayGame && Slide (i))
			{
				audio.PlayOneShot (clickSound);
				moves++;
				if (IsSolved ()) {
					SlidingGame.currentGameState = SlidingGame.GameState.Main;
					solvedanimation.SP.SolvedAnimation ();
					submitNewScore = true;
					submitMoves = moves;
					submitSeconds = Time.time - startTime;
					solved = true;
				}
			}
		}
	}
	
	// Slides tile i into the gap if it is beside it.
	private bool Slide (int i)
	{
		int gap = System.Array.IndexOf (tiles, 0);
		// With size 3 and the gap at 4, cell 1 gives 1+0 and slides, cell 0 gives 1+1 and the gap
		// itself 0.
		if (Mathf.Abs (i / size - gap / size) + Mathf.Abs (i % size - gap % size) != 1) {
			return false;
		}
		tiles[gap] = tiles[i];
		tiles[i] = 0;
		return true;
	}
	
	private bool IsSolved ()
	{
		for (int i = 0; i < tiles.Length - 1; i++) {
			if (tiles[i] != i + 1) {
				return false;
			}
		}
		return true;
	}
}
