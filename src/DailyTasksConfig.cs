/*
 * Daily task constants: three task slots, delays and three-entry hard currency and experience
 * reward arrays.
 */
using UnityEngine;

public static class DailyTasksConfig
{
    public const int TASKS_NUMBER = 3;
    public const double DELAY_DEBUG = 4f;

    public const int ACTIVATION_SLOT = 4;
    /// <summary>
    /// 12 × 3600 = 43200, which is twelve hours if counted in seconds.
    /// </summary>
    public const double DELAY_RELEASE = 12f * 3600f;

    public static readonly int [] REWARD_HARD_CURRENCY = {3, 6, 9};
    public static readonly int [] REWARD_EXP = {200, 400, 750};
}
