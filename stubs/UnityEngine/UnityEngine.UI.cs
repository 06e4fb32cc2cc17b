// Stand-in for Unity's UI components (UnityEngine.UI), not Unity: only what src/ calls.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}

	public class InputField : Behaviour
	{
		public string text = "";

		// focus: the player's "type" command always types into the scene's inputField
		public void Select ()
		{
		}

		public void ActivateInputField ()
		{
		}
	}
}
