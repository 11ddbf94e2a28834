/*
 * Declares Card, an empty class in the Candy namespace with no members or behaviour.
 */
namespace Candy
{
    public class Card
    {
    }
}
