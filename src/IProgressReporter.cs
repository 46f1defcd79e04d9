/*
 * Declares callbacks for starting an operation, reporting float progress and reporting an
 * exception.
 */
using System;

namespace QuateRel
{
    public interface IProgressReporter
    {
        void ReportException(Exception exception);

        void ReportOperationStarted(string description);

        void ReportProgress(float progress);
    }
}
