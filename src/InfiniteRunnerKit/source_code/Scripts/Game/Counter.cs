/*
 * Counts down a timer on screen. StartCount sets it to 5 seconds, and Update subtracts frame time
 * while counting and not paused, showing the whole seconds left. When the time drops below zero,
 * or ResetTimer is called, StopTimer sends a submit to noButton. StopTimerWithoutExecution halts
 * the count without sending it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace InfiniteRunner.Game {
    public class Counter : MonoBehaviour
    {

        public Text CounterText;
        public static Counter instance;
        public Button noButton;

        private bool gameOverScreen;
        private float currentTime = 0;
        private int timeDirection = -1;//-1 means, by klicking "continue", our time will be reduced

        private bool startCounting;
        private bool isPause = false;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {

        }

        public void StartCount()
        {
            StartTimer(5);
        }

        void Update()
        {
            if (startCounting && !isPause)
            {
                currentTime += timeDirection * Time.deltaTime;

                // Zero is still shown; only a negative time ends the count.
                if (GetFloatTime() >= 0)
                {
                    CounterText.text = GetFormatedTime(GetFloatTime());
                }
                else
                {
                    CounterText.text = "00";
                    StopTimer();
                }
            }
        }

        public void ResetTimer()//resetam timel cand iesim
        {
            currentTime = 0;
            // StopTimer also sends the no button's submit, so a reset triggers the same response
            // as the timer running out.
            StopTimer();
        }

        public void StartTimer(float maxTime)
        {
            currentTime = maxTime;
            startCounting = true;
        }

        public void PauseTimer()
        {
            isPause = true;
        }

        public void ResumeTimer()
        {
            isPause = false;
        }

        public void StopTimerWithoutExecution()
        {
            startCounting = false;
        }

        public void StopTimer()
        {
            startCounting = false;

            //avem nevoie pentru a simula o apasare pe "Button (NO)"
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute(noButton.gameObject, pointer, ExecuteEvents.submitHandler);
        }

        public float GetFloatTime()
        {
            return currentTime;
        }

        /// <summary>
        /// A value of -1 means "use currentTime". Only the TimeSpan seconds component is shown,
        /// with two digits; for example, 4.7 s gives 04.
        /// </summary>
        public string GetFormatedTime(float timeInSeconds = -1)
        {
            System.TimeSpan time;

            if (timeInSeconds == -1)
            {
                time = System.TimeSpan.FromSeconds(currentTime);
            }
            else
            {
                time = System.TimeSpan.FromSeconds(timeInSeconds);
            }

            string formatedTime = string.Format("{0:D2}", time.Seconds);

            return formatedTime;
        }
    }

}
