/*
 * Starts Unity cloud analytics with projectId when this component awakes.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class UnityAnalyticsIntegration : MonoBehaviour
{
    public string projectId;

    private void Awake()
    {
        UnityAnalytics.StartSDK(projectId);
    }
}
