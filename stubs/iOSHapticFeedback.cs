// Stand-in for the iOS haptics plug-in: this device has no haptic engine, so IsSupported() is
// false and the scripts fall back to Handheld.Vibrate; Trigger only logs.
using UnityEngine;

public class iOSHapticFeedback
{
    public enum iOSFeedbackType { SelectionChange, ImpactLight, ImpactMedium, ImpactHeavy, Success, Warning, Failure }

    public static iOSHapticFeedback Instance { get; } = new iOSHapticFeedback();

    public bool IsSupported() => false;

    public void Trigger(iOSFeedbackType feedbackType) => Debug.Log("Haptic " + feedbackType);
}
