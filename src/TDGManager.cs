/*
 * TDGManager is made on first use and keeps one shared instance. Each method passes a mission
 * name, and for a failure its cause, straight to MissionAnalytics.
 */
using AnalyticsService;

/// <summary>
/// Reports level missions to the analytics service.
/// </summary>
public class TDGManager
{
    private static TDGManager instance = null;

    public static TDGManager GetInstance()
    {
        if (instance == null)
        {
            instance = new TDGManager();
        }
        return instance;
    }

    public void OnBegin(string mission)
    {
        MissionAnalytics.Begin(mission);
    }

    public void OnCompleted(string mission)
    {
        MissionAnalytics.Completed(mission);
    }

    public void OnFailed(string mission, string cause)
    {
        MissionAnalytics.Failed(mission, cause);
    }
}
