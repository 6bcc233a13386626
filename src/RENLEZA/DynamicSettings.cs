/*
 * Singleton that caches the frame and fixed time steps, measures frames per second and switches a
 * dynamic-light flag based on it. Each Update stores the delta time and counts the frame. Roughly
 * every five seconds it compares the last measured fps against two thresholds. Other components
 * read dTime, fdTime and DynamicLightEnabled from here.
 */
using UnityEngine;

namespace RENLEZA {
    public class DynamicSettings : MonoBehaviour {
        private static DynamicSettings _instance;

        /// <summary>
        /// When the scene has none, creates a GameObject carrying this component, so callers always
        /// receive an instance.
        /// </summary>
        public static DynamicSettings instance {
            get {
                if (_instance == null) {
                    _instance = FindObjectOfType<DynamicSettings>();

                    if (_instance == null) {
                        GameObject go = new GameObject("DynamicSettings");
                        _instance = go.AddComponent<DynamicSettings>();
                    }
                }

                return _instance;
            }
        }

        public float dTime;
        public float fdTime;
        public int fps {
            get {
                return _fps;
            }
        }

        private int _fps;
        private int frames;
        private float currentTime;

        private float settingsTime = 5f;
        private float settingsTimer;

        public bool isEditor;
        private int antiAliasing;
        private bool dynamicLightEnabled;

        public bool DynamicLightEnabled {
            get {
                return dynamicLightEnabled;
            }
        }

        /// <summary>
        /// A duplicate removes only this component and leaves its GameObject in place.
        /// </summary>
        void Awake() {
            if (_instance == null || _instance == this) {
                _instance = this;
                isEditor = Application.isEditor;
            } else {
                Destroy(this);
            }
        }

        // Use this for initialization
        void Start() {
            currentTime = Time.time;
            dynamicLightEnabled = true;
        }

        // Update is called once per frame
        void Update() {
            dTime = Time.deltaTime;

            CalcFPS();

            // The thresholds leave a gap: below 40 fps the flag turns off, above 50 it turns on,
            // and from 40 to 50 it keeps its state. The frame that runs the check resets the timer
            // without adding its own delta.
            if (settingsTimer > settingsTime) {
                if (_fps < 40) {
                    if (dynamicLightEnabled) {
                        dynamicLightEnabled = false;
                    }
                } else if (_fps > 50) {
                    if (!dynamicLightEnabled) {
                        dynamicLightEnabled = true;
                    }
                }

                settingsTimer = 0;
            } else {
                settingsTimer += Time.deltaTime;
            }
        }

        void FixedUpdate() {
            fdTime = Time.fixedDeltaTime;
        }

        /// <summary>
        /// Counts frames until more than one second has passed since the window started; for
        /// example, 58 frames in that window give _fps = 58. _fps stays 0 until the first window
        /// closes.
        /// </summary>
        private void CalcFPS() {
            frames += 1;

            if (Time.time > currentTime + 1) {
                currentTime = Time.time;

                _fps = frames;
                frames = 0;
            }
        }
    }// class
}// namespace
