public class CharacterSaveItem
{
}
