/*
 * Stores a list of Reward entries as a ScriptableObject asset.
 */
using Melmetra.GearJackBH;
using System.Collections.Generic;
using UnityEngine;

public class RewardData : ScriptableObject
{
    public List<Reward> Rewards;
}
