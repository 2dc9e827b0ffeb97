/*
 * Sends the result of a finished run to Unity Analytics as one custom event carrying the score and
 * three powerup names.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class SCR_PlayerAnalytics : MonoBehaviour
{
    public SCR_PlayerControl scriptPlayer;
    public SCR_Overlord scriptLord;

    private const string RunFinishedEvent = "RunFinished";

    /// <summary>
    /// Reused across calls; each Dispatch overwrites the same four keys before sending.
    /// </summary>
    private Dictionary<string, object> _parameters = new Dictionary<string, object>();

    public bool Dispatch(float score, string powerup1, string powerup2, string powerup3)
    {
        _parameters["Score"] = score;
        _parameters["PowerupOne"] = powerup1;
        _parameters["PowerupTwo"] = powerup2;
        _parameters["PowerupThree"] = powerup3;
        var result = Analytics.CustomEvent(RunFinishedEvent,_parameters);

        // Any result other than Ok gives false, so callers learn only whether the send succeeded,
        // not why it failed.
        if (result == UnityEngine.Analytics.AnalyticsResult.Ok)
        {
            return true;
        }

        return false;
    }
}
