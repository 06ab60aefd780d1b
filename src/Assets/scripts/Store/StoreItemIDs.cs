/*
 * Inspector data giving each product its ID on each store. The Google adapter reads the googleID
 * of each of the five entries.
 */
using UnityEngine;
using System;

[Serializable]
public class ItemIDEntry
{
    public string amazonSKU;
    public string iosID;
    public string googleID;
}

public class StoreItemIDs : MonoBehaviour
{
    public ItemIDEntry coins500;
    public ItemIDEntry coins5000;
    public ItemIDEntry coins15000;
    public ItemIDEntry coins50000;
    public ItemIDEntry adBlock;
}
