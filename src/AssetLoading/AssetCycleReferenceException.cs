/*
 * Builds an exception whose message lists a chain of asset references one per line, prefixing with
 * ">" every entry equal to the last one, so the asset that closed the cycle stands out.
 */
using System;
using System.Collections.Generic;

namespace QuateRel.AssetLoading
{
    public class AssetCycleReferenceException : Exception
    {
        public AssetCycleReferenceException(IList<string> referenceStack) : base("Cycle reference to asset detected:\n" + FormatReferenceStack(referenceStack))
        {
        }

        private static string FormatReferenceStack(IList<string> referenceStack)
        {
            List<string> list = new List<string>();
            // The last entry is the repeated asset, so [A, B, A] formats as ">A", "B", ">A"; an
            // empty list fails here because Count - 1 is -1.
            string text = referenceStack[referenceStack.Count - 1];
            foreach (string text2 in referenceStack)
            {
                if (text2 == text)
                {
                    list.Add(">" + text2);
                }
                else
                {
                    list.Add(text2);
                }
            }
            return string.Join("\n", list);
        }
    }
}
