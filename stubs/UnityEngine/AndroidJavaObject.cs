// Stand-in for Unity's bridge to Android objects, on a phone that has no app for a page link:
// startActivity fails there, as it does on such a phone.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity") throw new Exception("No Activity found to handle the intent");
        }
    }
}
