/*
 * Prices finishing a training early. Each TrainingCompleteGRSI row, keyed by a short minute
 * threshold, holds a fee per minute. GetFee finds the thresholds on either side of the remaining
 * time, interpolates the per-minute fee between them, and multiplies it by the remaining minutes.
 * TrainingCompleteDGSI also converts its short keys like the other short-keyed grids, and exposes
 * a static accessor that fetches the grid from storage.
 */
using System;
using Common.Helpers;
using Common.Types;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.Living.TRAINING_COMPLETE_DGSI)]
    public class TrainingCompleteGRSI : GridRowStorageItem
    {
        public TrainingCompleteGRSI()
        { }

        /// <summary>
        /// A float rate per minute. GetFee reads it for the one or two keys nearest the remaining
        /// time.
        /// </summary>
        [Data(Desc = "FeePerMinute", Index = Index.TRAINING_COMPLETE_GRSI.FEE_PER_MINUTE, Value = typeof(float))]
        public float FeePerMinute { get { return Get<float>(Index.TRAINING_COMPLETE_GRSI.FEE_PER_MINUTE); } }
    }

    [Grid(GridKey = Network.Services.Living.TRAINING_COMPLETE_DGSI)]
    public class TrainingCompleteDGSI : DynamicGSI<short, TrainingCompleteGRSI>
    {
        /// <summary>
        /// Each read calls Storage.GetGrid rather than storing the grid in a field.
        /// </summary>
        public static TrainingCompleteDGSI Instance { get { return Storage.GetGrid<TrainingCompleteDGSI>(); } }

        public override byte GridKey { get { return Network.Services.Living.TRAINING_COMPLETE_DGSI; } }

        protected override byte[] Parse(short innerKey)
        {
            return new byte[] { (byte)(innerKey), (byte)(innerKey >> 8) };
        }

        protected override short Parse(string innerKey)
        {
            return short.Parse(innerKey);
        }

        protected override short Parse(long innerKey)
        {
            return (short)innerKey;
        }
    }

    public static class TrainingCompleteDGSIExt
    {
        /// <summary>
        /// Time of zero or less costs 0. Any positive time costs at least 1, including when the
        /// grid has no rows.
        /// </summary>
        public static int GetFee(this TrainingCompleteDGSI trainingCompleteDGSI, int timeLeftInSeconds)
        {
            if (timeLeftInSeconds <= 0)
                return 0;
            // Float division keeps fractions: 90 seconds gives 1.5 minutes.
            var minutes = (float)(timeLeftInSeconds / 60f);
            short? left = null;
            short? right = null;
            short end = 0;
            // After the loop, left is the largest key strictly below minutes and right is the
            // smallest key at or above it. A time that equals a key exactly counts as right.
            foreach (var it in trainingCompleteDGSI.Keys)
            {
                if (end < it)
                    end = it;
                if (minutes > it)
                {
                    if (left == null || left.Value < it)
                        left = it;
                }
                else if (right == null || right.Value > it)
                    right = it;
            }
            float minuteFee;
            // Linear interpolation. With keys 10 (fee 2.0) and 30 (fee 1.0) and 1200 seconds (20
            // minutes): (20 - 10) / (30 - 10) * (1.0 - 2.0) + 2.0 = 1.5 per minute. Since left <
            // minutes <= right, the divisor is never zero. Past the last key only left exists and
            // its rate is used; below the first key only right exists.
            if (left != null && right != null)
            {
                var leftValue = left.Value;
                var rightValue = right.Value;
                var leftFeePerMinute = trainingCompleteDGSI.Get(leftValue).FeePerMinute;
                var rightFeePerMinute = trainingCompleteDGSI.Get(rightValue).FeePerMinute;
                minuteFee = (minutes - leftValue) / (rightValue - leftValue) * (rightFeePerMinute - leftFeePerMinute) + leftFeePerMinute;
            }
            else if (left != null)
                minuteFee = trainingCompleteDGSI.Get(left.Value).FeePerMinute;
            else if (right != null)
                minuteFee = trainingCompleteDGSI.Get(right.Value).FeePerMinute;
            else return 1;
            // Continuing the example, 20 * 1.5 = 30. The product is rounded by the Round helper
            // and raised to 1 if it would be lower.
            return Math.Max(1, (int)(minutes * minuteFee).Round());
        }
    }
}
