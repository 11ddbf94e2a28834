/*
 * Holds a single mail name in a plain serializable class.
 */
using System;

[Serializable]
public class MailSaveItem
{
	public string Name;
}
