/// <summary>
/// Goal ids as analytics names them: the ids of the level goals and of what the engine collects,
/// the same as ChipColor's (fruits 0-5 and 10 by colour, the level cells' nut 6 and jam 8, the lizard
/// 15, turtle 52, umbrella 56, alarm clock 58, toaster 66). BerrySimpleStar to BerryBip is the range
/// of star berries.
/// </summary>
public enum ChipType
{
    Cherry = 0,
    Apple = 1,
    Bilberry = 2,
    Lemon = 3,
    Grape = 4,
    Raspberry = 5,
    Nut = 6,
    Jam = 8,
    Photo = 10,
    Ground = 12,
    Lizard = 15,
    Ladybug = 16,
    ColorBlock = 20,
    BerrySimpleStar = 40,
    BerryBip = 46,
    Turtle = 52,
    Umbrella = 56,
    PhoneCase = 57,
    AlarmClock = 58,
    Snail = 61,
    Toaster = 66
}
