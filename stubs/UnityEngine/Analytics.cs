// Stand-in for the Unity engine's analytics service (UnityEngine.Cloud.Analytics): keeps the project id it was started with. Not the engine's code.
namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static string ProjectId { get; private set; }

		public static void StartSDK(string projectId) { ProjectId = projectId; }
	}
}
