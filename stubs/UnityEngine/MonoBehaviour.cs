// Stand-in for Unity's MonoBehaviour and the assets and components the scripts hand around: art and sound are
// blank placeholders, a sound played prints "sound" and an animation played prints "animation".
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		public AudioSource audio {
			get { return new AudioSource (); }
		}

		public Animation animation {
			get { return new Animation (); }
		}

		// Runs the routine to its end at once; what it yields (a WWW, a nested routine) is done already.
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			while (routine.MoveNext ()) {
			}
			return new Coroutine ();
		}
	}

	public class Coroutine
	{
	}

	public class AudioSource
	{
		public void PlayOneShot (AudioClip clip)
		{
			Application.output.WriteLine ("sound");
		}
	}

	public class Animation
	{
		public void Play ()
		{
			Application.output.WriteLine ("animation");
		}
	}

	public class AudioClip
	{
	}

	public class Texture2D
	{
	}

	public class Material
	{
	}

	public class GUIStyle
	{
	}
}
