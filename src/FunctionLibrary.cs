using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public static class FunctionLibrary
{
    /// <summary>
    /// The grid cell of a position: x and y rounded.
    /// </summary>
    public static Vector2 Round(Vector2 position)
    {
        return new Vector2(Mathf.Round(position.x), Mathf.Round(position.y));
    }

    /// <summary>
    /// Calls action once the ShowGridEnd sweep has hidden gridMino.
    /// </summary>
    public static IEnumerator CallAfterShowGridEnd(UnityAction action)
    {
        while (Singleton<IntroductionMenu>.Instance.gridMino.gameObject.activeInHierarchy)
        {
            yield return null;
        }
        action();
    }
}
