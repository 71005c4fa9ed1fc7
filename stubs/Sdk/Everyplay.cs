// Stand-in of the Everyplay video recording plugin (not its code): nothing is recorded; recording is
// supported, and each call writes one log line.
using UnityEngine;

public static class Everyplay
{
    public static bool IsRecordingSupported() => true;
    public static void StartRecording() => Host.Call("Everyplay.StartRecording");
    public static void StopRecording() => Host.Call("Everyplay.StopRecording");
    public static void Show() => Host.Call("Everyplay.Show");
    public static void PlayLastRecording() => Host.Call("Everyplay.PlayLastRecording");
    public static void ShowSharingModal() => Host.Call("Everyplay.ShowSharingModal");
}
