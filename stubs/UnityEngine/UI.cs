// A stand-in for Unity's UI (UnityEngine.UI), not Unity's code: the members that src/ and host/ call.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Slider : Component
	{
		/// <summary>
		/// Unclamped here; Unity clamps value to the slider's range.
		/// </summary>
		public float value;
		public float maxValue;
	}
}
