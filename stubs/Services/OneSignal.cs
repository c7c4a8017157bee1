// Stand-in for the OneSignal push-notification service: nothing is sent anywhere; Init keeps what it is given.
using System.Collections.Generic;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    public static string AppId { get; internal set; }
    public static string ProjectNumber { get; internal set; }
    public static NotificationReceived Handler { get; internal set; }

    public static void Init(string appId, string googleProjectNumber, NotificationReceived handler)
    {
        AppId = appId;
        ProjectNumber = googleProjectNumber;
        // Kept but never called here, unlike the SDK.
        Handler = handler;
    }
}
