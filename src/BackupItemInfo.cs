/*
 * Holds an item ID with optional rotation and grid coordinates, each null when unset.
 */
using UnityEngine;
using System;

public class BackupItemInfo
{
    public int ID;
    public Nullable<byte> rotation;
    public Nullable<byte> positionX;
    public Nullable<byte> positionY;
}
