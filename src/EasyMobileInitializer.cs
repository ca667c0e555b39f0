/*
 * Initializes the EasyMobile runtime on Awake once the stored "GDPR" preference is nonzero.
 */
using EasyMobile;
using UnityEngine;

public class EasyMobileInitializer : MonoBehaviour
{
	void Awake () {
		// A missing key reads as 0, so initialization is skipped.
		if (PlayerPrefs.GetInt ("GDPR") == 0)
			return;
		if (!RuntimeManager.IsInitialized ())
			RuntimeManager.Init ();
	}
}
