/*
 * Keeps a serialized list of per-character save records, matched to characters by name.
 * UpdateCharactersData copies live scene state from GameController's characters into records that
 * already exist, and drops the records of characters marked IgnoreSave. It never adds records.
 * AddCharactersData inserts or refreshes a record from an ICachedCharacter, using the
 * CreateSaveItem extension for new ones. When this block is not the one held by
 * StorageController's SavesData.CB, skin changes are also copied into that block's record of the
 * same name.
 */
using System.Collections.Generic;
using System.Linq;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<CharactersBlock>))]
public class CharactersBlock
{
	/// <summary>
	/// No method here creates this list, so it must be non-null before any of them runs.
	/// </summary>
	[ExtendedDataMember("l")]
	public List<CharacterSaveItem> CharactersData;

	public void UpdateCharactersData()
	{
		Dictionary<string, CharacterSystem.BaseCharacter> allCharacters = MonoSingleton<GameController>.Instance.Characters.GetAllCharacters(false);
		foreach (KeyValuePair<string, CharacterSystem.BaseCharacter> mChar in allCharacters)
		{
			// A null value means the character is listed but not present in the scene. It is
			// skipped, so its saved record keeps its old values.
			if (mChar.Value == null)
			{
				if (ResourceManager.GetGeneralSettings().DebugMode)
				{
					UnityEngine.Debug.LogFormat("Character {0} has in charactersList, but not been in the scene", mChar);
				}
				continue;
			}
			// Only the first record with a matching name is refreshed. Characters with no record
			// are not added here; that is AddCharactersData's job.
			CharacterSaveItem charSaveItem = CharactersData.FirstOrDefault((CharacterSaveItem x) => mChar.Key.Equals(x.Name));
			if (charSaveItem != null)
			{
				// A character flagged to be ignored loses its record entirely rather than having
				// it refreshed.
				if (mChar.Value.IgnoreSave)
				{
					CharactersData.Remove(charSaveItem);
					continue;
				}
				if (mChar.Value.IgnoreSave && mChar.Value.MovementController != null && mChar.Value.MovementController.IsDeleteAfterMove)
				{
					CharactersData.Remove(charSaveItem);
					continue;
				}
				charSaveItem.SetPosition(mChar.Value.GetPosition());
				charSaveItem.SetRotation(mChar.Value.GetRotation());
				charSaveItem.IdleEnabled = mChar.Value.CharacterAI != null && mChar.Value.CharacterAI.IsEnabledInSave;
				charSaveItem.PrefabName = mChar.Value.gameObject.name;
				charSaveItem.CurrentSkin = mChar.Value.GetCurrentCharacterSkin();
				// This only applies when this block is a separate instance from the stored CB
				// block. The current skin is then pushed into CB's record of the same name, and
				// only if it differs.
				if (MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.SavesData.CB != this && MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.SavesData.CB.IsCharacterInCacheByName(charSaveItem.Name))
				{
					CharacterSaveItem characterFromCache = MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.SavesData.CB.GetCharacterFromCache(charSaveItem.Name);
					if (characterFromCache.CurrentSkin != charSaveItem.CurrentSkin)
					{
						characterFromCache.CurrentSkin = charSaveItem.CurrentSkin;
					}
				}
				// The Unity object truth test treats a missing or destroyed AnimController as
				// false, so an empty string is saved in that case.
				charSaveItem.AnimBoolParameter = (mChar.Value.AnimController ? mChar.Value.AnimController.GetCurrentBoolParameter() : string.Empty);
			}
		}
	}

	/// <summary>
	/// Insert-or-refresh by character name. A new name gets a fresh record from CreateSaveItem; an
	/// existing one has every tracked field overwritten with the character's current values.
	/// </summary>
	public void AddCharactersData(ICachedCharacter chr)
	{
		CharacterSaveItem characterSaveItem = CharactersData.FirstOrDefault((CharacterSaveItem x) => chr.GetCharacterName().Equals(x.Name));
		if (characterSaveItem == null)
		{
			characterSaveItem = chr.CreateSaveItem();
			CharactersData.Add(characterSaveItem);
		}
		else
		{
			characterSaveItem.PrefabName = chr.GetPrefabName();
			characterSaveItem.CurrentSkin = chr.GetCurrentCharacterSkin();
			characterSaveItem.IdleEnabled = chr.IsIdleEnabled();
			characterSaveItem.SetPosition(chr.GetPosition());
			characterSaveItem.SetRotation(chr.GetRotation());
			characterSaveItem.AnimBoolParameter = chr.GetAnimBoolParam();
			characterSaveItem.IsDisabledOnScene = chr.IsDisabledOnScene;
		}
	}

	public bool IsCharacterInCacheByName(string name)
	{
		// This uses Equals on the given name, while GetCharacterFromCache uses ==. For two strings
		// both compare by value.
		return CharactersData.Exists((CharacterSaveItem x) => name.Equals(x.Name));
	}

	public CharacterSaveItem GetCharacterFromCache(string name)
	{
		return CharactersData.FirstOrDefault((CharacterSaveItem x) => x.Name == name);
	}

	/// <summary>
	/// RemoveAll drops every record with this name, including duplicates, not just the first.
	/// </summary>
	public void RemoveCharacterFromCache(CharacterSystem.BaseCharacter chr)
	{
		CharactersData.RemoveAll((CharacterSaveItem x) => chr.characterName.Equals(x.Name));
	}
}
public static class CharactersExtention
{
	/// <summary>
	/// Builds a new record from the character's current name, prefab, skin, idle state, position,
	/// rotation, animation parameter and scene-disabled flag.
	/// </summary>
	public static CharacterSaveItem CreateSaveItem(this ICachedCharacter chr)
	{
		CharacterSaveItem characterSaveItem = new CharacterSaveItem
		{
			Name = chr.GetCharacterName(),
			PrefabName = chr.GetPrefabName(),
			CurrentSkin = chr.GetCurrentCharacterSkin(),
			IdleEnabled = chr.IsIdleEnabled()
		};
		characterSaveItem.SetPosition(chr.GetPosition());
		characterSaveItem.SetRotation(chr.GetRotation());
		characterSaveItem.AnimBoolParameter = chr.GetAnimBoolParam();
		characterSaveItem.IsDisabledOnScene = chr.IsDisabledOnScene;
		return characterSaveItem;
	}
}
