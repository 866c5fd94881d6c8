/*
 * Typed container for achievement rows that adds nothing to ConfigBase<AchievementData>.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Config;
using System;

[Serializable]
public class AchievementDataConfig: ConfigBase<AchievementData>
{
}
