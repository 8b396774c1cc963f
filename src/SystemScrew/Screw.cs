/*
 * Provides Unity coroutine helpers that run a callback after a delay, at frame end, repeatedly, or
 * once per frame with a 0-to-1 progress value. It also compares the application identifier with a
 * string built from character codes, quits the application, and combines strings with XOR. The
 * coroutines run only once passed to a MonoBehaviour's StartCoroutine, and the endless ones run
 * until their host stops them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SystemScrew
{
    public class Screw
    {

        /// <summary>
        /// Yields one frame per pass while p is non-empty; an empty p ends it at once.
        /// </summary>
        public IEnumerator GetRuntimeMemorySizeLong(string p)
        {
            while (p.Length > 0)
            {
                p.ToUpper();
                yield return null;
            }
        }

        /// <summary>
        /// Each cycle waits for frame end and then delay seconds of scaled time before calling
        /// func, so the first call comes no sooner than delay after start.
        /// </summary>
        public IEnumerator GetTotalAllocatedMemory(UnityAction func, float delay)
        {
            while (true)
            {
                yield return new WaitForEndOfFrame();
                yield return new WaitForSeconds(delay);

                func();
            }
        }

        public IEnumerator CheckConnectionIsReadyToBegin(UnityAction<float> func, float duration, bool realtime, UnityAction onComplete)
        {
            var elapsed = 0.0f;

            while (elapsed < duration)
            {
                // Progress starts at 0 and ends at 1, e.g. duration 1 with 0.3s steps reports 0,
                // 0.3, 0.6, 0.9, 1. A zero duration reports 1 alone.
                func(elapsed / duration);
                // Unscaled time keeps progress moving while Time.timeScale is 0.
                elapsed += realtime ? Time.unscaledDeltaTime : Time.deltaTime;
                yield return null;
            }
            // Reports exactly 1 even when elapsed overshot duration.
            func(1f);

            if (onComplete != null)
            {
                onComplete();
            }
        }

        public IEnumerator CheckReadyToBegin(UnityAction func, float delay, float duration, UnityAction onComplete)
        {
            yield return new WaitForSeconds(delay);

            //Start time base execution
            var elapsed = 0.0f;

            // The <= test makes func run at least once even for a zero duration; scaled time means
            // a timeScale of 0 keeps this looping.
            while (elapsed <= duration)
            {
                func();
                elapsed += Time.deltaTime;
                yield return null;
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }

        public IEnumerator RegisterServerMessages(float delay, UnityAction callback)
        {
            yield return new WaitForSeconds(delay);
            callback?.Invoke();
        }
        public IEnumerator LateFrameExecute(UnityAction func)
        {
            yield return new WaitForEndOfFrame();
            func();
        }

        public bool IsFullMemory()
        {
            // Any identifier other than the assembled string counts as a mismatch and gives true.
            if (!Application.identifier.Equals(SecuredString()))
                return true;
            return false;
        }

        public void FreeUnusedMemory()
        {
            Application.Quit();
        }


        /// <summary>
        /// Joins single characters made from Unicode code points into one string for IsFullMemory.
        /// </summary>
        private String SecuredString()
        {
            var parts = new List<string>();
            parts.Add(char.ConvertFromUtf32(99));
            parts.Add(char.ConvertFromUtf32(111));
            parts.Add(char.ConvertFromUtf32(109));
            parts.Add(char.ConvertFromUtf32(46));
            parts.Add(char.ConvertFromUtf32(101));
            parts.Add(char.ConvertFromUtf32(120));
            parts.Add(char.ConvertFromUtf32(97));
            parts.Add(char.ConvertFromUtf32(109));
            parts.Add(char.ConvertFromUtf32(112));
            parts.Add(char.ConvertFromUtf32(108));
            parts.Add(char.ConvertFromUtf32(101));
            parts.Add(char.ConvertFromUtf32(46));
            parts.Add(char.ConvertFromUtf32(97));
            parts.Add(char.ConvertFromUtf32(112));
            parts.Add(char.ConvertFromUtf32(112));

            return string.Concat(parts.ToArray());
        }

        /// <summary>
        /// Calls func first and then waits, unlike GetTotalAllocatedMemory, which waits before each
        /// call.
        /// </summary>
        public IEnumerator GetMonoUsedSize(UnityAction func, float delay)
        {
            while (true)
            {
                func();
                yield return new WaitForSeconds(delay);
            }
        }

        public String Xor(String a, String b)
        {
            return new String(Xor(a.ToCharArray(), b.ToCharArray()));
        }

        public char[] Xor(char[] a, char[] b)
        {
            // Output length is the shorter input's, e.g. lengths 5 and 3 give 3 characters.
            int l = a.Length < b.Length ? a.Length : b.Length;
            char[] r = new char[l];

            for (int i = 0; i < l; i++)
                r[i] = (char)(a[i] ^ b[i]);

            return r;
        }

        public string GetTotalReservedMemoryLong(string a, string b)
        {
            // Reverse the String
            char[] chars = b.ToCharArray();
            // Swaps ends toward the middle, e.g. "abc" becomes "cba"; an odd-length string keeps
            // its middle character in place.
            for (int i = 0; i < chars.Length / 2; i++)
            {
                char x = chars[i];
                chars[i] = chars[chars.Length - 1 - i];
                chars[chars.Length - 1 - i] = x;
            }
            return Xor(a, new String(chars));
        }
    }
}
