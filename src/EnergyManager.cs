using Assets.Scripts.Core;
using UnityEngine;

/// <summary>
/// Energy points: one comes back every RecoveryTime seconds up to MaxEnergy; unlimited energy lasts a number of
/// seconds counted down while the game runs. Kept in the saves' EnergyBlock.
/// </summary>
public class EnergyManager : MonoBehaviour
{
    public int MaxEnergy { get; set; }
    public int RecoveryTime { get; set; }

    private float _infinityTimer;

    private static EnergyBlock Block
    {
        get { return StorageController.Instance.SavesData.EnergyBlock; }
    }

    /// <summary>
    /// Per frame: gives back the points whose time has come and counts down unlimited energy.
    /// </summary>
    public void UpdateEnergy()
    {
        EnergyBlock block = Block;
        if (block == null)
        {
            return;
        }
        int now = DateTimeUtils.GetCurrentTime();
        if (block.Energy >= MaxEnergy)
        {
            block.NextEnergyRecoveryTime = 0;
        }
        else if (block.NextEnergyRecoveryTime == 0)
        {
            block.NextEnergyRecoveryTime = now + RecoveryTime;
        }
        else
        {
            while (block.Energy < MaxEnergy && block.NextEnergyRecoveryTime <= now)
            {
                block.Energy++;
                block.NextEnergyRecoveryTime += RecoveryTime;
            }
        }
        if (block.InfEnergyLeftDuration > 0 && _infinityTimer + 1f < Time.time)
        {
            _infinityTimer = Time.time;
            block.InfEnergyLeftDuration--;
        }
    }

    /// <summary>
    /// Takes off the unlimited time that passed while the game was not running (as for hearts); a time out of range
    /// ends unlimited energy.
    /// </summary>
    public void CheckReliableInfinityEnergy()
    {
        EnergyBlock block = Block;
        if (block == null)
        {
            return;
        }
        if (block.InfEnergyEndTime > 0 && block.InfEnergyLeftDuration > 0)
        {
            int delta = DateTimeUtils.GetCurrentTime() + block.InfEnergyLeftDuration - block.InfEnergyEndTime;
            if (delta > -2 && delta < block.InfEnergyLeftDuration)
            {
                block.InfEnergyLeftDuration -= delta;
                return;
            }
        }
        block.InfEnergyLeftDuration = 0;
        block.InfEnergyEndTime = 0;
    }
}
