using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    /// <summary>
    /// Blinks its Text while enabled, on unscaled time so that it blinks while the game is paused.
    /// Disabled, it leaves the text shown.
    /// </summary>
    public class TextOnOff : MonoBehaviour
    {
        public float interval = 0.5f;

        private Text text;
        private float elapsed;

        void Awake()
        {
            text = GetComponent<Text>();
        }

        void Update()
        {
            elapsed += Time.unscaledDeltaTime;
            if (elapsed >= interval)
            {
                elapsed = 0f;
                text.enabled = !text.enabled;
            }
        }

        void OnDisable()
        {
            text.enabled = true;
        }
    }
}
