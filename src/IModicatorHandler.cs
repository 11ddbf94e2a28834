/*
 * Exposes the current modificator and activates a new one from data plus a source id.
 */
using Assets.Scripts.Data.SimpleData.Other.Special_Events;
using TriggerOffers;
using UnityEngine;

public interface IModicatorHandler
{
    Modificator CurrentModificator { get; }

    void ActivateModificator(ModificatorDTO data, string sourceId);
    
}
