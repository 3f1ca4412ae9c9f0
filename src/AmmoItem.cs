/*
 * Serializable shop entry pairing a price with an owned amount.
 */
using System;
using UnityEngine;

[Serializable]
public  class AmmoItem
{
    private int _amount;
    public int price;

    public int Amount
    {
        get { return _amount; }
        set { _amount = value; }
    }
}
