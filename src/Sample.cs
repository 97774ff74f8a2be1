/*
 * A Unity component that, on its first Update only, logs a line and sends a fixed set of sample
 * events through TrackerAgent: two begin/end pairs under one eventID, one with plain text and one
 * with a dictionary, plus two solo events, one with a dictionary and one with text.
 */
using UnityEngine;
using System.Collections.Generic;
using TK;


    public class Sample : MonoBehaviour
    {

        private bool isStart = false;


        // Use this for initialization
        void Start()
        {
     
        }

        void Awake()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // isStart becomes true on the first frame, so every later frame returns here and the
            // samples are sent once per component instance.
            if (isStart)
            {
                return;
            }
            else
            {
                isStart = true;
            }
            Debug.Log("xxxxxxxupdate");
            //纯粹的事件，只需要一个Flag
            TrackerAgent.OnEventBegin("sample_update", "update", "update1");
            //关闭和flag对应的事件，事件会真正被发送
            TrackerAgent.OnEventEnd("sample_update", "update1");
            //带有属性的事件
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("from", "to");
            dic.Add("one", "two");
            dic.Add("three", "four");
            //纯粹的事件，一个事件id里可以有不同的属性
            TrackerAgent.OnEvent("sample_update_solo", dic );
            TrackerAgent.OnEvent("sample_update_solo2", "content" );
            TrackerAgent.OnEventBegin("sample_update", dic, "update2");
            TrackerAgent.OnEventEnd("sample_update", "update2");
        }
    }
