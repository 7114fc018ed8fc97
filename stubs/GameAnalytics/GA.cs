// Stand-in for the GameAnalytics SDK: design events queued in memory, nothing is sent. Not GameAnalytics' code.
using System.Collections.Generic;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static readonly List<KeyValuePair<string, float>> Queue = new List<KeyValuePair<string, float>>();

			public static void NewEvent(string eventName, float value)
			{
				Queue.Add(new KeyValuePair<string, float>(eventName, value));
			}
		}
	}
}
