/*
 * Records a one-way cancellation request; calling Cancel a second time throws rather than
 * succeeding silently.
 */
using System;

namespace QuateRel;

public class CancelToken : ICancelToken
{
    public bool CancelRequested { get; private set; }

    public void Cancel()
    {
        if (CancelRequested)
        {
            throw new InvalidOperationException("Already cancelled.");
        }

        CancelRequested = true;
    }
}
