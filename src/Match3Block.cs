/*
 * Keeps match-3 session data: whether a level is running, which level type and key it was, a few
 * counters, and a list of extra level records keyed by type and promo type. The list starts empty
 * and is never null. Entries are added by CreateAddData, GetMatch3Data and SaveMatch3Data, but
 * each matches existing entries differently, as noted at each method.
 */
using System;
using System.Collections.Generic;
using GameDevWare.Serialization;
using Match3Engine;
using UnityEngine;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<Match3Block>))]
public class Match3Block
{
    [ExtendedDataMember("s")]
    public bool LevelStarted { get; set; }
    
    [ExtendedDataMember("t", typeof(int))]
    public Match3Type CurrentMatch3Type { get; set; }
    
    [ExtendedDataMember("k")]
    public string CurrentMatch3Key { get; set; }
    
    [ExtendedDataMember("lcomp")]
    public int DefaultLevelLosingStreak { get; set; }

    [ExtendedDataMember("abg")]
    public string AbGroup { get; set; }
    
    [ExtendedDataMember("bs")]
    public int BoughtSteps { get; set; }

    [ExtendedDataMember("am3")]
    public List<AdditionalMatch3Data> additionalMatch3Levels = new List<AdditionalMatch3Data>();

    public void SetMatch3LevelStarted(bool value)
    {
        LevelStarted = value;
        // Type and key are captured only when a level starts; setting false leaves the last values
        // in place.
        if (value)
        {
            Match3LevelType type = LevelLoadController.Instance.Match3LevelType;
            CurrentMatch3Type = type.match3Type;
            CurrentMatch3Key = type.key;
        }
    }

    public void CreateAddData()
    {
        Match3Engine.Match3ModuleSettings settings =
            GameManager.Match3Module.GetModuleSettings<Match3Engine.Match3ModuleSettings>();

        foreach (var match3 in settings.match3List)
        {
            // Matching is by type alone, so one entry of a type, whatever its promo type, blocks
            // the settings entry, and new ones start at the level given in settings.
            AdditionalMatch3Data data = additionalMatch3Levels.Find(x => x.type == match3.type);
            if (data == null)
            {
                AddMatch3Data(match3.type, match3.promoType, match3.level);
            }
        }
    }

    public AdditionalMatch3Data GetMatch3Data(Match3Type type, string promoType)
    {
        AdditionalMatch3Data data = additionalMatch3Levels.Find(x => x.promoType == promoType && x.type == type);
        // Matches type and promo type together and creates a level 1 entry when none exists, so it
        // never returns null.
        if (data == null)
        {
            data = AddMatch3Data(type, promoType, 1);
        }

        return data;
    }

    public void CleanMatch3Data()
    {
        additionalMatch3Levels.Clear();
    }

    public void SaveMatch3Data(Match3Type type, string promoType, int level)
    {
        // Matching is by promo type alone, so the first entry with that promo type is rewritten to
        // the given type and level.
        AdditionalMatch3Data data = additionalMatch3Levels.Find(x => x.promoType == promoType);
        if (data == null)
        {
            AddMatch3Data(type, promoType, level);
        }
        else
        {
            data.type = type;
            data.promoType = promoType;
            data.level = level;
        }
    }

    private AdditionalMatch3Data AddMatch3Data(Match3Type type, string promoType , int level = 1)
    {
        // Appends without any duplicate check.
        var data = new AdditionalMatch3Data {type = type, promoType = promoType, level = level};
        additionalMatch3Levels.Add(data);
        return data;
    }
}

[Serializable]
public class AdditionalMatch3Data
{
    public Match3Type type;
    public string promoType;
    public int level;
}
