using System;

namespace Match3Level
{
    /// <summary>
    /// One cell of a level in the editor's cell form: what stands on it. ElementDataTools turns it
    /// into element data. Ids and colours read -1 when the cell has none (0 is a valid value).
    /// </summary>
    [Serializable]
    public class CellData
    {
        public bool borderRight, borderLeft, borderUp, borderDown;
        public int leaf, subId, streamNum, rabbitHole, block, gardenBox, countFreeMoves, umbrella, cellphoneLevel, bombPower;
        public int mud, rock, ladyBug, cBCapacity, grassSpawner, rocketBox, soil, ice, yogurt, locks, statue;
        public int fruit = -1, colorBoxColorId = -1, fruitBox = -1, alarmClock = -1, boatColorId = -1, lifebuoy = -1;
        public string cbColorId;
        public bool lizardBirth, lizardExtBirth, isColletor, streamCel, star, animalTarget, iceberg, candle, toaster;
        public bool coffeeTray, moss, water, snail, butterfly;
    }
}
