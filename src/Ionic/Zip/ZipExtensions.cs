using System;
using System.Collections;
using System.IO;
using System.Threading.Tasks;
using QuateRel;

namespace Ionic.Zip
{
    public static class ZipExtensions
    {
        /// <summary>
        /// Runs the save on a worker thread and, as a coroutine, reports progress each frame until
        /// the promise settles.
        /// </summary>
        public static IEnumerator SaveAsync(this ZipFile zipFile, Promise<bool> promise, Stream outputStream, IProgress<float> progress, ICancelToken cancelToken = null)
        {
            var progressValue = 0f;
            EventHandler<SaveProgressEventArgs> saveHandler = (s, e) =>
            {
                // Progress moves only after whole entries are written, so 3 of 4 entries saved
                // reports 0.75.
                if (e.EventType == ZipProgressEventType.Saving_AfterWriteEntry)
                {
                    progressValue = (float)e.EntriesSaved / e.EntriesTotal;
                }

                // Cancelling is noticed only when the library raises a progress event, not
                // instantly.
                if (cancelToken?.CancelRequested ?? false)
                {
                    e.Cancel = true;
                }
            };
            zipFile.SaveProgress += saveHandler;

            var task = Task.Run(() => zipFile.Save(outputStream));
            task.ContinueWith(t =>
            {
                zipFile.SaveProgress -= saveHandler;
                ZipFileOperationContinuation(t, promise, cancelToken);
            });

            while (!promise.IsCompleted)
            {
                progress.Report(progressValue);
                yield return null;
            }

            // One last report after the promise settles, so listeners see the final value.
            progress.Report(progressValue);
        }

        /// <summary>
        /// Same pattern as saving: extraction on a worker thread with per-entry progress and
        /// cancelling.
        /// </summary>
        public static IEnumerator ExtractAllAsync(this ZipFile zipFile, Promise<bool> promise, string directory, IProgress<float> progress, ICancelToken cancelToken = null)
        {
            var progressValue = 0f;
            EventHandler<ExtractProgressEventArgs> extractHandler = (s, e) =>
            {
                if (e.EventType == ZipProgressEventType.Extracting_AfterExtractEntry)
                {
                    progressValue = (float)e.EntriesExtracted / e.EntriesTotal;
                }

                if (cancelToken?.CancelRequested ?? false)
                {
                    e.Cancel = true;
                }
            };
            zipFile.ExtractProgress += extractHandler;

            var task = Task.Run(() => zipFile.ExtractAll(directory));
            task.ContinueWith(t =>
            {
                zipFile.ExtractProgress -= extractHandler;
                ZipFileOperationContinuation(t, promise, cancelToken);
            });

            while (!promise.IsCompleted)
            {
                progress.Report(progressValue);
                yield return null;
            }

            progress.Report(progressValue);
        }

        /// <summary>
        /// A fault takes priority over cancelling; a cancel request seen after completion still
        /// cancels the promise rather than resolving it.
        /// </summary>
        private static void ZipFileOperationContinuation(Task task,  Promise<bool> promise, ICancelToken cancelToken)
        {
            if (task.IsFaulted)
            {
                // The aggregate is flattened so callers get the first underlying exception instead
                // of a wrapper.
                promise.Reject(task.Exception.Flatten().InnerException);
                return;
            }

            if (cancelToken != null && cancelToken.CancelRequested)
            {
                promise.Cancel(cancelToken);
                return;
            }

            promise.Resolve(true);
        }
    }
}
