/*
 * Puts a star beside a goal's line in a goal list by prefixing starText with one newline per line
 * above it.
 */
using UnityEngine;
using TMPro;
public class NewItemStar : MonoBehaviour
{
	public Goal goal;
	public TMP_Text goalListText;
	public TMP_Text starText;
	public string starCharacter;

	void Refresh()
	{
		if (goal == null)
		{
			starText.enabled = false;
			return;

		}
		if (goal.hidden)
		{
			starText.enabled = false;
		}
		else
		{
			starText.enabled = true;
			int lineNumber = GetLineNumber(goal.popUpString, goalListText);
			starText.text = new string('\n', lineNumber) + starCharacter;
		}
	}

	public static int GetLineNumber(string span, TMP_Text tmpText)
	{
		tmpText.ForceMeshUpdate();
		string parsedText = tmpText.GetParsedText();
		int index = parsedText.IndexOf(span);
		if (index < 0)
		{
			Debug.LogWarning("star text span not found: " + span + " from text: " + parsedText);
			return 0;
		}
		int lineNumber = tmpText.textInfo.characterInfo[index].lineNumber;
		return lineNumber;
	}

	private void OnEnable()
	{
		Refresh();
	}
}
