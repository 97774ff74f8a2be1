/*
 * A Unity component that installs the tracker chain, SwitchTracker over JsonTracker with itself as
 * the channel, and posts each JSON record as the form field tracker_msg to the URL from
 * PlatformLoginModule. Static helpers send tutorial and exception events through TrackerAgent.
 */
using UnityEngine;
using System.Collections;
using TK;

    public class TrackerSender : MonoBehaviour, IChannel
    {
        public static void TutorialTracker(string eventID)
        {
            // Tutorial steps are tracked only while MySelfDAO.NewBieFinished is false.
            if (!DataModule.Instance().MySelfDAO.NewBieFinished)
            {
                Debug.Log(eventID);
                TrackerAgent.OnEvent("tutorial", eventID);
            }
        }

        public static void ExceptionTracker(string exceptionInfo)
        {
            TrackerAgent.OnEvent("exception", exceptionInfo);
        }
        // Use this for initialization
        void Start()
        {

        }

        void Awake()
        {
            TrackerAgent.SetTracker(new SwitchTracker(new JsonTracker(this)));
        }

        public void SendContent(string content)
        {
            // Dispatches through Unity's SendMessage to the method named SendOut on this
            // GameObject's components, so that method name must match this string.
            this.gameObject.SendMessage("SendOut", content);
        }

        public void Close()
        {
        }

        public IEnumerator SendOut(string message)
        {
            WWWForm form = new WWWForm();
            form.AddField("tracker_msg", message);
            WWW www = new WWW(PlatformLoginModule.Instance().GetSampleURL(), form);
            yield return www;
            Debug.Log(message);
            if (www.error != null && www.error.Length != 0)
            {
                Debug.Log(www.error);
            }
        }
        // Update is called once per frame
        void Update()
        {

        }

        void OnApplicationQuit()
        {
            TrackerAgent.OnQuit();
        }

        void OnApplicationPause(bool pauseStatus)
        {
            // Every pause or resume runs OnQuit, whatever pauseStatus is; with this component as
            // the channel, Close does nothing, so tracking goes on afterwards.
            TrackerAgent.OnQuit();
        }

    }
