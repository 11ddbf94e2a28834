/*
 * Fills an inbox row for a server letter and removes the row on acceptance. OnOriginSet shows the
 * sender name and formats the text with its arguments, either through a localization key or from
 * the letter's own text. OnButtonClick accepts the letter, and OnResponce removes the row whatever
 * the result.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class UIServerLetterItem : UIRequestItem
{
	public GameObject giftIcon;

	protected const char sheetSepareterChar = '&';

	protected string subject;
	protected string baseText;
	protected bool isLetter;

	protected string sheetTitle;
	protected string key;

	
	private ServerLetterInfo.BaseLetterInfo data;

	public override void OnButtonClick()
	{
		var info = Origin as ServerLetterInfo;
		info.Accept(OnResponce);
	}
	
	private void OnResponce(bool ok)
	{
		Origin.Remove();
		InboxContainer.Remove(this);
		gameObject.SetActive(false);
	}

	protected override void OnOriginSet()
	{
		var request = Origin as ServerLetterInfo;

		// With a non-letter origin the item is hidden.
		if (request == null)
		{
			InboxContainer.Remove(this);
			gameObject.SetActive(false);
			return;
		}

        data = request.info;

        NameTextElement.text = request.name;

        // Empty text leaves the operation label as it was.
        if (!string.IsNullOrEmpty(data.text))
        {
            baseText = request.info.text;
            if (!request.info.isLetter)
            {
                // Text is split at the first '&' into sheet and key, so "Common&Greeting" reads
                // key Greeting from sheet Common. The text must contain '&', because IndexOf gives
                // -1 otherwise and Substring throws.
                int sheetTitleIndex = baseText.IndexOf(sheetSepareterChar);
                sheetTitle = baseText.Substring(0, sheetTitleIndex);
                key = baseText.Substring(sheetTitleIndex + 1);
                OperationTextElement.text =
                    string.Format(Language.Get(key, sheetTitle), data.args);

                isLetter = false;
            }
            else
            {
                // The first character is dropped before formatting.
                baseText = baseText.Remove(0, 1);
				OperationTextElement.text = string.Format(baseText, data.args);

                isLetter = true;
            }
        }

    }

}
