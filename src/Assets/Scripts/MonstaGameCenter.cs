/*
 * Holds private handlers that write authentication and score-report results to the Unity log, plus
 * OnEnable and OnDisable hooks with empty bodies.
 */
using UnityEngine;


namespace MonstaMosh.Model
{
    public class MonstaGameCenter
    {
       

        private void PlayerAuthenticatedEvent()
        {
            Debug.Log("Player Authenticated");
        }

        private void PlayerFailedToAuthenticateEvent(string error)
        {
            // Each handler uses its own prefix so the different outcomes can be told apart in the
            // log.
            Debug.Log("FAILED : " + error);
        }

        private void ReportScoreFinished(string something)
        {
            Debug.Log("ReportScoreFinished : " + something);
        }

        private void ReportScoreFailed(string error)
        {
            Debug.Log("ReportScoreFailed : " + error);
        }

        public void OnEnable()
        {

        }

        public void OnDisable()
        {

        }
    }
}
