using System.Collections.Generic;
using Assets.Scripts.Core;
using CharacterSystem;

/// <summary>
/// The garden characters by name. Characters register themselves when they appear; an entry whose
/// object was destroyed with its scene stays and reads as null.
/// </summary>
public class CharactersController : BaseGameUnit
{
    private readonly Dictionary<string, BaseCharacter> _characters = new Dictionary<string, BaseCharacter>();

    private readonly List<BaseCharacter> _disabled = new List<BaseCharacter>();

    public override void OnGameReset()
    {
        _characters.Clear();
        _disabled.Clear();
    }

    /// <summary>
    /// A character with a name seen before replaces the earlier one.
    /// </summary>
    public void AddCharacter(BaseCharacter character)
    {
        _characters[character.characterName] = character;
    }

    /// <summary>
    /// onlyActive leaves out destroyed and hidden characters.
    /// </summary>
    public Dictionary<string, BaseCharacter> GetAllCharacters(bool onlyActive)
    {
        Dictionary<string, BaseCharacter> result = new Dictionary<string, BaseCharacter>();
        foreach (KeyValuePair<string, BaseCharacter> pair in _characters)
        {
            if (!onlyActive || (pair.Value != null && pair.Value.gameObject.activeSelf))
            {
                result.Add(pair.Key, pair.Value);
            }
        }
        return result;
    }

    public BaseCharacter GetCharacterByName(string characterName)
    {
        BaseCharacter character;
        return _characters.TryGetValue(characterName, out character) && character != null ? character : null;
    }

    /// <summary>
    /// Hides the shown characters (while match-3 covers the garden); EnableCharacters shows them again.
    /// </summary>
    public void DisableCharacters()
    {
        foreach (BaseCharacter character in GetAllCharacters(true).Values)
        {
            character.gameObject.SetActive(false);
            _disabled.Add(character);
        }
    }

    public void EnableCharacters()
    {
        foreach (BaseCharacter character in _disabled)
        {
            if (character != null)
            {
                character.gameObject.SetActive(true);
            }
        }
        _disabled.Clear();
    }

    /// <summary>
    /// Back from match-3, each character's idle is switched as its save entry says.
    /// </summary>
    public void LoadAfterMatch3Idles()
    {
        foreach (BaseCharacter character in GetAllCharacters(true).Values)
        {
            CharacterSaveItem item = StorageController.Instance.SavesData.GetCharacterSaveFromCache(character.characterName);
            if (item != null && character.CharacterAI != null)
            {
                character.CharacterAI.IsEnabledInSave = item.IdleEnabled;
            }
        }
    }
}
