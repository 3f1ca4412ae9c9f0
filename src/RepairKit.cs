/*
 * Repair kit shop item using AmmoItem's price and amount.
 */
using System;
using UnityEngine;

[Serializable]
public class RepairKit : AmmoItem
{
}
