namespace Match3Engine
{
    /// <summary>
    /// Colour ids of the chips that are goals of their own (a chip's Id, a goal's colorId). Nut
    /// and Juice are the level cells' fruit ids, Lizard the lizard goal, Umbrella what an umbrella
    /// is collected as; the star berries run from RedDollCell to VioletSoldier.
    /// </summary>
    public enum ChipColor
    {
        Nut = 6,
        Juice = 8,
        Lizard = 15,
        RedDollCell = 40,
        VioletSoldier = 46,
        Umbrella = 56,
        Phone = 57,
        SnailCandy = 61
    }
}
