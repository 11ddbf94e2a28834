using Assets.Scripts.Core;
using CharacterSystem;

/// <summary>
/// Shows the pets the player owns: a pet is owned once the save holds its character entry.
/// </summary>
public class PetsController : BaseGameUnit
{
    public override void OnGameReset()
    {
        RefreshPets();
    }

    public void RefreshPets()
    {
        GameController game = GameController.Instance;
        if (game.Characters == null || StorageController.Instance.SavesData == null)
        {
            return;
        }
        foreach (BaseCharacter character in game.Characters.GetAllCharacters(false).Values)
        {
            if (character != null && character.isPet)
            {
                character.gameObject.SetActive(StorageController.Instance.SavesData.IsCharacterInCacheByName(character.characterName));
            }
        }
    }
}
