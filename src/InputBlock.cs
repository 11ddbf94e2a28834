/*
 * Stores user-entered text as id/value records in a serialized list. GetUserInput returns an empty
 * string when the key is missing or its value is null. SetUserInput updates the matching record or
 * appends a new one, and ignores an empty key.
 */
using System.Collections.Generic;
using System.Linq;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<InputBlock>))]
public class InputBlock
{
	[ExtendedDataMember("l")]
	public List<InputSaveItem> list;

	public string GetUserInput(string key)
	{
		InputSaveItem inputSaveItem = list.FirstOrDefault((InputSaveItem x) => key.Equals(x.id));
		// Both a missing record and a stored null value come back as an empty string.
		return (inputSaveItem != null) ? (inputSaveItem.value ?? string.Empty) : string.Empty;
	}

	public void SetUserInput(string key, string value)
	{
		// Only the exact empty string is rejected here.
		if (!(key == string.Empty))
		{
			InputSaveItem inputSaveItem = list.FirstOrDefault((InputSaveItem x) => key.Equals(x.id));
			if (inputSaveItem == null)
			{
				list.Add(new InputSaveItem
				{
					id = key,
					value = value
				});
			}
			else
			{
				inputSaveItem.value = value;
			}
		}
	}
}
[TypeSerializer(typeof(ExtendedSaveItemSerializer<InputSaveItem>))]
public class InputSaveItem
{
	[ExtendedDataMember("i")]
	public string id;

	[ExtendedDataMember("v")]
	public string value;
}
