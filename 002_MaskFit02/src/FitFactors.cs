/*
 * Turns a mask fit factor into display text at three detail levels. With the leak flag set, the
 * text is a leak percentage (100 divided by the factor), capped at "100.0". Otherwise the factor
 * itself is shown, and N95 mode caps it as "> 200". A value at or above Infinity is a marker: the
 * amount by which it exceeds Infinity becomes the number after "> ", or the basis of the leak
 * percentage.
 */
namespace MaskFit02
{
    internal class FitFactors
    {
        /// <summary>
        /// 無限大とみなす値
        /// </summary>
        public static readonly double Infinity = 99999999.5;

        /// <summary>
        /// Simple level: leak percentages get one decimal, factors below 1 are truncated to one
        /// decimal, and others are truncated to whole numbers. It takes the same branches as
        /// NormalFormat, but LeakFlg has no default here.
        /// </summary>
        public static string SimpleFormat(double fitFactor, bool N95Mode, bool LeakFlg)
        {
            if (LeakFlg)
            {
                if (fitFactor >= Infinity)
                {
                    // The leak comes from the offset above Infinity. An offset of 20 gives 100/20
                    // = "5.0". An offset of 0 divides by zero to positive infinity, which the cap
                    // turns into "100.0".
                    if (1 / (fitFactor - Infinity) * 100 > 100)
                    {
                        return "100.0";
                    }
                    return (1 / (fitFactor - Infinity) * 100).ToString("0.0");
                }
                else if (fitFactor == 0)
                {
                    return "0.0";
                }
                else
                {
                    // Factors below 1 would give more than 100 percent, so they are capped. For
                    // example, 0.5 gives 200, which is capped, while 40 gives "2.5".
                    if (1 / fitFactor * 100 > 100)
                    {
                        return "100.0";
                    }
                    return (1 / fitFactor * 100).ToString("0.0");
                }
            }
            else
            {
                if (fitFactor >= Infinity)
                {
                    // long.MaxValue and Infinity itself both show the placeholder "999999".
                    if (fitFactor == long.MaxValue)
                    {
                        return "999999";
                    }
                    else if (fitFactor == Infinity)
                    {
                        return "999999";
                    }
                    else if (fitFactor - Infinity <= 0)
                    {
                        return "999999";
                    }
                    else if (N95Mode && fitFactor - Infinity > 200)
                    {
                        return "> 200";
                    }
                    // The "0" format rounds the offset, so Infinity + 150.4 shows "> 150".
                    return "> " + (fitFactor - Infinity).ToString("0");
                }
                else if (N95Mode && fitFactor > 200)
                {
                    return "> 200";
                }
                else if (1 > fitFactor)
                {
                    // The int cast truncates rather than rounds: 0.87 times 10 is 8.7, cast to 8,
                    // shown as "0.8".
                    return (((int)(fitFactor * 10)) / 10.0).ToString("0.0");
                }
                else
                {
                    // The factor is truncated here as well, so 123.9 shows as "123".
                    return ((int)fitFactor).ToString("0");
                }
            }
        }

        /// <summary>
        /// Normal level, giving the same results as SimpleFormat. LeakFlg defaults to false, so
        /// callers get fit-factor text unless they ask for the leak.
        /// </summary>
        public static string NormalFormat(double fitFactor, bool N95Mode, bool LeakFlg = false)
        {
            if (LeakFlg)
            {
                if (fitFactor >= Infinity)
                {
                    if (1 / (fitFactor - Infinity) * 100 > 100)
                    {
                        return "100.0";
                    }
                    return (1 / (fitFactor - Infinity) * 100).ToString("0.0");
                }
                else if (fitFactor == 0)
                {
                    return "0.0";
                }
                else
                {
                    if (1 / fitFactor * 100 > 100)
                    {
                        return "100.0";
                    }
                    return (1 / fitFactor * 100).ToString("0.0");
                }
            }
            else
            {
                if (fitFactor >= Infinity)
                {
                    if (fitFactor == long.MaxValue)
                    {
                        return "999999";
                    }
                    else if (fitFactor == Infinity)
                    {
                        return "999999";
                    }
                    else if (fitFactor - Infinity <= 0)
                    {
                        return "999999";
                    }
                    else if (N95Mode && fitFactor - Infinity > 200)
                    {
                        return "> 200";
                    }
                    return "> " + (fitFactor - Infinity).ToString("0");
                }
                else if (N95Mode && fitFactor > 200)
                {
                    return "> 200";
                }
                else if (1 > fitFactor)
                {
                    return (((int)(fitFactor * 10)) / 10.0).ToString("0.0");
                }
                else
                {
                    return ((int)fitFactor).ToString("0");
                }
            }
        }

        /// <summary>
        /// Detailed level: leak handling and placeholders match the other levels, but fit factors
        /// keep one decimal at every size.
        /// </summary>
        public static string DetailedFormat(double fitFactor, bool N95Mode, bool LeakFlg = false)
        {
            if (LeakFlg)
            {
                if (fitFactor >= Infinity)
                {
                    if (1 / (fitFactor - Infinity) * 100 > 100)
                    {
                        return "100.0";
                    }
                    return (1 / (fitFactor - Infinity) * 100).ToString("0.0");
                }
                else if (fitFactor == 0)
                {
                    return "0.0";
                }
                else
                {
                    if (1 / fitFactor * 100 > 100)
                    {
                        return "100.0";
                    }
                    return (1 / fitFactor * 100).ToString("0.0");
                }
            }
            else
            {
                if (fitFactor >= Infinity)
                {
                    if (fitFactor == long.MaxValue)
                    {
                        return "999999";
                    }
                    else if (fitFactor == Infinity)
                    {
                        return "999999";
                    }
                    else if (fitFactor - Infinity <= 0)
                    {
                        return "999999";
                    }
                    else if (N95Mode && fitFactor - Infinity > 200)
                    {
                        return "> 200";
                    }
                    // Here the offset keeps one rounded decimal, so Infinity + 150.46 shows ">
                    // 150.5".
                    return "> " + (fitFactor - Infinity).ToString("0.0");
                }
                else if (N95Mode && fitFactor > 200)
                {
                    return "> 200";
                }
                else
                {
                    // Truncation to one decimal at any size: 123.96 times 10 is 1239.6, cast to
                    // 1239, shown "123.9". Factors below Infinity times 10 stay under
                    // int.MaxValue, so the cast cannot overflow.
                    return (((int)(fitFactor * 10)) / 10.0).ToString("0.0");
                }
            }
        }
    }
}
