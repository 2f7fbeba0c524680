/*
 * A plain holder of a required item's sprite, its required amount and an open flag.
 */
using UnityEngine;

public class OpenChestData 
{
    public Sprite spriteItemRequire;
    public int itemAmountRequire;
    public bool canOpen;
}
