/*
 * Holds two materials, a layer mask and a validity flag.
 */
using UnityEngine;

public class SliderMain : MonoBehaviour
{
	public Material grid;
	private bool _isValid;

	public bool isValid{
		get {
			return _isValid;
		}
	}

	public Material puzzle;

	private void Start ()
	{
		_isValid = true;
	}
	
	/// <summary>
	/// Equals 31, with bits set for layers 0 through 4.
	/// </summary>
	public int layerMask = (1 << 5) - 1;
}
