using UnityEngine;


namespace MonstaMosh.Model
{
    public class MonstaGameCeneter
    {
       

        private void PlayerAuthenticatedEvent()
        {
            Debug.Log("Player Authenticated");
        }

        private void PlayerFailedToAuthenticateEvent(string error)
        {
            Debug.Log("FAILED : " + error);
        }

        private void ReportScoreFinshed(string something)
        {
            Debug.Log("ReportScoreFinshed : " + something);
        }

        private void ReportScoreFailed(string something)
        {
            Debug.Log("ReportScoreFailed : " + something);
        }

        public void OnEnable()
        {

        }

        public void OnDisable()
        {

        }
    }
}
