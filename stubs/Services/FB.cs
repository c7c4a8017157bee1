// Stand-in for the Facebook SDK's FB (a sign-in and analytics service): nothing is sent anywhere.
// Init marks it initialised and calls back; ActivateApp records that it was called.
using System;

public static class FB
{
    public static bool IsInitialized { get; internal set; }
    public static bool Activated { get; internal set; }

    public static void Init(Action onInitComplete)
    {
        IsInitialized = true;
        onInitComplete?.Invoke();
    }

    public static void ActivateApp() => Activated = true;
}
