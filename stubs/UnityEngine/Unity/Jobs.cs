// Stand-in for the Unity engine: Unity.Jobs; scheduling runs the job's Execute for every index at once, so Complete has nothing to wait for.
namespace Unity.Jobs {
	public interface IJobParallelFor {
		void Execute(int index);
	}

	public struct JobHandle {
		public bool IsCompleted { get { return true; } }
		public void Complete() { }
	}

	public static class IJobParallelForExtensions {
		public static JobHandle Schedule<T>(this T jobData, int arrayLength, int innerloopBatchCount) where T : struct, IJobParallelFor {
			for (int i = 0; i < arrayLength; i++) jobData.Execute(i);
			return default(JobHandle);
		}
	}
}
