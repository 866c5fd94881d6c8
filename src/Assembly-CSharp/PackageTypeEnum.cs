/*
 * Package kinds numbered from 1: NextDay, Rate, Share and Sign.
 */
using UnityEngine;

public enum PackageTypeEnum
{
    NextDay = 1,
    Rate,
    Share,
    Sign
}
