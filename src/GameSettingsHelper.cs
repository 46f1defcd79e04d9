/*
 * Maps a Difficulty level to the float multipliers that scale settings such as demand, income,
 * loans, terrain features and vehicle wear. Each method is a switch expression over the enum, and
 * Normal always yields 1, leaving the scaled setting unchanged. Not every method covers every
 * level. A level without an arm, or a value outside the enum, falls to the default arm and throws
 * ArgumentOutOfRangeException, so callers may pass only the levels that the called method lists.
 */
using System;

namespace QuateRel
{
    public static class GameSettingsHelper
    {
        /// <summary>
        /// Covers only Easy, Normal and Hard, so VeryEasy or VeryHard throws. Deposit capacity,
        /// income, loans, passenger spawn rate, remove price, settlement growth and startup capital
        /// use the same three levels.
        /// </summary>
        public static float GetDemandMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.Easy => 1.2f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 0.8f,
            _ => throw new ArgumentOutOfRangeException()
        };

        public static float GetDepositCapacityMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.Easy => 1.25f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 0.75f,
            _ => throw new ArgumentOutOfRangeException()
        };

        public static float GetIncomeMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.Easy => 1.2f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 0.8f,
            _ => throw new ArgumentOutOfRangeException()
        };

        /// <summary>
        /// Adds VeryEasy but not VeryHard, as loan interest and vehicle wear also do. VeryEasy
        /// returns 0, so any value scaled by it becomes zero; for example, 0.03 × 0 = 0.
        /// </summary>
        public static float GetInflationMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.VeryEasy => 0f,
            Difficulty.Easy => 0.75f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 1.25f,
            _ => throw new ArgumentOutOfRangeException()
        };

        /// <summary>
        /// One of four methods covering all five levels, together with mountains, plants and region
        /// size. Lakes, mountains and plants step by 0.5 from 0 to 2, so a base value of 10 becomes
        /// 0, 5, 10, 15 or 20.
        /// </summary>
        public static float GetLakesMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.VeryEasy => 0f,
            Difficulty.Easy => 0.5f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 1.5f,
            Difficulty.VeryHard => 2f,
            _ => throw new ArgumentOutOfRangeException()
        };

        public static float GetLoanInterestMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.VeryEasy => 0f,
            Difficulty.Easy => 0.5f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 1.5f,
            _ => throw new ArgumentOutOfRangeException()
        };

        /// <summary>
        /// The loan amount doubles on Easy and halves on Hard; for example, 100000 becomes 200000
        /// or 50000.
        /// </summary>
        public static float GetLoanMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.Easy => 2f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 0.5f,
            _ => throw new ArgumentOutOfRangeException()
        };

        public static float GetMountainsMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.VeryEasy => 0f,
            Difficulty.Easy => 0.5f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 1.5f,
            Difficulty.VeryHard => 2f,
            _ => throw new ArgumentOutOfRangeException()
        };

        public static float GetPassengerSpawnRateDifficulty(Difficulty difficulty) => difficulty switch
        {
            Difficulty.Easy => 1.5f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 0.5f,
            _ => throw new ArgumentOutOfRangeException()
        };

        public static float GetPlantsMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.VeryEasy => 0f,
            Difficulty.Easy => 0.5f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 1.5f,
            Difficulty.VeryHard => 2f,
            _ => throw new ArgumentOutOfRangeException()
        };

        /// <summary>
        /// Region size never reaches zero: it runs from 0.5 to 1.5 in steps of 0.25.
        /// </summary>
        public static float GetRegionSizeMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.VeryEasy => 0.5f,
            Difficulty.Easy => 0.75f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 1.25f,
            Difficulty.VeryHard => 1.5f,
            _ => throw new ArgumentOutOfRangeException()
        };

        /// <summary>
        /// Hard returns 0 rather than a fraction, so a remove price scaled by it is zero, while
        /// Easy doubles the price.
        /// </summary>
        public static float GetRemovePriceMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.Easy => 2f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 0f,
            _ => throw new ArgumentOutOfRangeException()
        };

        public static float GetSettlementGrowthMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.Easy => 1.2f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 0.8f,
            _ => throw new ArgumentOutOfRangeException()
        };

        public static float GetStartupCapitalMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.Easy => 1.3f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 0.7f,
            _ => throw new ArgumentOutOfRangeException()
        };

        public static float GetVehicleWearMultiplier(Difficulty difficulty) => difficulty switch
        {
            Difficulty.VeryEasy => 0f,
            Difficulty.Easy => 0.5f,
            Difficulty.Normal => 1f,
            Difficulty.Hard => 1.5f,
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
